/*
 * Runs the main menu. It creates the shared OTCore if needed, wires six buttons, fades the screen
 * in and, after two seconds, slides the title and buttons into view. Leaderboards and achievements
 * open directly. The other buttons lock the GUI, slide the menu away, and then show another screen
 * or start a game after a delay. Every button sends an analytics event. SetMainMenuVisible is the
 * one place that moves the menu in or out and reports how long it stayed visible; other screens
 * call it to bring the menu back.
 */
using UnityEngine;

public class MenuGUIManager : MonoBehaviour
{
	static MenuGUIManager m_instance = null;
	public static MenuGUIManager INSTANCE
	{
		get
		{
			return m_instance;
		}
	}
	private Transform m_title;
	private Transform m_buttons;
	private bool m_doQuit;
	private int m_clickedWave;
	private Game.eMode m_clickedMode = Game.eMode.survival;
	private float m_visibleTime;

	void Awake()
	{
		// Done in Awake so that OTCore exists before this class's Start reads OTCore.INSTANCE.
		if( !OTCore.IsCreated ) OTCore.Create();
	}
	void Start()
	{
		m_instance = this;

		m_title = transform.FindChild( "Title" );
		m_buttons = transform.FindChild( "Buttons" );
		m_buttons.FindChild( "mission" ).GetComponent<OTSpriteButton>().DelOnClick = OnMission;
		m_buttons.FindChild( "leaderboards" ).GetComponent<OTSpriteButton>().DelOnClick = OnLeaderboards;
		m_buttons.FindChild( "achievements" ).GetComponent<OTSpriteButton>().DelOnClick = OnAchievements;
		m_buttons.FindChild( "survival" ).GetComponent<OTSpriteButton>().DelOnClick = OnSurvival;
		m_buttons.FindChild( "shop" ).GetComponent<OTSpriteButton>().DelOnClick = OnShop;
		m_buttons.FindChild( "credits" ).GetComponent<OTSpriteButton>().DelOnClick = OnCredits;
		

		Game.INSTANCE.GameMusic.PlayAmbient();

		OTCore.INSTANCE.Overlay.SetEffect( OTOverlay.eEffect.FadeOut, 1.0f, Color.black, eSortingLayer.Foreground, 0, eLayer.GUI );

		// The menu starts inactive; LateVisible brings it in two seconds later.
		SetMenuActive( false );
		Invoke( "LateVisible", 2.0f );

	}
	void LateUpdate()
	{
		// A confirmed quit is carried out here, on a frame after the dialog callback set the flag,
		// rather than inside the callback.
		if( m_doQuit )
		{
			Application.Quit();
			m_doQuit = false;
			return;
		}

		// The quit dialog opens only while the menu is showing and no transition has locked the
		// GUI.
		if( !OTCore.INSTANCE.GUI.IsGUILocked
			&& m_buttons.gameObject.activeSelf && m_title.gameObject.activeSelf
			&& Input.GetKeyDown( KeyCode.Escape ) )
		{
			AndroidDialog dialog = AndroidDialog.Create( "Quit?", "Are you sure you want to quit?" );
			dialog.addEventListener( "complete", OnDialogClose );
		}
	}
	private void OnDialogClose( CEvent e )
	{
		AndroidDialog dialog = e.dispatcher as AndroidDialog;
		dialog.removeEventListener( "complete", OnDialogClose );

		// Only OK sets the quit flag; any other result closes the dialog with no effect.
		AndroidDialogResult res = (AndroidDialogResult)(int)e.data;		
		switch( res )
		{
			case AndroidDialogResult.OK:
				m_doQuit = true;
				break;
		}
	}
	private void LateVisible()
	{
		SetMainMenuVisible( true );
	}
	private void LateDeactivate()
	{
		SetMenuActive( false );
	}
	private void OnStartGame( Game.eMode mode, int clickedWave )
	{
		m_clickedMode = mode;
		m_clickedWave = clickedWave;

		// The lock lasts the same two seconds that StartGame waits, so the escape check stays off
		// during the slide-out.
		OTCore.INSTANCE.GUI.SetGUILocked( true, 2.0f );
		SetMainMenuVisible( false );
		Invoke( "StartGame", 2.0f );
	}
	private void OnMission()
	{
		OTCore.INSTANCE.GUI.SetGUILocked( true, 1.5f );
		SetMainMenuVisible( false );
		MissionGUIManager.INSTANCE.Show();
		OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Button Click", "Mission" );
	}
	private void OnSurvival()
	{
		OnStartGame( Game.eMode.survival, 0 );
		OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Button Click", "Survival" );
	}
	private void OnLeaderboards()
	{
		OTCore.INSTANCE.Leaderboard.Show();
		OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Button Click", "Leaderboards" );
	}
	private void OnAchievements()
	{
		OTCore.INSTANCE.Achievement.Show();
		OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Button Click", "Achievements" );
	}
	private void OnShop()
	{
		OTCore.INSTANCE.GUI.SetGUILocked( true, 1.5f );
		SetMainMenuVisible( false );
		ShopGUIManager.INSTANCE.Show();
		OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Button Click", "Shop" );
	}
	private void OnCredits()
	{
		OTCore.INSTANCE.GUI.SetGUILocked( true, 1.5f );
		SetMainMenuVisible( false );
		CreditsGUIManager.INSTANCE.Show();
		OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Button Click", "Credits" );
	}
	private void StartGame()
	{
		Game.INSTANCE.OnGameStart( m_clickedMode, m_clickedWave );
		SetMenuActive( false );
	}
	private void SetMenuActive( bool isActive )
	{
		m_title.gameObject.SetActive( isActive );
		m_buttons.gameObject.SetActive( isActive );
	}
	public void SetMainMenuVisible( bool isVisible )
	{
		if( isVisible )
		{
			Game.INSTANCE.GameMusic.PlayAmbient();

			m_visibleTime = Time.time;
			OTCameras.INSTANCE.GameCamera.FinalZoom = OTCameras.INSTANCE.GameCamera.FullScreen;
			OTCameras.INSTANCE.GameCamera.SetTranslateState( OTGameCamera.eTranslateState.Idle );
			OTCameras.INSTANCE.GameCamera.SetSpiralActive( false );
			SetMenuActive( true );
			m_title.GetComponent<OTGUIScreenAlign>().IsActive = false;
			m_buttons.GetComponent<OTGUIScreenAlign>().IsActive = false;
			
			// The title starts one full view height (twice the orthographic size) above its
			// aligned position and the buttons one view height below, then both ease to the
			// aligned y over 0.75 s.
			m_title.position = m_title.GetComponent<OTGUIScreenAlign>().GetFinalPosition() + new Vector3( 0.0f, OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2, 0.0f );
			m_buttons.position = m_buttons.GetComponent<OTGUIScreenAlign>().GetFinalPosition() + new Vector3( 0.0f, -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2, 0.0f );

			iTween.MoveTo( m_title.gameObject, iTween.Hash( "y", m_title.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y, "time", 0.75f, "easetype", iTween.EaseType.easeOutExpo ) );
			iTween.MoveTo( m_buttons.gameObject, iTween.Hash( "y", m_buttons.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y, "time", 0.75f, "easetype", iTween.EaseType.easeOutExpo ) );
		}
		else
		{
			// An m_visibleTime of zero means nothing has been shown since the last report, so a
			// second hide sends no duration. Durations are rounded and clamped to 0..300 s; for
			// example, 12.6 s is sent as "13".
			if( m_visibleTime != 0.0f )
			{
				OTCore.INSTANCE.Analytics.SendEvent( "Main Menu", "Visible Time", Mathf.Clamp( Mathf.RoundToInt( Time.time - m_visibleTime ), 0, 300 ).ToString() );

			}
			m_visibleTime = 0.0f;

			m_title.GetComponent<OTGUIScreenAlign>().IsActive = false;
			iTween.MoveAdd( m_title.gameObject, iTween.Hash( "y", OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2, "time", 0.5f, "easetype", iTween.EaseType.easeInBack ) );

			m_buttons.GetComponent<OTGUIScreenAlign>().IsActive = false;
			iTween.MoveAdd( m_buttons.gameObject, iTween.Hash( "y", -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2, "time", 0.5f, "easetype", iTween.EaseType.easeInBack ) );

			// Deactivation waits one second, after the 0.5 s slide has ended.
			Invoke( "LateDeactivate", 1.0f );
		}
	}
}
