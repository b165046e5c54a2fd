/*
 * Jitters the object's position around the position recorded in Start. Shake runs the jitter for
 * m_totalShakeTime seconds, and auto shake keeps it going until turned off.
 */
using UnityEngine;

public class OTTransformShake : MonoBehaviour
{
	private bool m_isShaking = false;
	private bool m_isAutoShake = false;

	private float m_totalShakeTime = 0.25f;
	/// <summary>
	/// Starts far past any shake length, so turning auto shake off before any Shake ends at once.
	/// </summary>
	private float m_shakeTime = 9999.0f;
	private Vector3 m_initPosition = Vector3.zero;	
	private Vector3 m_shakeDelta = Vector3.one;

	public Vector3 ShakeDelta { set{ m_shakeDelta = value; } }
	public float TotalShakeTime { set{ m_totalShakeTime = value; } }

	void Start()
	{
		m_initPosition = transform.position;
		// A shake requested before Start is cleared here.
		m_isShaking = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (m_isShaking) 
		{
			m_shakeTime += Time.deltaTime;
			
			if (m_shakeTime < m_totalShakeTime || m_isAutoShake)
			{
				// Each axis moves independently by a random amount within plus or minus its delta.
				transform.position = m_initPosition + 
					new Vector3(m_shakeDelta.x * Random.Range(-1.0f, 1.0f), 
					            m_shakeDelta.y * Random.Range(-1.0f, 1.0f), 
					            m_shakeDelta.z * Random.Range(-1.0f, 1.0f));
			}
			else
			{
				m_isShaking = false;
				transform.position = m_initPosition;
			}
		}
	}
	
	public void Shake()
	{
		// Restarts the timer even when a shake is already running.
		m_shakeTime = 0.0f;
		m_isShaking = true;
	}

	public void SetAutoShake(bool isShaking)
	{
		m_isAutoShake = isShaking;
		// Also set when turning auto shake off, so the next Update either finishes a timed shake
		// or restores the position.
		m_isShaking = true;
	}
}
