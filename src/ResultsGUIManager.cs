/*
 * Runs the end-of-game results panel as a state machine. Each state has an init and an update
 * delegate, stored in pairs and picked by state index. Update advances m_stateTimer and calls the
 * current update delegate; setting State resets that timer and runs the new init. Show starts the
 * sequence: slide in, replay eaten then missed projectiles as two rows of cloned icons, show a
 * critique word and save the mission percent. The panel then waits for back through the button or
 * Escape, slides out, clears the icons and calls the delegate given to Show.
 */
using UnityEngine;

public class ResultsGUIManager : MonoBehaviour
{
	private const float c_slideInOutTime = 1.0f;
	private const float c_alignSpacing = 0.2f;
	private const float c_alignMaxSpacing = 1.7f;
	private const float c_fruitShowTime = 0.25f;
	private const float c_fruitEndTime = 1.0f;
	private const float c_critiqueTime = 0.5f;
	private const float c_minResultTime = 1.0f;
	private const float c_maxResultTime = 4.0f;

	/// <summary>
	/// The order must match the init/update pairs built in Awake; qty has no pair in that table.
	/// </summary>
	enum eState
	{
		none = 0,
		
		slide_in,
		results_anim,
		critique,
		wait,
		slide_out,

		qty,
	};

	public delegate void StateDelegate();

	private StateDelegate[] m_stateDelegates;
	private StateDelegate m_endDelegate;
	private eState m_state;

	private ProjectileManager m_projectileManager;

	private float m_stateTimer;

	private int m_eatenShown;
	private int m_missedShown;

	private int m_eatenDestroyed;
	private int m_missedDestroyed;

	private float m_showTimer;
	private float m_totalShowTimer;

	private Transform m_results;
	private Transform m_eatenPivot;
	private Transform m_missedPivot;
	private OTSpriteButton m_backButton;
	private OTText m_critique;
	private OTText m_eaten;
	private OTText m_missed;
	private AutoRainbow m_critiqueRainbow;

	private int m_lastEatenBump;
	private int m_lastMissedBump;
	private float m_eatenTimer;
	private float m_missedTimer;

	//--------------------------------------------------------------------
	private static ResultsGUIManager	m_instance	= null;
	public static ResultsGUIManager INSTANCE 
	{
		get
		{
			return m_instance;
		}
	}

	//--------------------------------------------------------------------
	private eState State
	{
		get
		{
			return m_state;
		}
		set
		{
			m_state = value;
			m_stateTimer = 0.0f;

			InitState();
		}
	}

	//--------------------------------------------------------------------
	private StateDelegate InitState
	{
		get
		{
			// Each state owns two slots, init at 2n and update at 2n+1; for example, critique (3)
			// uses slots 6 and 7.
			return m_stateDelegates[(int)m_state * 2];
		}
	}

	//--------------------------------------------------------------------
	private StateDelegate UpdateState
	{
		get
		{
			return m_stateDelegates[(int)m_state * 2 + 1];
		}
	}

	//--------------------------------------------------------------------
	void Awake()
	{
		// slide_out reuses UpdateNone, so the panel sits in slide_out until LateDeactivate sets
		// none.
		m_stateDelegates = new StateDelegate[]
		{
			InitNone, UpdateNone,
			InitSlideIn, UpdateSlideIn,
			InitResultsAnim, UpdateResultsAnim,
			InitCritique, UpdateCritique,
			InitWait, UpdateWait,
			InitSlideOut, UpdateNone,
		};

		m_instance = this;

		// Setting State runs InitNone, so the table must already be filled.
		State = eState.none;
	}

	//--------------------------------------------------------------------
	void Start ()
	{
		m_projectileManager	= FindObjectOfType(typeof(ProjectileManager)) as ProjectileManager;

		m_results = transform.FindChild("Results");
		m_backButton = m_results.FindChild("back").GetComponent<OTSpriteButton>();
		m_backButton.DelOnClick = OnBack;
		m_critique = m_results.FindChild("Critique").GetComponent<OTText>();
		m_eaten = m_results.FindChild("Eaten").GetComponent<OTText>();
		m_missed = m_results.FindChild("Missed").GetComponent<OTText>();
		m_eatenPivot = m_results.FindChild("EatenPivot");
		m_missedPivot = m_results.FindChild("MissedPivot");

		m_critiqueRainbow = m_critique.GetComponent<AutoRainbow>();

		m_results.gameObject.SetActive(false);
	}

	//--------------------------------------------------------------------
	void Update ()
	{
		m_stateTimer += Time.deltaTime;

		UpdateState();
	}

	//--------------------------------------------------------------------
	void LateUpdate()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// The GUI is locked from slide-in until the wait state, so Escape only acts once
			// results are fully shown.
			if (m_results.gameObject.activeSelf && !OTCore.INSTANCE.GUI.IsGUILocked)
			{
				Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.close);
				OnBack();
			}
		}
	}

	//--------------------------------------------------------------------
	public void Show(StateDelegate endDelegate)
	{
		State = eState.slide_in;
		m_endDelegate = endDelegate;
	}

	//--------------------------------------------------------------------
	private void SetResultsVisible(bool isVisible)
	{
		m_results.GetComponent<OTGUIScreenAlign>().IsActive = false;

		if (isVisible)
		{
			OTCore.INSTANCE.Ads.State = OTAds.eState.Show;
			m_results.gameObject.SetActive(true);
			// The panel is lifted one full screen height (twice the orthographic size), then
			// tweened down to its aligned y in 0.75 s.
			m_results.transform.position += new Vector3(0.0f, OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2.0f, 0.0f);
			iTween.MoveTo(m_results.gameObject, 
				iTween.Hash(
				"y", m_results.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y,
				"time", c_slideInOutTime * 0.75f, 
				"easetype", iTween.EaseType.easeOutExpo));
		}
		else
		{

			// Rises one screen height in 0.5 s, well inside the one second before LateDeactivate
			// runs.
			iTween.MoveAdd(m_results.gameObject, 
				iTween.Hash(
				"y", OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2.0f,
				"time", c_slideInOutTime * 0.5f, 
				"easetype", iTween.EaseType.easeInBack));
		}
	}

	//--------------------------------------------------------------------
	void OnBack()
	{
		OTCore.INSTANCE.GUI.SetGUILocked(true, c_slideInOutTime);

		// Back only leaves the wait state; pressed in any other state it just locks the GUI
		// briefly.
		if (State == eState.wait)
		{
			State = eState.slide_out;
		}
	}

	//--------------------------------------------------------------------
	void LateDeactivate()
	{
		State = eState.none;
		m_results.gameObject.SetActive(false);

		if (m_endDelegate != null)
		{
			m_endDelegate();
		}

		// Destroy is deferred to the end of the frame, so childCount stays fixed during these
		// loops and every icon is removed.
		for (int index = 0; index < m_missedPivot.childCount; index++)
		{
			Destroy(m_missedPivot.GetChild(index).gameObject);
		}

		for (int index = 0; index < m_eatenPivot.childCount; index++)
		{
			Destroy(m_eatenPivot.GetChild(index).gameObject);
		}
	}

	//--------------------------------------------------------------------
	private void AlignResults(Transform root, int destroyed)
	{
		Game.INSTANCE.Sounds.PlayPoints();

		float xSpacing = c_alignSpacing;

		// Long rows are squeezed. For example, 20 icons × 0.2 = 4 > 1.7, so spacing becomes 1.7 /
		// 20 = 0.085 and the row starts at x = -0.8.
		if (root.childCount * c_alignSpacing > c_alignMaxSpacing)
		{
			xSpacing = c_alignMaxSpacing / root.childCount;
			root.position = new Vector3(-0.8f, root.position.y, root.position.z);
		}
		else
		{
			// Short rows are centred. With 5 icons the lerp factor is 0.8 / 1.7, the lerp gives
			// -0.8, and halving puts the row start at x = -0.4.
			root.position = new Vector3(Mathf.Lerp(0.0f, -c_alignMaxSpacing, (root.childCount - 1) * c_alignSpacing / c_alignMaxSpacing) / 2.0f,
				root.position.y,
				root.position.z);
		}

		for (int index = 0; index < root.childCount; index++)
		{
			// Icons are named by their overall show index, so after the oldest are removed the
			// survivors are found from index destroyed onward.
			root.FindChild((index + destroyed).ToString("D4")).position = root.transform.position + new Vector3(index * xSpacing, 0.0f, 0.0f);
		}
	}
	
	//--------------------------------------------------------------------
	// NONE STATE
	//--------------------------------------------------------------------
	void InitNone() {}
	void UpdateNone() {}

	//--------------------------------------------------------------------
	// SLIDE IN
	//--------------------------------------------------------------------
	void InitSlideIn() 
	{
		Game.INSTANCE.GameMusic.StopMusic();

		SetResultsVisible(true);
		m_backButton.SetColor(new Color(0.5f, 0.5f, 0.5f, 1.0f));
		OTCore.INSTANCE.GUI.SetGUILocked(true, 0.0f);
		m_critique.Text = string.Empty;
		m_critiqueRainbow.SetActive(false, 1, 1);
		m_critique.transform.GetChild(0).gameObject.SetActive(false);
		m_eaten.gameObject.SetActive(false);
		m_missed.gameObject.SetActive(false);
	}

	//--------------------------------------------------------------------
	void UpdateSlideIn() 
	{
		if (m_stateTimer > c_slideInOutTime)
		{
			State = eState.results_anim;
		}
	}

	//--------------------------------------------------------------------
	// RESULT ANIM
	//--------------------------------------------------------------------
	void InitResultsAnim() 
	{
		m_eatenShown = 0;
		m_missedShown = 0;

		m_eatenDestroyed = 0;
		m_missedDestroyed = 0;

		m_showTimer = 0.0f;
		m_totalShowTimer = 0.0f;
	}

	//--------------------------------------------------------------------
	void UpdateResultsAnim()
	{
		m_showTimer += Time.deltaTime;
		m_totalShowTimer += Time.deltaTime;

		int totalProjectiles = Game.INSTANCE.Player.ProjectilesEaten.Count + Game.INSTANCE.Player.ProjectilesMissed.Count;
		// The replay length scales from 1 to 4 s with the total, clamped to 4..50. For example, 25
		// projectiles give a factor of 0.5 and a length of 2.5 s.
		float maxResultTime = Mathf.Lerp(c_minResultTime, c_maxResultTime, Mathf.Clamp(totalProjectiles, 4.0f, 50.0f) / 50.0f);

		float resultPercent = Mathf.Clamp01(m_totalShowTimer / maxResultTime);
		// Squared progress shows icons slowly at first and faster later; at half the time, a
		// quarter of the total are on screen.
		int qtyToShow = (int)(totalProjectiles * (resultPercent * resultPercent));

		// All eaten icons come before any missed one. A long frame can add several icons in one
		// pass.
		while(m_eatenShown + m_missedShown < qtyToShow)
		{
			if (m_eatenShown < Game.INSTANCE.Player.ProjectilesEaten.Count)
			{
				m_eaten.gameObject.SetActive(true);

				GameObject go = m_projectileManager.CloneResultsProjectile(Game.INSTANCE.Player.ProjectilesEaten[m_eatenShown]);	
				OTTransformBump bump = go.AddComponent<OTTransformBump>();
				bump.BumpDelta = Vector3.one * 0.1f;
				bump.Bump();
				go.name = m_eatenShown.ToString("D4");
				go.transform.parent = m_eatenPivot;
				int randomRotation = Random.Range(0, 4);
				go.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f * randomRotation);

				// Sorting order rises with the show index, so later icons draw over earlier ones.
				go.renderer.sortingOrder = 1 + m_eatenShown;

				m_eatenShown++;

				// Each row holds at most 25 icons. DestroyImmediate removes the oldest at once so
				// AlignResults sees the right child count.
				if (m_eatenPivot.childCount > 25)
				{
					DestroyImmediate(m_eatenPivot.FindChild(m_eatenDestroyed.ToString("D4")).gameObject);
					m_eatenDestroyed++;
				}

				AlignResults(m_eatenPivot, m_eatenDestroyed);
				// The timer restarts on every new icon, so the state ends c_minResultTime after
				// the last icon appears.
				m_stateTimer = 0.0f;
			}
			else if (m_missedShown < Game.INSTANCE.Player.ProjectilesMissed.Count)
			{
				m_missed.gameObject.SetActive(true);

				GameObject go = m_projectileManager.CloneResultsProjectile(Game.INSTANCE.Player.ProjectilesMissed[m_missedShown]);
				OTTransformBump bump = go.AddComponent<OTTransformBump>();
				bump.BumpDelta = Vector3.one * 0.1f;
				bump.Bump();
				go.name = m_missedShown.ToString("D4");
				go.transform.parent = m_missedPivot;
				int randomRotation = Random.Range(0, 4);
				go.transform.eulerAngles = new Vector3(0.0f, 0.0f, 90.0f * randomRotation);

				go.renderer.sortingOrder = 1 + m_missedShown;

				m_missedShown++;

				if (m_missedPivot.childCount > 25)
				{
					DestroyImmediate(m_missedPivot.FindChild(m_missedDestroyed.ToString("D4")).gameObject);
					m_missedDestroyed++;
				}

				AlignResults(m_missedPivot, m_missedDestroyed);
				m_stateTimer = 0.0f;
			}
		}

		if (m_eatenShown >= Game.INSTANCE.Player.ProjectilesEaten.Count
			&& m_missedShown >= Game.INSTANCE.Player.ProjectilesMissed.Count
			&& m_stateTimer > c_minResultTime)
		{
			State = eState.critique;
		}
	}

	//--------------------------------------------------------------------
	// CRITIQUE
	//--------------------------------------------------------------------
	void InitCritique()
	{
		float textSpeed = 0.0f;
		float textPercent = 0.0f;

		// With no misses the ratio is 1.0, which also covers a game with no projectiles and avoids
		// 0/0.
		if (Game.INSTANCE.Player.ProjectilesMissed.Count == 0)
		{
			textPercent = 1.0f;
		}
		else
		{
			// For example, 17 eaten and 3 missed give 17/20 = 0.85, which is EXCELLENT.
			textPercent = Game.INSTANCE.Player.ProjectilesEaten.Count / ((float)Game.INSTANCE.Player.ProjectilesEaten.Count + (float)Game.INSTANCE.Player.ProjectilesMissed.Count);
		}
		
		if (textPercent >= 1.0f)
		{
			m_critique.Text = "PERFECT";
			m_critique.transform.GetChild(0).gameObject.SetActive(true);
			textSpeed = 0.01f;
			m_critique.transform.position = new Vector3(0.0f, -0.04f, 0.0f);
			m_critiqueRainbow.SetActive(true, 1, 1);
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.levelcomplete);
		}
		else if (textPercent >= 0.85f)
		{
			m_critique.Text = "EXCELLENT";
			m_critique.transform.position = new Vector3(0.0f, -0.3f, 0.0f);
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.wingoldcup);
		}
		else if (textPercent >= 0.6f)
		{
			m_critique.Text = "GREAT";
			m_critique.transform.position = new Vector3(0.0f, -0.3f, 0.0f);
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.winsilvercup);
		}
		else if (textPercent == 0.0f)
		{
			// Reached only when nothing was eaten; any other ratio below 0.6 falls through to
			// GOOD.
			m_critique.Text = "OOPS";
			m_critique.transform.position = new Vector3(0.0f, -0.3f, 0.0f);
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.thunder);
		}
		else
		{
			m_critique.Text = "GOOD";
			m_critique.transform.position = new Vector3(0.0f, -0.3f, 0.0f);
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.winbronzecup);
		}

		m_critique.GetComponent<OTTextWave>().UpdateWaveShader(0.0f, textSpeed, 1.0f);

		int missionPercent = Mathf.RoundToInt(textPercent * 100.0f);

		// Rounding can turn a near-perfect run into 100 (199 of 200 gives 99.5 → 100), so it is
		// capped at 99 and only a perfect run scores 100.
		if (missionPercent == 100 && textPercent != 1.0f)
		{
			missionPercent = 99;
		}

		// The saved percent only rises: the new value replaces the stored one only when it is
		// higher.
		Game.INSTANCE.GameData.SetMissionPercent(Game.INSTANCE.WaveNumber, Mathf.Max(missionPercent, Game.INSTANCE.GameData.GetMissionPercent(Game.INSTANCE.WaveNumber)));

		// Check possible Achiement unlocked.
		Game.INSTANCE.Player.Score.CheckAchievements();
	}

	//--------------------------------------------------------------------
	void UpdateCritique()
	{
		if (m_stateTimer > c_critiqueTime)
		{
			State = eState.wait;
		}
	}

	//--------------------------------------------------------------------
	// WAIT
	//--------------------------------------------------------------------
	void InitWait()
	{
		// The back button returns to full colour and input is unlocked, so back now works.
		m_backButton.SetColor(Color.white);
		OTCore.INSTANCE.GUI.SetGUILocked(false, 0.0f);

		m_lastEatenBump = 0;
		m_lastMissedBump = 0;

		m_eatenTimer = 0.0f;
		m_missedTimer = 0.0f;
	}

	//--------------------------------------------------------------------
	void UpdateWait()
	{
		m_eatenTimer += Time.deltaTime;

		// Every 0.1 s the next eaten icon bumps, wrapping to the first after the last, so the row
		// ripples while waiting.
		if (m_eatenTimer > 0.1f)
		{
			if (m_lastEatenBump < m_eatenPivot.childCount)
			{
				if (m_eatenPivot.childCount > 0)
				{
					m_eatenPivot.GetChild(m_lastEatenBump).GetComponent<OTTransformBump>().Bump();
					m_eatenTimer = 0.0f;
					m_lastEatenBump++;
				}
			}
			else
			{
				m_lastEatenBump = 0;
			}
		}

		// The missed row ripples the same way on its own timer.
		m_missedTimer += Time.deltaTime;

		if (m_missedTimer > 0.1f)
		{
			if (m_lastMissedBump < m_missedPivot.childCount)
			{
				if (m_missedPivot.childCount > 0)
				{
					m_missedPivot.GetChild(m_lastMissedBump).GetComponent<OTTransformBump>().Bump();
					m_missedTimer = 0.0f;
					m_lastMissedBump++;
				}
			}
			else
			{
				m_lastMissedBump = 0;
			}
		}
	}

	//--------------------------------------------------------------------
	// SLIDE OUT
	//--------------------------------------------------------------------
	void InitSlideOut()
	{
		SetResultsVisible(false);
		// LateDeactivate runs after one second, after the 0.5 s slide-out tween has finished.
		Invoke("LateDeactivate", c_slideInOutTime);
	}
}
