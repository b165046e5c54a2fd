/*
 * Wraps an integer setting kept in PlayerPrefs under the base class's Key.
 */
using UnityEngine;

public class PrefInt : Pref
{
	private int m_value;
	private int m_resetValue;

	public int Value { 
		get 
		{ 
			return m_value; 
		} 
		set 
		{ 
			m_value = value;
			Save(); 

		} 
	}

	public PrefInt(string key, int resetValue) : base(key)
	{
		m_resetValue = resetValue;
		// The constructor doesn't read PlayerPrefs; Load must be called to get the stored value.
		m_value = m_resetValue;
	}
	
	public override void Save() 
	{
		PlayerPrefs.SetInt(Key, Value);
	}
	
	public override void Load() 
	{
		m_value = PlayerPrefs.GetInt(Key, m_resetValue);
	}

	public override void Reset()
	{
		// Changes the in-memory value only; nothing is saved until Save or the next assignment.
		m_value = m_resetValue;
	}
}
