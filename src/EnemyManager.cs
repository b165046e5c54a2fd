/*
 * Runs the throwing side of a wave. On creation it spawns hidden monkey prefabs and puts them on
 * shuffled pivot positions, and each wave start shows or hides them. Once OnGameIntroEnd copies
 * the wave's counts, probabilities and speeds, FixedUpdate counts down a timer, picks a random
 * active enemy, chooses a projectile type from the wave pattern or from probability bands, and has
 * that enemy throw. CalculateNextThrowTime schedules each throw, moving one projectile from
 * m_nbProjectiles to m_pendingProjectiles and accelerating the wave values. When both counters
 * reach zero, and in mission mode nothing is still in flight, it calls Game.OnEnemyEnd.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
  #region Constants
  /// <summary>
  /// Size of the enemy and smoke arrays. RandomizeEnemies builds a three-entry pivot index array
  /// and reads one entry per enemy, so this must not exceed 3.
  /// </summary>
  public const int MaxEnemies = 3;
  /// <summary>
  /// Bounds for the integer Random.Range that sets a fast run's length. The upper bound is
  /// exclusive, so a run is 3 or 4 throws before it is capped by the remaining count.
  /// </summary>
  private const int c_minFastThrows = 3;
  private const int c_maxFastThrows = 5;
  /// <summary>
  /// Fast throws divide the next interval by this and multiply the value passed to Enemy.Throw by
  /// it; with a throw speed of 1.5, a fast interval is 0.5.
  /// </summary>
  private const float c_fastThrowMultiplier = 3f;
  #endregion
  #region Members
  /// <summary>
  /// Suffixes for the Prefabs/Monkey{name} prefabs loaded in Awake; each enemy picks a random index
  /// into this array.
  /// </summary>
  private string[] m_arEnemyNames = { "Ginger", "Blue", "Green", "Pink", "Purple", "Red", "Yellow", "BlackNWhite" };
  private Enemy[] m_enemies = new Enemy[MaxEnemies];
  private ParticleSystem[] m_smoke = new ParticleSystem[MaxEnemies];
  /// <summary>
  /// Number of enemies active in the current wave; throws, CanAllEnemiesThrow and OnGameFinished
  /// only use indices below it.
  /// </summary>
  private int m_enemiesCount;
  private EnemySounds m_sounds;

  /// <summary>
  /// Projectiles of the wave not yet scheduled; CalculateNextThrowTime decrements it and increments
  /// m_pendingProjectiles.
  /// </summary>
  private int m_nbProjectiles;
  /// <summary>
  /// Projectiles scheduled but not yet thrown; FixedUpdate only throws while this is above zero.
  /// </summary>
  private int m_pendingProjectiles;
  /// <summary>
  /// Throws left in the current fast run; a new run can only start when it is zero.
  /// </summary>
  private int m_nbFastProjectiles;
  private AccelFloat m_bombProbability;
  private AccelFloat m_windProbability;
  private AccelFloat m_fastProbability;
  private AccelFloat m_throwSpeed;
  private AccelFloat m_throwForce;
  /// <summary>
  /// Divisor that sets the random spread of the throw interval; zero turns the spread off.
  /// </summary>
  private float m_throwSpeedDelta;
  /// <summary>
  /// Wave pattern, one letter per projectile, read in order through ScanProjectileType; empty means
  /// types come from the probabilities.
  /// </summary>
  private string m_pattern = string.Empty;

  private bool m_isPlaying = false;
  /// <summary>
  /// Seconds until the next throw. It can go negative while an enemy is busy, and the overshoot is
  /// then carried into the next interval.
  /// </summary>
  private float m_nextThrowTime = 0;
  #endregion
  #region Properties

  public float ThrowForce
  {
    get { return m_throwForce.CurrentValue; }
  }

  public int EnemyCount
  {
    get { return m_enemiesCount; }
  }

  public int NbActiveProjectiles
  {
    // Sums unscheduled, scheduled and thrown-but-active projectiles. Projectile.NbActive is a
    // static counter shared by all instances and reset in Awake.
    get { return m_nbProjectiles + m_pendingProjectiles + Projectile.NbActive; }
  }
  public EnemySounds Sounds
  {
    get { return m_sounds; }
  }

  public bool IsPlaying
  {
    get { return m_isPlaying; }
  }
  #endregion

  /// <summary>
  /// Picks MaxEnemies distinct name indices by repeating a random pick until it differs from all
  /// earlier ones, then instantiates each prefab hidden under this object and shuffles the
  /// positions. It reads Game.INSTANCE.GetCurrentWave, so the game's mode and wave must be set
  /// before this component is added.
  /// </summary>
  void Awake()
  {
    // Select enemies randomly
    int[] arIds = new int[MaxEnemies];
    for (int i = 0; i < MaxEnemies; i++)
    {
      bool isIdNotRepeated;
      do
      {
        // Select the next enemy.
        arIds[i] = Random.Range(0, m_arEnemyNames.Length - 1);
        isIdNotRepeated = true;

        // Check if this enemy was already selected.
        for (int j = 0; j < i; j++)
        {
          if (arIds[i] == arIds[j])
          {
            isIdNotRepeated = false;
            break;
          }
        }
      } while (isIdNotRepeated == false);
      arIds[0] = 0;

      // Instantiate the enemy.
      GameObject objEnemy = null;
      // A non-empty ForcedEnemy on the wave replaces the random monkey with that prefab in every
      // slot.
      if (Game.INSTANCE.GetCurrentWave().ForcedEnemy == string.Empty)
        objEnemy = Instantiate(Resources.Load("Prefabs/Monkey" + m_arEnemyNames[arIds[i]])) as GameObject;
      else
        objEnemy = Instantiate(Resources.Load("Prefabs/" + Game.INSTANCE.GetCurrentWave().ForcedEnemy)) as GameObject;
      objEnemy.name = "Enemy" + i;
      objEnemy.transform.parent = transform;
      m_enemies[i] = objEnemy.GetComponent<Enemy>();
      // Enemies start hidden; OnWaveStart activates the first NbMonkeys of them.
      objEnemy.SetActive(false);
      m_nextThrowTime = 0f;
    }

    // Must run after the enemies exist, because it moves them onto pivots.
    RandomizeEnemies();

    // Create sounds on awake so they are already created once the game starts
    m_sounds = gameObject.AddComponent<EnemySounds>();
    // Resets the static in-flight counter so projectiles from a previous game cannot hold up the
    // end-of-round check.
    Projectile.NbActive = 0;
  }

  /// <summary>
  /// Maps one pattern or forced-fruit letter to a projectile type and fruit. M is a bomb, W is
  /// wind, and the other listed letters are fruits, a few of which pick one of two variants with a
  /// coin flip. An unlisted letter gives a fruit and leaves fruitType as passed in, which
  /// FixedUpdate sets to none.
  /// </summary>
  private void ScanProjectileType(char letter, ref Projectile.eType type, ref Projectile.eFruitType fruitType)
  {
    switch (letter)
    {
      case 'M':
        type = Projectile.eType.bomb;
        break;
      case 'W':
        type = Projectile.eType.wind;
        break;
      case 'A':
        type = Projectile.eType.fruit;
        fruitType = (Random.Range(0f, 1f) < 0.5f ? Projectile.eFruitType.apple01 : Projectile.eFruitType.apple02);
        break;
      case 'B':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.bananas01;
        break;
      case 'R':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.broccoli01;
        break;
      case 'C':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.carrot02;
        break;
      case 'O':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.coconut02;
        break;
      case 'E':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.eggplant;
        break;
      case 'K':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.kiwi01;
        break;
      case 'L':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.melon01;
        break;
      case 'U':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.mushroom01;
        break;
      case 'N':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.orange01;
        break;
      case 'P':
        type = Projectile.eType.fruit;
        fruitType = (Random.Range(0f, 1f) < 0.5f ? Projectile.eFruitType.pepper01 : Projectile.eFruitType.pepper02);
        break;
      case 'I':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.pickle01;
        break;
      case 'Z':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.pineapple01;
        break;
      case 'Q':
        type = Projectile.eType.fruit;
        fruitType = Projectile.eFruitType.pumpkin01;
        break;
      case 'S':
        type = Projectile.eType.fruit;
        fruitType = (Random.Range(0f, 1f) < 0.5f ? Projectile.eFruitType.raisin01 : Projectile.eFruitType.raisin02);
        break;
      default:
        type = Projectile.eType.fruit;
        break;
    }
  }
  
  private void FixedUpdate()
  {
    if (m_isPlaying)
    {
      // Check if we are spawning a projectile at this time.
      m_nextThrowTime -= Time.fixedDeltaTime;
      // Fires only when the timer has run out and a throw is scheduled. In mission mode the timer
      // is set to infinity after the last throw, so this then stays false.
      if (m_nextThrowTime <= 0f && m_pendingProjectiles > 0)
      {
        // Get an enemy
        Enemy enemy = m_enemies[Random.Range(0, m_enemiesCount)];
        if (enemy.CanThrow())
        {
          // Calculate projectile type
          Projectile.eType type = Projectile.eType.fruit;
          Projectile.eFruitType fruitType = Projectile.eFruitType.none;
          // Without a pattern, one roll from 0 to 100 is checked against cumulative bands. With
          // bomb 0.1, wind 0.05 and fast 0.1: below 10 is a bomb, 10 to 15 is wind, 15 to 25
          // starts a fast run if none is active, and anything else stays a plain fruit.
          if (Game.INSTANCE.GetCurrentWave().Pattern == string.Empty)
          {
            float fProb = Random.Range(0f, 100f);
            if (fProb < m_bombProbability.CurrentValue * 100f)
            {
              type = Projectile.eType.bomb;
            }
            else if (fProb < (m_bombProbability.CurrentValue + m_windProbability.CurrentValue) * 100f)
            {
              type = Projectile.eType.wind;
            }
            else if (m_nbFastProjectiles == 0 && fProb < (m_bombProbability.CurrentValue + m_windProbability.CurrentValue + m_fastProbability.CurrentValue) * 100f)
            {
              type = Projectile.eType.fruit;
              // Capping at m_nbProjectiles keeps the run from outlasting the projectiles still to
              // be scheduled.
              m_nbFastProjectiles = Mathf.Min(Random.Range(c_minFastThrows, c_maxFastThrows), m_nbProjectiles);
            }
            
            // A ForcedFruit other than a space only overrides fruit rolls, so bombs and wind still
            // come from the bands.
            if (Game.INSTANCE.GetCurrentWave().ForcedFruit != ' ' && type == Projectile.eType.fruit)
            {
              ScanProjectileType(Game.INSTANCE.GetCurrentWave().ForcedFruit, ref type, ref fruitType);
            }
          }
          else
          {
            // Reads the pattern in order. With a length of 5, the first scheduling leaves
            // m_nbProjectiles at 4, so the index is 5-4-1 = 0; each later scheduling lowers the
            // count by one and moves the index forward.
            ScanProjectileType(m_pattern[m_pattern.Length - m_nbProjectiles - 1], ref type, ref fruitType);
          }

          // Throw the projectile
          Projectile.NbActive++;
          if (m_nbFastProjectiles > 0)
          {
            enemy.Throw(1f / m_throwSpeed.CurrentValue * c_fastThrowMultiplier, type, fruitType);
            m_nbFastProjectiles--;
          }
          else
          {
            enemy.Throw(1f / m_throwSpeed.CurrentValue, type, fruitType);
          }
          m_pendingProjectiles--;

          // Calculate next throw
          if (m_nbProjectiles > 0 || m_pendingProjectiles > 0)
          {
            CalculateNextThrowTime();
          }
        }

        if (m_nbProjectiles == 0 && m_pendingProjectiles == 0)
        {
          // After the final throw in mission mode the timer is parked at infinity, so the throw
          // branch is not entered again while thrown projectiles land.
          if (Game.INSTANCE.Mode == Game.eMode.mission)
          {
            // Stop shooting when there are no projectiles pending
            m_nextThrowTime = float.PositiveInfinity;
          }
        }
      }

      // A mission round ends only when nothing is pending or in flight. A survival round ends as
      // soon as every projectile is thrown, so the next wave starts while projectiles are still
      // in the air.
      if (m_nbProjectiles == 0)
      {
        if (m_pendingProjectiles == 0 && (Projectile.NbActive == 0 || Game.INSTANCE.Mode == Game.eMode.survival))
        {
          // Finished enemy round
          m_isPlaying = false;
          Game.INSTANCE.OnEnemyEnd();
        }
      }
    }
  }

  /// <summary>
  /// idx must be below MaxEnemies; hidden enemies are returned too.
  /// </summary>
  public Enemy GetEnemy(int idx)
  {
    return m_enemies[idx];
  }
  
  /// <summary>
  /// Mission waves reshuffle the pivot positions first. Then the first NbMonkeys enemies are shown
  /// and the rest hidden. Only enemies whose visibility changes get a smoke puff, black at night
  /// and white otherwise, and a spawn sound. The tease flag is applied to every enemy, visible or
  /// not.
  /// </summary>
  public void OnWaveStart(Wave wave)
  {
    if (Game.INSTANCE.Mode == Game.eMode.mission)
    {
      RandomizeEnemies();
    }

    // Spawn enemies
    for (int i = 0; i < MaxEnemies; i++)
    {
      m_enemies[i].IsTease = wave.MonkeyTease;
      if (i < wave.NbMonkeys)
      {
        if (!m_enemies[i].gameObject.activeInHierarchy)
        {
          // Spawn monkey
          m_enemies[i].gameObject.SetActive(true);
          m_smoke[i].startColor = Game.INSTANCE.GetCurrentWave().IsNight ? Color.black : Color.white;
          m_smoke[i].Play();
          Sounds.Spawn();
        }
      }
      else
      {
        if (m_enemies[i].gameObject.activeInHierarchy)
        {
          // Hide monkey
          m_enemies[i].gameObject.SetActive(false);
          m_smoke[i].startColor = Game.INSTANCE.GetCurrentWave().IsNight ? Color.black : Color.white;
          m_smoke[i].Play();
          Sounds.Spawn();
        }
      }
    }

    // Set after the loop, so FixedUpdate and CanAllEnemiesThrow use only the enemies just shown.
    m_enemiesCount = wave.NbMonkeys;
  }

  /// <summary>
  /// Hides every visible enemy with a smoke puff and a sound; Game.Cleanup passes true so the puff
  /// is always white.
  /// </summary>
  public void OnWaveEnd(bool isCleanup)
  {
    // Hide enemies
    for (int i = 0; i < MaxEnemies; i++)
    {
      if (m_enemies[i].gameObject.activeInHierarchy)
      {
        m_enemies[i].gameObject.SetActive(false);

        // Stop monkeys at the back - when cleanup the menu looks very empty!!!!
        if (isCleanup == false)
        {
          m_smoke[i].startColor = Game.INSTANCE.GetCurrentWave().IsNight ? Color.black : Color.white;
        }
        else
        {
          m_smoke[i].startColor = Color.white;
        }

        m_smoke[i].Play();
        Sounds.Spawn();
      }
    }
  }
  
  /// <summary>
  /// Returns true when every active enemy reports CanThrow, and also when no enemy is active;
  /// survival mode waits on this before it starts the next wave.
  /// </summary>
  public bool CanAllEnemiesThrow()
  {
    // Check if all enemies can throw
    for (int i = 0; i < m_enemiesCount; i++)
    {
      if (!m_enemies[i].CanThrow())
      {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Copies the wave's throw parameters and starts the round. A non-empty pattern sets the
  /// projectile count to its length and ignores NbProjectiles. The single CalculateNextThrowTime
  /// call schedules the first throw and also applies one acceleration step before any projectile is
  /// thrown.
  /// </summary>
  public void OnGameIntroEnd(Wave wave)
  {
    m_pattern = wave.Pattern;
    if (wave.Pattern != string.Empty)
    {
      m_nbProjectiles = m_pattern.Length;
    }
    else
    {
      m_nbProjectiles = wave.NbProjectiles;
    }
    m_bombProbability = wave.BombProbability;
    m_windProbability = wave.WindProbability;
    m_fastProbability = wave.FastProbability;
    m_throwSpeed = wave.ThrowSpeed;
    m_throwSpeedDelta = wave.ThrowSpeedDelta;
    m_throwForce = wave.ThrowForce;
    CalculateNextThrowTime();

    // Start playing
    m_isPlaying = true;
  }

  /// <summary>
  /// Notifies only the active enemies and stops FixedUpdate from throwing or ending the round.
  /// </summary>
  public void OnGameFinished()
  {
    for (int i = 0; i < m_enemiesCount; i++)
    {
      m_enemies[i].OnGameFinished();
    }

    m_isPlaying = false;
  }
  
  /// <summary>
  /// Sets the delay before the next throw in one of three ways. A fast run uses throwSpeed/3. A
  /// non-zero delta adds a random offset within plus or minus throwSpeed/delta, so a speed of 2 and
  /// a delta of 4 give 1.5 to 2.5 seconds. Otherwise the delay is throwSpeed itself. A negative
  /// timer keeps its overshoot by having the delay added instead of assigned.
  /// </summary>
  private void CalculateNextThrowTime()
  {
    if (m_nbFastProjectiles > 0)
    {
      if (m_nextThrowTime < 0)
      {
        m_nextThrowTime += m_throwSpeed.CurrentValue / c_fastThrowMultiplier;
      }
      else
      {
        m_nextThrowTime = m_throwSpeed.CurrentValue / c_fastThrowMultiplier;
      }
    }
    else if (m_throwSpeedDelta != 0f)
    {
      if (m_nextThrowTime < 0)
      {
        m_nextThrowTime += m_throwSpeed.CurrentValue + Random.Range(-m_throwSpeed.CurrentValue / m_throwSpeedDelta, m_throwSpeed.CurrentValue / m_throwSpeedDelta);
      }
      else
      {
        m_nextThrowTime = m_throwSpeed.CurrentValue + Random.Range(-m_throwSpeed.CurrentValue / m_throwSpeedDelta, m_throwSpeed.CurrentValue / m_throwSpeedDelta);
      }
    }
    else
    {
      if (m_nextThrowTime < 0)
      {
        m_nextThrowTime += m_throwSpeed.CurrentValue;
      }
      else
      {
        m_nextThrowTime = m_throwSpeed.CurrentValue;
      }
    }

    // Accelerate
    m_throwSpeed.Accelerate();
    m_throwForce.Accelerate();
    m_bombProbability.Accelerate();
    m_windProbability.Accelerate();
    m_fastProbability.Accelerate();

    // Still pending an one less
    m_nbProjectiles--;
    m_pendingProjectiles++;
  }
  #region RandomizeEnemies
  /// <summary>
  /// Shuffles pivot indices 0 to 2 with 50 random swaps, some of which may swap a slot with itself.
  /// Each enemy is then placed at the EnemyPivots child named by its index and gets that index as
  /// PathID, and its smoke comes from that pivot's particles child. The scene needs an object named
  /// EnemyPivots with children 0, 1 and 2.
  /// </summary>
  private void RandomizeEnemies()
  {
    int[] indexPos = new int[] { 0, 1, 2 };
    for (int i = 0; i < 50; i++)
    {
      int randPos1 = Random.Range(0, indexPos.Length);
      int randPos2 = Random.Range(0, indexPos.Length);
      int backup = indexPos[randPos1];
      indexPos[randPos1] = indexPos[randPos2];
      indexPos[randPos2] = backup;
    }

    Transform pivot = GameObject.Find("EnemyPivots").transform;

    for (int i = 0; i < MaxEnemies; i++)
    {
      int index = indexPos[i];

      m_smoke[i] = pivot.FindChild(index.ToString()).FindChild("particles").GetComponent<ParticleSystem>();
      m_enemies[i].transform.position = pivot.FindChild(index.ToString()).position;
      m_enemies[i].PathID = index;
      m_smoke[i] = pivot.FindChild(index.ToString()).FindChild("particles").GetComponent<ParticleSystem>();

    }
  }
  #endregion
}
