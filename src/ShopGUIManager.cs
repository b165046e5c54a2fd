/*
 * Controls the shop panel and its no-ads purchase. Start sets the singleton, wires the buttons,
 * hides the panel and the disconnect button, and registers the no-ads product with purchase and
 * reset callbacks before initialising IAP. Show lifts the panel from one screen height below its
 * aligned place after a 0.75 s delay. Back, through the button or Escape, drops the panel, and
 * 0.75 s later Hide deactivates it and restores the main menu.
 */
using UnityEngine;

public class ShopGUIManager : MonoBehaviour 
{
	Transform m_pivot;

	//--------------------------------------------------------------------
	private static ShopGUIManager	m_instance	= null;
	public static ShopGUIManager INSTANCE 
	{
		get
		{
			return m_instance;
		}
	}

	//--------------------------------------------------------------------
	void Start() 
	{
		// The instance is set in Start, not Awake, so INSTANCE is null to anything reading it
		// before this Start runs.
		m_instance = this;

		m_pivot = transform.FindChild("Pivot");

		m_pivot.FindChild("NoAdsButton").GetComponent<OTSpriteButton>().DelOnClick = OnNoAds;
		m_pivot.FindChild("BackButton").GetComponent<OTSpriteButton>().DelOnClick = OnBack;
		m_pivot.FindChild("DisconnectButton").GetComponent<OTSpriteButton>().DelOnClick = OnDisconnect;
		// The disconnect button is wired but hidden; nothing in this class shows it again.
		m_pivot.FindChild("DisconnectButton").gameObject.SetActive(false);

		m_pivot.gameObject.SetActive(false);

		// Register our on purchase action.
		OTCore.INSTANCE.IAP.RegisterIAP(new IAPConfig(
			Constants.IAP_noads, 
			OnNoAdsPurchase,
			OnNoAdsReset));

		// Init all our Register IAP.
		OTCore.INSTANCE.IAP.Init();
	}

	//--------------------------------------------------------------------
	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (m_pivot.gameObject.activeSelf && !OTCore.INSTANCE.GUI.IsGUILocked)
			{
				Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.close);
				OnBack();
			}
		}
	}

	//--------------------------------------------------------------------
	void OnNoAds() 
	{
		// Locks the GUI for one second before asking the IAP layer to buy the no-ads product.
		OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);
		OTCore.INSTANCE.IAP.Purchase(Constants.IAP_noads);
	}

	//--------------------------------------------------------------------
	void OnDisconnect()
	{
		OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);
		OTCore.INSTANCE.DisconnectGooglePlay();
	}

	//--------------------------------------------------------------------
	void OnBack() 
	{
		OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);

		// Screen alignment is switched off before tweening; Show does the same before positioning.
		m_pivot.GetComponent<OTGUIScreenAlign>().IsActive = false;

		iTween.MoveAdd(m_pivot.gameObject, 
			iTween.Hash(
			"y", -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2.0f,
			"time", 0.5f, 
			"easetype", iTween.EaseType.easeInBack));

		// Hide runs 0.25 s after the 0.5 s drop tween ends.
		Invoke("Hide", 0.75f);
	}

	//--------------------------------------------------------------------
	public void Show()
	{
		m_pivot.gameObject.SetActive(true);
		m_pivot.GetComponent<OTGUIScreenAlign>().IsActive = false;
		// The panel is placed one screen height below its aligned spot, then rises over 0.75 s
		// after a 0.75 s delay.
		m_pivot.position = m_pivot.GetComponent<OTGUIScreenAlign>().GetFinalPosition() + new Vector3(0.0f, -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2.0f, 0.0f);

		iTween.MoveTo(m_pivot.gameObject, 
			iTween.Hash(
			"y", m_pivot.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y,
			"time", 0.75f, 
			"delay", 0.75f,
			"easetype", iTween.EaseType.easeOutExpo));
	}

	//--------------------------------------------------------------------
	void Hide()
	{
		m_pivot.gameObject.SetActive(false);

		// Closing the shop always makes the main menu visible again.
		MenuGUIManager.INSTANCE.SetMainMenuVisible(true);
	}

	//--------------------------------------------------------------------
	void OnNoAdsPurchase()
	{
		// The flag is saved and ads are both hidden and deactivated.
		Game.INSTANCE.GameData.HasNoAds.Value = true;
		OTCore.INSTANCE.Ads.State = OTAds.eState.Hide;
		OTCore.INSTANCE.Ads.IsActive = false;
	}

	//--------------------------------------------------------------------
	void OnNoAdsReset()
	{
		Game.INSTANCE.GameData.HasNoAds.Reset();
		// Reset clears the flag and reactivates ads but does not set the ad State back to Show.
		OTCore.INSTANCE.Ads.IsActive = true;
	}
}
