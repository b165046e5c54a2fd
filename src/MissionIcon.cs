/*
 * Drives one entry in a mission-select menu. Awake finds the child sprites and texts, reads the
 * mission index from the GameObject's name and hooks the icon button to OnButton. UpdateGraphics
 * is called from outside to refresh the entry. It first recomputes the lock, then shows a grey
 * "Locked" label, the stored percent coloured by band, or a play-now label when the percent is 0.
 * A click hides the menu, locks the GUI, logs analytics and starts the mission two seconds later
 * through LateGameStart.
 */
using UnityEngine;

public class MissionIcon : MonoBehaviour 
{
	/// <summary>
	/// Values serve as mission indices for Waves.GetWave and GameData: fruity_fun is 0 and
	/// shark_night is 9.
	/// </summary>
	enum eMission
	{				
		none = -1,
		fruity_fun,
		kiwi_mania,
		meet_meat,
		montease,
		brocoline,
		myopia,
		mushrooms,
		fast_food,
		rain_drain,
		shark_night,	
	};				
									
	private Transform		m_icon;
	private Transform		m_locked;

	private OTText			m_name;
	private OTText			m_percent;
	private OTText			m_playNow;

	private bool			m_isLocked 		= true;
	/// <summary>
	/// When true, UpdateLock unlocks this mission whatever the saved progress.
	/// </summary>
	private bool			m_isCheating	= false;

	private eMission		m_missionId		= eMission.none;
					
	//--------------------------------------------------------------------
	public Color m_greenColor = Color.green;
	public Color m_yellowColor = Color.yellow;
	public Color m_redColor = Color.red;

	//--------------------------------------------------------------------
	void Awake()
	{
		m_icon 			= transform.FindChild("Icon");
		m_locked 		= transform.FindChild("Locked");

		m_name 			= transform.FindChild("Name").GetComponent<OTText>();
		m_percent		= transform.FindChild("Percent").GetComponent<OTText>();
		m_playNow 		= transform.FindChild("PlayNow").GetComponent<OTText>();

		m_icon.GetComponent<OTSpriteButton>().DelOnClick = OnButton;

		// The object must be named with an integer; for example, "3" maps to montease. Any other
		// name makes int.Parse throw.
		m_missionId 	= (eMission)(int.Parse(gameObject.name));
	}

	//--------------------------------------------------------------------
	public void UpdateGraphics()
	{
		UpdateLock();

		m_icon.gameObject.SetActive(!m_isLocked);
		m_locked.gameObject.SetActive(m_isLocked);

		m_name.Text = Waves.GetWave(Game.eMode.mission, (int)m_missionId).Name;

		if (m_isLocked)
		{
			m_name.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);

			m_percent.Text = "Locked";
			m_percent.renderer.material.color = new Color(0.8f, 0.8f, 0.8f, 1.0f);
			m_percent.gameObject.SetActive(true);
			m_playNow.gameObject.SetActive(false);
		}
		else
		{
			int missionPercent = Game.INSTANCE.GameData.GetMissionPercent((int)m_missionId);

			// A percent of 0 means the mission is unlocked but not yet scored, so play-now
			// replaces the percent.
			if (missionPercent == 0)
			{
				m_percent.gameObject.SetActive(false);
				m_playNow.gameObject.SetActive(true);
			}
			else
			{
				m_percent.gameObject.SetActive(true);
				m_playNow.gameObject.SetActive(false);
								
				m_percent.Text = missionPercent.ToString() + "%";

				// Exactly 100 is green, 26 to 99 is yellow and 1 to 25 is red; 25 is red because
				// the test is strictly greater.
				if (missionPercent == 100)
				{
					m_percent.renderer.material.color = m_greenColor;
				}
				else if (missionPercent > 25)
				{
					m_percent.renderer.material.color = m_yellowColor;
				}
				else
				{
					m_percent.renderer.material.color = m_redColor;
				}
			}

			m_name.renderer.material.color = Color.white;
		}
	}

	//--------------------------------------------------------------------
	void OnButton()
	{
		MissionGUIManager.INSTANCE.Hide();
		// The two-second lock matches the Invoke delay, so the GUI stays locked until the game
		// starts.
		OTCore.INSTANCE.GUI.SetGUILocked(true, 2.0f);
		Invoke("LateGameStart", 2.0f);

		if (Game.INSTANCE.GameData.GetMissionPercent((int)m_missionId) == 100)
		{
			OTCore.INSTANCE.Analytics.SendEvent("Mission Menu", "Complete Mission Clicked", m_missionId.ToString());
		}
		else
		{
			OTCore.INSTANCE.Analytics.SendEvent("Mission Menu", "Incomplete Mission Clicked", m_missionId.ToString());
		}

		if (m_missionId == eMission.shark_night)
		{
			Game.INSTANCE.Night.SetActive(true);
		}
	}

	//--------------------------------------------------------------------
	void LateGameStart()
	{
		Game.INSTANCE.OnGameStart(Game.eMode.mission, (int)m_missionId);
	}


	//--------------------------------------------------------------------
	void UpdateLock()
	{
		if (m_isCheating)
		{
			m_isLocked = false;
		}
		else
		{
			// Mission 0 is always open. Any other mission opens once the previous one has a
			// non-zero percent; for example, meet_meat (2) needs kiwi_mania (1) above 0.
			m_isLocked = (int)m_missionId != 0 && (Game.INSTANCE.GameData.GetMissionPercent((int)m_missionId - 1) == 0);
		}
	}
}
