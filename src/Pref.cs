/// <summary>
/// A preference stored in PlayerPrefs under Key.
/// </summary>
public abstract class Pref
{
	private string m_key;

	public string Key { get { return m_key; } }

	public Pref(string key)
	{
		m_key = key;
	}

	public abstract void Save();
	public abstract void Load();
	public abstract void Reset();
}
