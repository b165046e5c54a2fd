/*
 * Runs the mission screen. Start publishes the singleton, wires the back button and the top-hat
 * checkbox, loads the checkbox state from GameData and hides the panel. Show turns ads and ambient
 * music on, refreshes every MissionIcon and the top-hat row, then slides the panel up from below
 * after a 0.75 s delay. OnBack, triggered by the button or by Escape, slides the panel down, hides
 * it and returns to the main menu.
 */
using UnityEngine;

public class MissionGUIManager : MonoBehaviour
{
	static MissionGUIManager m_instance = null;
	public static MissionGUIManager INSTANCE
	{
		get
		{
			return m_instance;
		}
	}
	private Transform m_pivot;
	private OTSpriteCheckbox m_hatCheck;
	private OTText m_hatCheckText;
	private Transform m_locked;

	void Start()
	{
		m_instance = this;

		m_pivot = transform.FindChild( "Pivot" );

		m_pivot.FindChild( "BackButton" ).GetComponent<OTSpriteButton>().DelOnClick = OnBack;
		m_hatCheck = m_pivot.FindChild( "HatCheck" ).GetComponent<OTSpriteCheckbox>();
		m_hatCheck.DelOnClick = OnHatCheck;
		m_hatCheck.State = Game.INSTANCE.GameData.HasTopHat.Value ? OTSpriteCheckbox.eState.active : OTSpriteCheckbox.eState.idle;
		m_locked = m_pivot.FindChild( "Locked" );
		m_hatCheckText = m_pivot.FindChild( "TopHatLbl" ).GetComponent<OTText>();
		m_pivot.gameObject.SetActive( false );
	}

	private void UpdateCheckmark()
	{
		// The top-hat option unlocks only when IsGamePerfect holds. Otherwise a locked marker and
		// a grey "100% reward" label replace the checkbox.
		if( Game.INSTANCE.GameData.IsGamePerfect() )
		{
			m_hatCheck.gameObject.SetActive( true );
			m_locked.gameObject.SetActive( false );
			m_hatCheckText.Text = "Top Hat";
			// The label is white when the hat is selected and grey otherwise, the same rule
			// OnHatCheck applies on each click.
			if( m_hatCheck.State == OTSpriteCheckbox.eState.active )
			{
				m_hatCheckText.renderer.material.color = new Color( 1, 1, 1, 1 );
			}
			else
			{
				m_hatCheckText.renderer.material.color = new Color( 0.8f, 0.8f, 0.8f, 1 );
			}
		}
		else
		{
			m_hatCheck.gameObject.SetActive( false );
			m_locked.gameObject.SetActive( true );
			m_hatCheckText.Text = "100% reward";
			m_hatCheckText.renderer.material.color = new Color( 0.8f, 0.8f, 0.8f, 1 );
		}
	}
	void LateUpdate()
	{
		if( Input.GetKeyDown( KeyCode.Escape ) && m_pivot.gameObject.activeSelf && !OTCore.INSTANCE.GUI.IsGUILocked )
		{
			Game.INSTANCE.Sounds.PlaySound( GUISounds.eGUISound.close );
			OnBack();
		}
	}
	public void Show()
	{
		OTCore.INSTANCE.Ads.State = OTAds.eState.Show;
		Game.INSTANCE.GameMusic.PlayAmbient();
		m_pivot.gameObject.SetActive( true );
		UpdateCheckmark();
		foreach( MissionIcon icon in m_pivot.GetComponentsInChildren<MissionIcon>() )
		{
			icon.UpdateGraphics();
		}
		m_pivot.GetComponent<OTGUIScreenAlign>().IsActive = false;
		m_pivot.position = m_pivot.GetComponent<OTGUIScreenAlign>().GetFinalPosition() + new Vector3( 0.0f, -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2, 0.0f );
		// The 0.75 s delay starts the rise only after the main menu's 0.5 s slide-out has had time
		// to finish.
		iTween.MoveTo( m_pivot.gameObject, iTween.Hash( "y", m_pivot.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y, "time", 0.75f, "delay", 0.75f, "easetype", iTween.EaseType.easeOutExpo ) );
		UpdateCheckmark();
	}
	public void Hide()
	{
		m_pivot.GetComponent<OTGUIScreenAlign>().IsActive = false;
		iTween.MoveAdd( m_pivot.gameObject, iTween.Hash( "y", -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2, "time", 0.5f, "easetype", iTween.EaseType.easeInBack ) );
		// LateHide runs at 0.75 s, after the 0.5 s slide; that is when the panel is deactivated
		// and ads are hidden.
		Invoke( "LateHide", 0.75f );
	}
	private void OnBack()
	{
		OTCore.INSTANCE.GUI.SetGUILocked( true, 1.0f );
		Hide();
		Invoke( "LateShowMenu", 0.75f );
	}
	private void OnHatCheck( bool isActive )
	{
		if( isActive )
		{
			m_hatCheckText.renderer.material.color = new Color( 1, 1, 1, 1 );
		}
		else
		{
			m_hatCheckText.renderer.material.color = new Color( 0.8f, 0.8f, 0.8f, 1 );
		}
		// Each toggle is written straight to GameData.HasTopHat, the value Start reads for the
		// initial state.
		Game.INSTANCE.GameData.HasTopHat.Value = isActive;
	}
	private void LateHide()
	{
		OTCore.INSTANCE.Ads.State = OTAds.eState.Hide;
		m_pivot.gameObject.SetActive( false );
	}
	private void LateShowMenu()
	{
		MenuGUIManager.INSTANCE.SetMainMenuVisible( true );
	}
}
