/*
 * Runs the end-of-round results screen as a five-state machine. Show slides the results in, and
 * the score then rolls up as trophies are shown one by one. The player then picks Home, Restart,
 * Leaderboards or Rate, and a slide out ends by calling the home or restart callback handed to
 * Show. Each state has an init delegate, run once by the State setter, and an update delegate, run
 * every frame from Update, both looked up in one table. The best score is loaded when the slide in
 * starts, raised during the roll, and saved and submitted when the wait starts.
 */
using System;
using UnityEngine;

public class FinishGUIManager : MonoBehaviour
{
    /// <summary>
    /// Both directions use this: the slide-in state lasts this long before the roll, and the slide
    /// out waits this long before LateDeactivate.
    /// </summary>
    private const float c_slideInOutTime = 1f;

    /// <summary>
    /// Each projectile multiplies the roll interval by this, giving 0.2, 0.19, 0.1805 s and so on,
    /// until the 0.025 s floor takes over after 41 projectiles.
    /// </summary>
    private const float c_rollTimerAccel = 0.95f;

    private const float c_rollTimerInit = 0.2f;

    private const float c_rollMinTimer = 0.025f;

    /// <summary>
    /// Pairs of init and update delegates, indexed by eState times two. Awake fills it, and must do
    /// so before State is first set.
    /// </summary>
    private FinishGUIManager.StateDelegate[] m_stateDelegates;

    private FinishGUIManager.StateDelegate m_homeDelegate;

    private FinishGUIManager.StateDelegate m_restartDelegate;

    private static FinishGUIManager m_instance;

    private FinishGUIManager.eState m_state;

    private float m_rollTime = c_rollTimerInit;

    private float m_stateTimer;

    private float m_rollTimer;

    /// <summary>
    /// Seconds left for the current projectile, as returned by ShowProjectile; while this is
    /// positive the roll timer does not advance.
    /// </summary>
    private float m_waitTime;

    /// <summary>
    /// Best score shown on screen. It is loaded in survival mode only; otherwise it keeps its
    /// earlier value.
    /// </summary>
    private int m_playerBest;

    private bool m_didBestRainbow;

    /// <summary>
    /// Set by OnHome or OnRestart and read in LateDeactivate to pick which callback runs.
    /// </summary>
    private bool m_pressedHome;

    private OTSpriteButton m_restartButton;

    private OTSpriteButton m_homeButton;

    private OTSpriteButton m_leaderboardsButton;

    private OTSpriteButton m_rateButton;

    private Trophies m_trophies;

    private Transform m_backShine;

    private Transform m_results;

    private OTText m_scoreVal;

    private OTText m_bestText;

    private OTText m_bestVal;

    private FinishGUIManager.eState State
    {
        get
        {
            return this.m_state;
        }
        set
        {
            // Setting the state, even to its current value, restarts the state timer and runs the
            // new state's init delegate at once.
            this.m_state = value;
            this.m_stateTimer = 0f;
            this.InitState();
        }
    }

    private FinishGUIManager.StateDelegate InitState
    {
        get
        {
            // With scoreroll = 2, the init delegate is entry 4 (InitScoreRoll) and the update is
            // entry 5 (UpdateScoreRoll).
            return this.m_stateDelegates[(int)this.m_state * 2];
        }
    }

    public static FinishGUIManager INSTANCE
    {
        get
        {
            return FinishGUIManager.m_instance;
        }
    }

    private FinishGUIManager.StateDelegate UpdateState
    {
        get
        {
            return this.m_stateDelegates[(int)this.m_state * 2 + 1];
        }
    }

    public FinishGUIManager()
    {
    }

    private void Awake()
    {
        // The order must match eState. Wait and slide_out have no per-frame work, so their update
        // slots hold UpdateNone.
        this.m_stateDelegates = new FinishGUIManager.StateDelegate[] { new FinishGUIManager.StateDelegate(this.InitNone), new FinishGUIManager.StateDelegate(this.UpdateNone), new FinishGUIManager.StateDelegate(this.InitSlideIn), new FinishGUIManager.StateDelegate(this.UpdateSlideIn), new FinishGUIManager.StateDelegate(this.InitScoreRoll), new FinishGUIManager.StateDelegate(this.UpdateScoreRoll), new FinishGUIManager.StateDelegate(this.InitWait), new FinishGUIManager.StateDelegate(this.UpdateNone), new FinishGUIManager.StateDelegate(this.InitSlideOut), new FinishGUIManager.StateDelegate(this.UpdateNone) };
        FinishGUIManager.m_instance = this;
        // Runs InitNone and leaves Update calling UpdateNone until Show is called.
        this.State = FinishGUIManager.eState.none;
    }

    private void ComputeAnalytics()
    {
        // Rounded share of play time with the mouth open, e.g. 12.3 of 41 seconds gives 30.
        OTCore.INSTANCE.Analytics.SendEvent("Finish", "Mouth Open Percent", Mathf.Round(Game.INSTANCE.Player.TotalMouthOpenTime / Game.INSTANCE.Player.TotalPlayTime * 100f).ToString());
        if (Game.INSTANCE.Mode == Game.eMode.survival)
        {
            // If Score is an integer, this floors it to a multiple of 25, e.g. 137 becomes 125.
            OTCore.INSTANCE.Analytics.SendEvent("Finish", "Survival Score", (Game.INSTANCE.Player.Score.Score / 25 * 25).ToString());
        }
    }

    private void InitNone()
    {
    }

    private void InitScoreRoll()
    {
        this.m_rollTimer = 0f;
        this.m_rollTime = c_rollTimerInit;
    }

    private void InitSlideIn()
    {
        Game.INSTANCE.GameMusic.StopMusic();
        this.m_didBestRainbow = false;
        this.m_bestText.Text = "BEST";
        // Clears any rainbow left from an earlier round, since UpdateScoreRoll only ever turns it
        // on.
        this.m_bestText.GetComponent<AutoRainbow>().SetActive(false, 1f, 1f);
        this.m_bestVal.GetComponent<AutoRainbow>().SetActive(false, 1f, 1f);
        this.SetResultsVisible(true);
        // The shine grows from zero when the wait state starts.
        this.m_backShine.localScale = Vector3.zero;
        this.m_scoreVal.Text = "0";
        this.m_trophies.Init();
        this.LoadGameData();
        this.m_bestVal.Text = this.m_playerBest.ToString();
        // The buttons stay locked and greyed to half brightness through the slide in and the roll;
        // InitWait restores both.
        OTCore.INSTANCE.GUI.SetGUILocked(true, 0f);
        this.m_restartButton.SetColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        this.m_homeButton.SetColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        this.m_leaderboardsButton.SetColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        this.m_rateButton.SetColor(new Color(0.5f, 0.5f, 0.5f, 1f));
        this.ComputeAnalytics();
    }

    private void InitSlideOut()
    {
        Game.INSTANCE.Sounds.StopShine();
        this.SetResultsVisible(false);
        // Deactivation waits the full second, so the 0.5 s slide down finishes first.
        base.Invoke("LateDeactivate", c_slideInOutTime);
    }

    private void InitWait()
    {
        iTween.ScaleTo(this.m_backShine.gameObject, iTween.Hash(new object[] { "x", 1.75f, "y", 1.75f, "time", 1f, "easetype", iTween.EaseType.spring }));
        this.m_backShine.localPosition = this.m_trophies.GetCurrentTrophyPosition();
        // Bronze, silver and gold each take their sound, and the shark trophy its own.
        switch (this.m_trophies.CurrentTrophy)
        {
            // Bronze and silver start ambient music, while gold and shark start the shine sound
            // that InitSlideOut stops; any other value plays nothing.
            case (int)TrophyType.BronzeBowl:
            case (int)TrophyType.BronzeCup:
            case (int)TrophyType.BronzeTrophy:
            {
                Game.INSTANCE.GameMusic.PlayAmbient();
                Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.winbronzecup);
                break;
            }

            case (int)TrophyType.SilverBowl:
            case (int)TrophyType.SilverCup:
            case (int)TrophyType.SilverTrophy:
            {
                Game.INSTANCE.GameMusic.PlayAmbient();
                Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.winsilvercup);
                break;
            }

            case (int)TrophyType.GoldBowl:
            case (int)TrophyType.GoldCup:
            case (int)TrophyType.GoldTrophy:
            {
                Game.INSTANCE.Sounds.PlayShine();
                Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.wingoldcup);
                break;
            }

            case Trophies.c_sharkTrophyID:
            {
                Game.INSTANCE.Sounds.PlayShine();
                Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.winsharkcup);
                break;
            }
        }
        Game.INSTANCE.Player.Score.CheckAchievements();
        // Saving comes after the roll has raised m_playerBest, so this round's score is stored and
        // submitted if it beat the old best.
        this.SaveGameData();
        this.m_restartButton.SetColor(Color.white);
        this.m_homeButton.SetColor(Color.white);
        this.m_leaderboardsButton.SetColor(Color.white);
        this.m_rateButton.SetColor(Color.white);
        // Ends the lock set in InitSlideIn.
        OTCore.INSTANCE.GUI.SetGUILocked(false, 0f);
    }

    private void LateDeactivate()
    {
        OTCore.INSTANCE.Ads.State = OTAds.eState.Hide;
        // Returning to none before the callbacks run lets a callback call Show again and start a
        // fresh slide in.
        this.State = FinishGUIManager.eState.none;
        this.m_results.gameObject.SetActive(false);
        // Exactly one callback can run, chosen by m_pressedHome; a null callback is skipped.
        if (this.m_pressedHome && this.m_homeDelegate != null)
        {
            this.m_homeDelegate();
        }
        if (!this.m_pressedHome && this.m_restartDelegate != null)
        {
            this.m_restartDelegate();
        }
    }

    private void LateUpdate()
    {
        // Escape acts like Home, but only in the wait state, while the results are shown and the
        // GUI is unlocked.
        if (Input.GetKeyDown(KeyCode.Escape) && !OTCore.INSTANCE.GUI.IsGUILocked && this.State == FinishGUIManager.eState.wait && this.m_results.gameObject.activeSelf)
        {
            Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.close);
            this.OnHome();
        }
    }

    private void LoadGameData()
    {
        Game.eMode mode = Game.INSTANCE.Mode;
        if (mode == Game.eMode.survival)
        {
            this.m_playerBest = Game.INSTANCE.GameData.HighSurvivalScore.Value;
        }
    }

    private void OnHome()
    {
        OTCore.INSTANCE.GUI.SetGUILocked(true, 1f);
        OTCore.INSTANCE.Analytics.SendEvent("Finish Menu", "Button Click", "Home");
        this.m_pressedHome = true;
        // A press in any other state still locks the GUI and records the choice, but does not
        // start the slide out.
        if (this.State == FinishGUIManager.eState.wait)
        {
            this.State = FinishGUIManager.eState.slide_out;
        }
    }

    private void OnLeaderboards()
    {
        OTCore.INSTANCE.Leaderboard.Show();
        OTCore.INSTANCE.Analytics.SendEvent("Finish Menu", "Button Click", "Leaderboards");
    }

    private void OnRate()
    {
        OTCore.INSTANCE.Rate.Rate(Constants.rateTitle, Constants.rateMessage, Constants.rateUrl);
        OTCore.INSTANCE.Analytics.SendEvent("Finish Menu", "Button Click", "Rate");
    }

    private void OnRestart()
    {
        OTCore.INSTANCE.GUI.SetGUILocked(true, 1f);
        OTCore.INSTANCE.Analytics.SendEvent("Finish Menu", "Button Click", "Restart");
        this.m_pressedHome = false;
        if (this.State == FinishGUIManager.eState.wait)
        {
            this.State = FinishGUIManager.eState.slide_out;
        }
    }

    private void SaveGameData()
    {
        Game.eMode mode = Game.INSTANCE.Mode;
        if (mode == Game.eMode.survival)
        {
            // Writes back whatever best the roll produced, unchanged if the round did not beat it.
            Game.INSTANCE.GameData.HighSurvivalScore.Value = this.m_playerBest;
            OTCore.INSTANCE.Leaderboard.SubmitScore(Constants.LeaderboardSurvival, this.m_playerBest);
        }
    }

    private void SetResultsVisible(bool isVisible)
    {
        // The screen aligner is switched off in both directions before the results are moved by
        // hand, and is not switched back on here.
        this.m_results.GetComponent<OTGUIScreenAlign>().IsActive = false;
        if (isVisible)
        {
            OTCore.INSTANCE.Ads.State = OTAds.eState.Show;
            this.m_results.gameObject.SetActive(true);
            // The offset is relative to the current position: one full view height below it, since
            // orthographicSize is half the camera's visible height.
            this.m_results.position += new Vector3(0f, -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2f, 0f);
            // Rises to the aligner's final y in 0.75 s, within the 1 s slide-in state.
            iTween.MoveTo(this.m_results.gameObject, iTween.Hash(new object[] { "y", this.m_results.GetComponent<OTGUIScreenAlign>().GetFinalPosition().y, "time", 0.75f, "easetype", iTween.EaseType.easeOutExpo }));
        }
        else
        {
            iTween.MoveAdd(this.m_results.gameObject, iTween.Hash(new object[] { "y", -OTCameras.INSTANCE.GUICamera.camera.orthographicSize * 2f, "time", 0.5f, "easetype", iTween.EaseType.easeInBack }));
        }
    }

    public void Show(FinishGUIManager.StateDelegate homeDelegate, FinishGUIManager.StateDelegate restartDelegate)
    {
        // Setting the state first runs InitSlideIn immediately; LateDeactivate needs the callbacks
        // only later.
        this.State = FinishGUIManager.eState.slide_in;
        this.m_homeDelegate = homeDelegate;
        this.m_restartDelegate = restartDelegate;
    }

    private void Start()
    {
        // Takes the first Trophies object found in the scene; the roll and wait states depend on
        // it.
        this.m_trophies = UnityEngine.Object.FindObjectOfType(typeof(Trophies)) as Trophies;
        this.m_results = base.transform.FindChild("Results");
        this.m_restartButton = this.m_results.FindChild("restart").GetComponent<OTSpriteButton>();
        this.m_restartButton.DelOnClick = new OTSpriteButton.delOnClick(this.OnRestart);
        this.m_homeButton = this.m_results.FindChild("home").GetComponent<OTSpriteButton>();
        this.m_homeButton.DelOnClick = new OTSpriteButton.delOnClick(this.OnHome);
        this.m_leaderboardsButton = this.m_results.FindChild("leaderboards").GetComponent<OTSpriteButton>();
        this.m_leaderboardsButton.DelOnClick = new OTSpriteButton.delOnClick(this.OnLeaderboards);
        this.m_rateButton = this.m_results.FindChild("rate").GetComponent<OTSpriteButton>();
        this.m_rateButton.DelOnClick = new OTSpriteButton.delOnClick(this.OnRate);
        this.m_scoreVal = this.m_results.FindChild("ScoreVal").GetComponent<OTText>();
        this.m_bestVal = this.m_results.FindChild("BestVal").GetComponent<OTText>();
        this.m_bestText = this.m_results.FindChild("Best").GetComponent<OTText>();
        this.m_backShine = this.m_results.FindChild("BackTrophyShine");
        // Hidden until SetResultsVisible(true) activates it during the slide in.
        this.m_results.gameObject.SetActive(false);
    }

    private void Update()
    {
        // Counts time since the last state change; only UpdateSlideIn reads it.
        this.m_stateTimer = this.m_stateTimer + Time.deltaTime;
        this.UpdateState();
    }

    private void UpdateNone()
    {
    }

    private void UpdateScoreRoll()
    {
        // m_didBestRainbow makes the switch to NEW BEST happen once per round, on the first frame
        // BumpCount passes the loaded best.
        if (this.m_trophies.BumpCount > this.m_playerBest && !this.m_didBestRainbow)
        {
            this.m_didBestRainbow = true;
            this.m_bestText.Text = "NEW BEST";
            this.m_bestText.GetComponent<AutoRainbow>().SetActive(true, 1f, 1f);
            this.m_bestVal.GetComponent<AutoRainbow>().SetActive(true, 1f, 1f);
        }
        this.m_playerBest = Mathf.Max(this.m_playerBest, this.m_trophies.BumpCount);
        this.m_scoreVal.Text = this.m_trophies.BumpCount.ToString();
        this.m_bestVal.Text = this.m_playerBest.ToString();
        if (this.m_waitTime <= 0f)
        {
            this.m_rollTimer = this.m_rollTimer + Time.deltaTime;
            // A new projectile is shown once the timer passes the current interval. Once the
            // trophies report done, End is called and the wait state begins, even mid-interval.
            if (this.m_rollTimer > this.m_rollTime && !this.m_trophies.IsDone())
            {
                Game.INSTANCE.Sounds.PlayPoints();
                this.m_rollTime = Mathf.Max(c_rollMinTimer, this.m_rollTime * c_rollTimerAccel);
                this.m_rollTimer = 0f;
                this.m_waitTime = this.m_trophies.ShowProjectile();
            }
            else if (this.m_trophies.IsDone())
            {
                this.m_trophies.End();
                this.State = FinishGUIManager.eState.wait;
            }
        }
        else
        {
            this.m_waitTime = this.m_waitTime - Time.deltaTime;
            if (this.m_waitTime <= 0f)
            {
                // Clamped to zero so the next frame resumes counting the roll timer where it
                // stopped.
                this.m_waitTime = 0f;
                return;
            }
            else
            {
                return;
            }
        }
    }

    private void UpdateSlideIn()
    {
        // Waiting 1 s here against the 0.75 s tween leaves the results at rest for a quarter
        // second before the roll.
        if (this.m_stateTimer > c_slideInOutTime)
        {
            this.State = FinishGUIManager.eState.scoreroll;
        }
    }

    private void UpdateWait()
    {
        if (!OTCore.INSTANCE.GUI.IsGUILocked && this.m_results.gameObject.activeSelf && Input.GetButtonDown("Fire1"))
        {
            this.OnRestart();
        }
    }

    /// <summary>
    /// Used both for the state table entries and for the home and restart callbacks given to Show.
    /// </summary>
    public delegate void StateDelegate();

    /// <summary>
    /// The values index m_stateDelegates in pairs, so any reordering or added value must be matched
    /// in Awake.
    /// </summary>
    private enum eState
    {
        none,
        slide_in,
        scoreroll,
        wait,
        slide_out
    }
}
