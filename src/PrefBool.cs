/*
 * Wraps a boolean setting kept in PlayerPrefs under the base class's Key, stored as 1 or 0.
 */
using UnityEngine;

public class PrefBool : Pref
{
	private bool m_value;
	private bool m_resetValue;
	
	public bool Value { 
		get 
		{ 
			return m_value; 
		} 
		set 
		{ 
			m_value = value;
			// Every assignment is written to PlayerPrefs at once.
			Save(); 
			
		} 
	}
	
	public PrefBool(string key, bool resetValue) : base(key)
	{
		m_resetValue = resetValue;
		m_value = m_resetValue;
	}
	
	public override void Save() 
	{
		PlayerPrefs.SetInt(Key, Value ? 1 : 0);
	}
	
	public override void Load() 
	{
		// Any stored value other than 1 reads as false; a missing key gives the reset value.
		m_value = PlayerPrefs.GetInt(Key, m_resetValue ? 1 : 0) == 1 ? true : false;
	}
	
	/// <summary>
	/// Changes the in-memory value only; nothing is saved until Save or the next assignment.
	/// </summary>
	public override void Reset()
	{
		m_value = m_resetValue;
	}
}
