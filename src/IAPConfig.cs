/// <summary>
/// An in-app item: its store id, what owning it turns on and what not owning it resets.
/// </summary>
public class IAPConfig
{
	public delegate void delOnIAP();

	private string m_id;
	private delOnIAP m_onPurchase;
	private delOnIAP m_onReset;

	public string Id { get { return m_id; } }
	public delOnIAP OnPurchase { get { return m_onPurchase; } }
	public delOnIAP OnReset { get { return m_onReset; } }

	public IAPConfig(string id, delOnIAP onPurchase, delOnIAP onReset)
	{
		m_id = id;
		m_onPurchase = onPurchase;
		m_onReset = onReset;
	}
}
