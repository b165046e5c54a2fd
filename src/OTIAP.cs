using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app purchases through the billing service, kept by item id.
/// </summary>
public class OTIAP : MonoBehaviour
{
	private Dictionary<string, IAPConfig> m_configs = new Dictionary<string, IAPConfig>();

	/// <summary>
	/// Registering an id again replaces its config.
	/// </summary>
	public void RegisterIAP(IAPConfig config)
	{
		m_configs[config.Id] = config;
	}

	/// <summary>
	/// Connects to the store, then applies or resets each registered item by whether it is owned.
	/// </summary>
	public void Init()
	{
		BillingService.Connect();
		foreach (IAPConfig config in m_configs.Values)
		{
			if (BillingService.IsOwned(config.Id))
			{
				config.OnPurchase();
			}
			else
			{
				config.OnReset();
			}
		}
	}

	/// <summary>
	/// The item's purchase action runs only when the store answers paid.
	/// </summary>
	public void Purchase(string id)
	{
		if (BillingService.Purchase(id))
		{
			m_configs[id].OnPurchase();
		}
	}
}
