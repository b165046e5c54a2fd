/*
 * Holds a global GUI lock flag, and Update counts down an optional timeout that clears the flag.
 */
using UnityEngine;

// attached to GUI gameobject

public class OTGUI : MonoBehaviour
{
	private bool m_isGUILocked = false;
	public bool IsGUILocked {
		get {
			return m_isGUILocked; }
	}
	
	private float m_lockTimeout;

	void Update ()
	{
		if( m_lockTimeout > 0 )
		{
			m_lockTimeout -= Time.deltaTime;
			if( m_lockTimeout <= 0 )
			{
				SetGUILocked(false);
			}
		}
	}

	/// <summary>
	/// With a timeout of zero or less, the lock stays as set until the next call.
	/// </summary>
	public void SetGUILocked(bool isLocked, float lockTimeout = 0) {
		m_lockTimeout = lockTimeout;
		m_isGUILocked = isLocked;
	}
}
