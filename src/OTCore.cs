/*
 * Sets up one persistent root object that owns the game's service components. Create makes a
 * GameObject named "_OT", adds OTCore to it and keeps it across scene loads. Adding the component
 * runs Awake, which sets input options, connects to Google Play and then creates each service on
 * its own child object. Callers reach the services through INSTANCE and its properties.
 */
using UnityEngine;

public class OTCore : MonoBehaviour
{
	private OTGUI m_gui;
	private OTTime m_time;
    private OTLeaderboard m_leaderboard;
    private OTAchievement m_achievement;
    private OTAds m_ads;
    private OTAnalytics m_analytics;
    private OTOverlay m_overlay;
    private OTIAP m_iap;
    private OTRate m_rate;

	/// <summary>
	/// Set only when Create builds the root object.
	/// </summary>
	private static bool m_isCreated = false;
    private static OTCore m_instance;

	public OTGUI GUI { get { return m_gui; } }
	public OTTime Time { get { return m_time; } }
    public OTLeaderboard Leaderboard { get { return m_leaderboard; } }
    public OTAchievement Achievement { get { return m_achievement; } }
    public OTAds Ads { get { return m_ads; } }
    public OTAnalytics Analytics { get { return m_analytics; } }
    public OTOverlay Overlay { get { return m_overlay; } }
    public OTIAP IAP { get { return m_iap; } }
    public OTRate Rate { get { return m_rate; } }
	
    public static bool IsCreated { get { return m_isCreated; } }
    public static OTCore INSTANCE { get { return m_instance; } }

	/// <summary>
	/// Does nothing when an object named "_OT" already exists, so repeated calls are harmless.
	/// </summary>
	public static void Create()
	{
		if (GameObject.Find("_OT") == null) 
		{
			var go = new GameObject("_OT");
			// Awake runs inside AddComponent, before m_instance is assigned, so INSTANCE is still
			// null while the services are being added.
			m_instance = go.AddComponent<OTCore>();
			DontDestroyOnLoad(go);
			m_isCreated = true;
		}
	}

	void Awake()
	{
		// Runs before the services are added, so input options and the Google Play connection are
		// in place first.
		InitializeEngine();

		m_gui = AddService<OTGUI>() as OTGUI;
		m_time = AddService<OTTime>() as OTTime;
        m_leaderboard = AddService<OTLeaderboard>() as OTLeaderboard;
        m_achievement = AddService<OTAchievement>() as OTAchievement;
        m_ads = AddService<OTAds>() as OTAds;
        m_analytics = AddService<OTAnalytics>() as OTAnalytics;
        m_overlay = AddService<OTOverlay>() as OTOverlay;
        m_iap = AddService<OTIAP>() as OTIAP;
        m_rate = AddService<OTRate>() as OTRate;
    }

    public void DisconnectGooglePlay()
    {
        GooglePlayConnection.instance.disconnect();
    }
	
	/// <summary>
	/// Each service lives on a child object named after its type, so it is kept across scene loads
	/// along with the root.
	/// </summary>
	private Component AddService<T>()
	{
		GameObject go = new GameObject(typeof(T).ToString());
		go.transform.parent = transform;
		return go.AddComponent(typeof(T));
	}
	
	private void InitializeEngine()
	{
		Input.multiTouchEnabled = false;
		Input.simulateMouseWithTouches = false;
        InitGooglePlay();
	}

    private void InitGooglePlay()
    {
        GooglePlayConnection.instance.connect();
    }
}
