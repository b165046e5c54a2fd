/*
 * Drives a game session as a singleton state machine. Setting State swaps in an init and update
 * delegate pair, resets the state timer and runs the init at once, while FixedUpdate advances the
 * timer and calls the update. OnGameStart enters Tutorial or Start; Start creates the player and a
 * new EnemyManager, Intro shows the wave title and spawns enemies, and the wave text animation's
 * callback enters Gameplay. EnemyManager reports the round's end through OnEnemyEnd. Mission mode
 * then goes to Results and the mission menu, while survival raises the wave number and returns to
 * Gameplay.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
  #region Constants
  /// <summary>
  /// Seconds spent in Start before Intro.
  /// </summary>
  private const float c_waitTime = 1f;
  private const float c_startGameTime = 2f;
  /// <summary>
  /// Seconds after a mission round ends before Results; the wave itself is ended earlier, from 1.5
  /// seconds.
  /// </summary>
  private const float c_campaignEndGameTime = 3f;
  /// <summary>
  /// Seconds in Finished before the menus appear.
  /// </summary>
  private const float c_finishedGameTime = 3f;
  #endregion

  #region Enumerations
  public enum eState
  {
    None = 0,
    Tutorial,
    Start,
    Intro,
    Gameplay,
    End,
    Results,
    Finished,
    Qty
  }

  public enum eMode
  {
    mission = 0,
    survival
  }
  #endregion

  #region States
  private delegate void InitDelegate();

  private delegate void UpdateDelegate();
  #endregion

  #region Members

  private GameData m_gameData;
  private GameMusic m_gameMusic;
  private GUISounds m_guiSounds;

  private eMode m_mode;
  private eState m_state;
  /// <summary>
  /// Seconds since the last state change, advanced in FixedUpdate.
  /// </summary>
  private float m_stateTime;
  /// <summary>
  /// Index passed with m_mode to Waves.GetWave; survival increments it each round.
  /// </summary>
  private int m_waveNumber;

  private Player m_player;
  private EnemyManager m_enemyManager;
  private Rain m_rain;
  private Night m_night;
  
  // State calls
  private InitDelegate m_delInit;
  private UpdateDelegate m_delUpdate;
  #endregion

  #region Properties
  /// <summary>
  /// True in every state except None, including Tutorial and Finished.
  /// </summary>
  public bool IsPlaying
  {
    get
    {
      return (m_state != eState.None);
    }
  }

  public eMode Mode
  {
    get
    {
      return m_mode;
    }
  }

  public int WaveNumber
  {
    get
    {
      return m_waveNumber;
    }
  }

  public Rain Rain
  {
    get
    {
      return m_rain;
    }
  }

  public Night Night
  {
    get
    {
      return m_night;
    }
  }

  public GUISounds Sounds
  {
    get
    {
      return m_guiSounds;
    }
  }

  /// <summary>
  /// Setting the current state again does nothing, so an init never runs twice in a row for the
  /// same state. A new state resets m_stateTime and runs its init immediately.
  /// </summary>
  private eState State
  {
    set
    {
      if (m_state == value)
      {
        return;
      }

      m_state = value;
      m_stateTime = 0.0f;
      switch (m_state)
      {
        case eState.None:
          m_delInit = InitNone;
          m_delUpdate = UpdateNone;
          break;
        case eState.Tutorial:
          m_delInit = InitTutorial;
          m_delUpdate = UpdateTutorial;
          break;
        case eState.Start:
          m_delInit = InitStart;
          m_delUpdate = UpdateStart;
          break;
        case eState.Intro:
          m_delInit = InitIntro;
          m_delUpdate = UpdateIntro;
          break;
        case eState.Gameplay:
          m_delInit = InitGameplay;
          m_delUpdate = UpdateGameplay;
          break;
        case eState.End:
          m_delInit = InitEnd;
          m_delUpdate = UpdateEnd;
          break;
        case eState.Results:
          m_delInit = InitResults;
          m_delUpdate = UpdateResults;
          break;
        case eState.Finished:
          m_delInit = InitFinish;
          m_delUpdate = UpdateFinish;
          break;
      }

      if (m_delInit != null)
      {
        m_delInit();
      }
    }
  }

  public eState GameState
  {
    get
    {
      return this.m_state;
    }
  }

  public Player Player
  {
    get { return m_player; }
  }

  public EnemyManager EnemyManager
  {
    get { return m_enemyManager; }
  }

  public GameData GameData
  {
    get { return m_gameData; }
  }

  public GameMusic GameMusic
  {
    get { return m_gameMusic; }
  }
  #endregion

  #region Instance

  /// <summary>
  /// Assigned in Awake. Other classes reach the game through INSTANCE, so it is null until this
  /// component wakes.
  /// </summary>
  private static Game s_instance = null;

  public static Game INSTANCE
  {
    get { return s_instance; }
  }
  #endregion

  void Awake()
  {
    s_instance = this;

    // Create level data
    m_gameData = new GameData();
    // A saved no-ads flag turns ads off at startup.
    if (m_gameData.HasNoAds.Value)
    {
      OTCore.INSTANCE.Ads.IsActive = false;
    }

    // Create game music
    GameObject objGameMusic = new GameObject("GameMusic");
    objGameMusic.transform.parent = transform;
    m_gameMusic = objGameMusic.AddComponent<GameMusic>();

    // Add GUI sounds
    GameObject objGUISounds = new GameObject("GuiSounds");
    objGUISounds.transform.parent = transform;
    m_guiSounds = objGUISounds.AddComponent<GUISounds>();

    // Rain and Night are looked up once; AdjustEnvironment and ResetEnvironment need both to be
    // present in the scene.
    m_rain = FindObjectOfType(typeof(Rain)) as Rain;
    m_night = FindObjectOfType(typeof(Night)) as Night;
  }
  
  private void FixedUpdate()
  {
    m_stateTime += Time.fixedDeltaTime;
    if (m_delUpdate != null)
    {
      m_delUpdate();
    }
  }

  /// <summary>
  /// Mode and wave number are set before the state change because InitStart creates an EnemyManager
  /// whose Awake reads the current wave.
  /// </summary>
  public void OnGameStart(eMode mode, int startingWave = 0)
  {
    m_mode = mode;
    m_waveNumber = startingWave;
    // The tutorial is shown only while SawTutorial is false; once it closes, UpdateTutorial moves
    // on to Start.
    if (GameData.SawTutorial.Value == false)
    {
      State = eState.Tutorial;
    }
    else
    {
      State = eState.Start;
    }
  }

  /// <summary>
  /// Called by EnemyManager when its round is over.
  /// </summary>
  public void OnEnemyEnd()
  {
    State = eState.End;
  }

  public void OnGameFinished()
  {
    // Zoom camera to all screen
    OTCameras.INSTANCE.GameCamera.FinalZoom = OTCameras.INSTANCE.GameCamera.FullScreen;
    OTCameras.INSTANCE.GameCamera.SetTranslateState(OTGameCamera.eTranslateState.Idle);
    OTCameras.INSTANCE.GameCamera.SetSpiralActive(false);

    State = eState.Finished;
  }
  
  /// <summary>
  /// Looks up the wave on each call, so a change to m_waveNumber takes effect immediately.
  /// </summary>
  public Wave GetCurrentWave()
  {
    return Waves.GetWave(m_mode, m_waveNumber);
  }
  #region FSM
  private void InitNone()
  {
  }

  private void UpdateNone()
  {
  }

  private void InitTutorial()
  {
    // Show tutorial
    TutorialGUIManager.INSTANCE.Show();
  }

  private void UpdateTutorial()
  {
    if (TutorialGUIManager.INSTANCE.IsShowing == false)
    {
      State = eState.Start;
    }
  }

  /// <summary>
  /// Creates a fresh player, using the top-hat prefab if the player owns it, and a fresh
  /// EnemyManager for each game; Cleanup destroys both.
  /// </summary>
  private void InitStart()
  {
    // Instantiate player
    GameObject objPlayer;
    if (m_gameData.HasTopHat.Value)
    {
      objPlayer = Instantiate(Resources.Load("Prefabs/PlayerHat")) as GameObject;
    }
    else
    {
      objPlayer = Instantiate(Resources.Load("Prefabs/Player")) as GameObject;
    }
    objPlayer.name = "Player";
    objPlayer.transform.parent = transform;
    m_player = objPlayer.GetComponent<Player>();
    m_player.OnGameIntroStart();

    // Instantiate enemy manager
    GameObject objEnemyManager = new GameObject("EnemyManager");
    m_enemyManager = objEnemyManager.AddComponent<EnemyManager>();
  }

  private void UpdateStart()
  {
    if (m_stateTime >= c_waitTime)
    {
      State = eState.Intro;
    }
  }

  /// <summary>
  /// Mission waves show their name and survival shows a fixed prompt. The animation's completion
  /// callback enters Gameplay, so UpdateIntro has nothing to do.
  /// </summary>
  private void InitIntro()
  {
    GameGUIManager.INSTANCE.WaveText.gameObject.SetActive(true);
    if (Mode == eMode.mission)
    {
      GameGUIManager.INSTANCE.WaveText.Text = GetCurrentWave().Name;
    }
    else
    {
      GameGUIManager.INSTANCE.WaveText.Text = "GET READY";
    }
    GameGUIManager.INSTANCE.WaveText.GetComponent<OTTextWave>().DoAnimation(OnWaveAnimationComplete);

    // Adjust camera by wave
    AdjustEnvironment();
    OTCameras.INSTANCE.GameCamera.FinalZoomPixels = GetCurrentWave().ZoomPixels;
    OTCameras.INSTANCE.GameCamera.SetTranslateState(GetCurrentWave().TranslateState);
    OTCameras.INSTANCE.GameCamera.SetSpiralActive(GetCurrentWave().SpiralSpeed != 0f);

    // Start wave
    m_enemyManager.OnWaveStart(GetCurrentWave());

    m_gameMusic.StopAmbient();
  }

  private void UpdateIntro()
  {
  }

  private void OnWaveAnimationComplete()
  {
    State = eState.Gameplay;
  }

  /// <summary>
  /// Runs for the first wave after Intro and, in survival, again for each later wave after End,
  /// restarting the player and enemy rounds with the current wave.
  /// </summary>
  private void InitGameplay()
  {
    // Hide wave text
    GameGUIManager.INSTANCE.WaveText.gameObject.SetActive(false);

    // Show input GUI
    GameGUIManager.INSTANCE.ScoreText.gameObject.SetActive(true);

    // Start player round
    m_player.OnGameIntroEnd();

    // Start enemy round
    m_enemyManager.OnGameIntroEnd(GetCurrentWave());

    m_gameMusic.Play(GetCurrentWave().Music);

    // Update player score gui
    m_player.Score.UpdateText();
  }

  private void UpdateGameplay()
  {
  }

  /// <summary>
  /// Incrementing here means UpdateEnd and the next InitGameplay already see the next survival
  /// wave.
  /// </summary>
  private void InitEnd()
  {
    if (Mode == eMode.survival)
    {
      // Increase wave number
      m_waveNumber++;
    }
  }
  
  /// <summary>
  /// In a mission, from 1.5 seconds on and while the player is still playing, it ends the player
  /// and enemy wave; from 3 seconds it hides the hunger display and shows Results. In survival it
  /// waits until every active enemy can throw, then applies the next wave's environment and enemies
  /// and goes straight back to Gameplay without an Intro.
  /// </summary>
  private void UpdateEnd()
  {
    switch (m_mode)
    {
      case eMode.mission:
        if (m_stateTime >= 1.5f && m_player.IsPlaying)
        {
          m_player.OnWaveEnd();
          m_enemyManager.OnWaveEnd(false);
        }
        else if (m_stateTime >= c_campaignEndGameTime)
        {
          m_player.Hunger.SetVisible(false);
          State = eState.Results;
        }
        break;
      case eMode.survival:
        if (m_enemyManager.CanAllEnemiesThrow())
        {
          // End wave
          AdjustEnvironment();
          m_enemyManager.OnWaveStart(GetCurrentWave());
          State = eState.Gameplay;
        }
        break;
    }
  }
  private void InitResults()
  {
    // Show results GUI
    ResultsGUIManager.INSTANCE.Show(ShowMissionMenu);
    
    // Zoom camera to all screen
    OTCameras.INSTANCE.GameCamera.FinalZoom = OTCameras.INSTANCE.GameCamera.FullScreen;
    OTCameras.INSTANCE.GameCamera.SetTranslateState(OTGameCamera.eTranslateState.Idle);
    OTCameras.INSTANCE.GameCamera.SetSpiralActive(false);

    ResetEnvironment();
  }

  private void UpdateResults()
  {
  }

  /// <summary>
  /// Returns to None before Cleanup, so FixedUpdate stops running state updates for the player and
  /// enemies being destroyed.
  /// </summary>
  private void ShowMissionMenu()
  {
    State = eState.None;
    Cleanup();

    // Show mission menu
    OTCore.INSTANCE.GUI.SetGUILocked(true, 1.0f);
    MissionGUIManager.INSTANCE.Show();
  }

  /// <summary>
  /// m_enemyManager is only created in InitStart, hence the null check.
  /// </summary>
  private void InitFinish()
  {
    // Stop spawning
    if (m_enemyManager != null)
    {
      m_enemyManager.OnGameFinished();
    }
    ResetEnvironment();
  }

  private void UpdateFinish()
  {
    // Mission mode cleans up and returns to the mission menu by itself; survival sets None and
    // leaves cleanup to the finish menu's home and restart buttons.
    if (m_stateTime >= c_finishedGameTime)
    {
      GameGUIManager.INSTANCE.SetUIVisible(false);
      if (Mode == eMode.mission)
      {
        INSTANCE.GameMusic.StopMusic();

        // Show mission menu
        ShowMissionMenu();
      }
      else
      {
        // Set end game GUI
        m_player.Hunger.SetVisible(false);
        FinishGUIManager.INSTANCE.Show(HomeFinish, RestartFinish);
        State = eState.None;
      }
    }
  }
  #endregion
  #region Buttons Delegates
  /// <summary>
  /// The state is already None here, so OnGameStart's switch to Tutorial or Start always runs its
  /// init.
  /// </summary>
  private void RestartFinish()
  {
    Cleanup();
    OnGameStart(Game.eMode.survival, 0);
  }

  private void HomeFinish()
  {
    State = eState.None;
    Cleanup();

    // Show menu
    MenuGUIManager.INSTANCE.SetMainMenuVisible(true);
  }
  #endregion

  /// <summary>
  /// Hides the enemies with white smoke before destroying the manager, then destroys the player;
  /// InitStart recreates both.
  /// </summary>
  private void Cleanup()
  {
    // Cleanup enemies
    m_enemyManager.OnWaveEnd(true);
    Destroy(m_enemyManager.gameObject);

    // Cleanup player
    Destroy(m_player.gameObject);

    // Hide player input
    GameGUIManager.INSTANCE.ScoreText.gameObject.SetActive(false);
  }

  /// <summary>
  /// Rain always follows the wave. An overlay is applied only when the wave has one, so a wave
  /// without an overlay leaves the current one in place.
  /// </summary>
  private void AdjustEnvironment()
  {
    m_rain.State = GetCurrentWave().RainState;

    if (GetCurrentWave().OverlayEffect != OTOverlay.eEffect.None)
    {
      OTCore.INSTANCE.Overlay.SetEffect(GetCurrentWave().OverlayEffect, 2f, Color.white, eSortingLayer.Foreground, 10, eLayer.Game);
    }
  }

  /// <summary>
  /// Undoes AdjustEnvironment for the current wave. Rain stops, and night and the overlay are
  /// switched off only when that wave uses them.
  /// </summary>
  private void ResetEnvironment()
  {
    m_rain.State = Rain.eState.none;
    if (GetCurrentWave().IsNight)
    {
      m_night.SetActive(false);
    }
    if (GetCurrentWave().OverlayEffect != OTOverlay.eEffect.None)
    {
      OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.None, 1f, Color.white, eSortingLayer.Foreground, 10, eLayer.Game);
    }
  }
}
