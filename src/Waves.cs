/*
 * Holds per-wave tuning and two fixed wave tables: one for mission mode and one for every other
 * mode. AccelFloat is a value that moves by a fixed step on each Accelerate call and stays within
 * its bounds. Wave is a settings bag whose fields start at defaults that each table entry
 * overrides selectively through object initializers. GetWave picks the table by mode and maps
 * indices past the end to the last entry.
 */
using UnityEngine;

/// <summary>
/// A struct, so the AccelFloat returned by a Wave property is a copy. Calling Accelerate on it
/// leaves the Wave unchanged unless the result is assigned back.
/// </summary>
public struct AccelFloat
{
    float m_currentValue;
    float m_accel;
    float m_minClamp;
    float m_maxClamp;

    /// <summary>
    /// The defaults give a constant: a zero step and infinite bounds. The initial value is not
    /// clamped, so the first Accelerate call pulls it into range.
    /// </summary>
    public AccelFloat(float InitValue, float Accel = 0.0f, float MinClamp=float.NegativeInfinity, float MaxClamp=float.PositiveInfinity)
    {
        m_currentValue = InitValue;
        m_accel = Accel;
        m_minClamp = MinClamp;
        m_maxClamp = MaxClamp;
    }

    public float CurrentValue { get { return m_currentValue; } }
    public void Accelerate()
    {
        // Example: ThrowSpeed (0.8, -0.01, 0.4) drops 0.01 per call, reaches its floor of 0.4
        // after 40 calls and stays there.
        m_currentValue = Mathf.Clamp(m_currentValue + m_accel, m_minClamp, m_maxClamp);
    }
}

public class Wave
{
    public enum eTimeOfDay
    {
        day,
        dusk,
        night
    }

    /// <summary>
    /// These defaults apply to any wave whose initializer omits the field. For example, the second
    /// survival wave sets no TotalHunger and so gets 44.
    /// </summary>
    int _NbMonkeys = 1;
    int _NbProjectiles = 12;
    int _TotalHunger = 44;
    int _EatGain = 8;

    float _HungerTime = 0.255f;
    AccelFloat _BombProbability = new AccelFloat(0.0f);
    AccelFloat _WindProbability = new AccelFloat(0.0f);
    AccelFloat _FastProbability = new AccelFloat(0.0f);
    AccelFloat _ThrowSpeed = new AccelFloat(1.2f, 0.0f, 0.15f);
    float _ThrowSpeedDelta = 3.0f;
    AccelFloat _ThrowForce = new AccelFloat(1.5f);
    Rain.eState _RainState = Rain.eState.none;
    GameMusic.eMusic _Music = GameMusic.eMusic.none;
    OTGameCamera.eTranslateState _TranslateState = OTGameCamera.eTranslateState.None;
    int _ZoomPixels = 128;
    string _Name = "N/A";
    /// <summary>
    /// Some mission waves set Pattern; no survival wave does.
    /// </summary>
    string _Pattern = string.Empty;
    string _ForcedEnemy = string.Empty;
    /// <summary>
    /// A space is the value kept when a wave sets none; only the Mushrooms mission sets it.
    /// </summary>
    char _ForcedFruit = ' ';
    bool _IsNight = false;
    bool _MonkeyTease = false;
    float _SpiralSpeed = 0.0f;

    float _MusicPitch = 1.0f;
    OTOverlay.eEffect _OverlayEffect = OTOverlay.eEffect.None;

    public int NbMonkeys { get { return _NbMonkeys; } set { _NbMonkeys = value; } }
    public int NbProjectiles { get { return _NbProjectiles; } set { _NbProjectiles = value; } }
    public int TotalHunger { get { return _TotalHunger; } set { _TotalHunger = value; } }
    public int EatGain { get { return _EatGain; } set { _EatGain = value; } }
    public float HungerTime { get { return _HungerTime; } set { _HungerTime = value; } }
    public AccelFloat BombProbability { get { return _BombProbability; } set { _BombProbability = value; } }
    public AccelFloat WindProbability { get { return _WindProbability; } set { _WindProbability = value; } }
    public AccelFloat FastProbability { get { return _FastProbability; } set { _FastProbability = value; } }
    public AccelFloat ThrowSpeed { get { return _ThrowSpeed; } set { _ThrowSpeed = value; } }
    public float ThrowSpeedDelta { get { return _ThrowSpeedDelta; } set { _ThrowSpeedDelta = value; } }
    public AccelFloat ThrowForce { get { return _ThrowForce; } set { _ThrowForce = value; } }
    public Rain.eState RainState { get { return _RainState; } set { _RainState = value; } }
    public GameMusic.eMusic Music { get { return _Music; } set { _Music = value; } }
    public OTGameCamera.eTranslateState TranslateState { get { return _TranslateState; } set { _TranslateState = value; } }
    public int ZoomPixels { get { return _ZoomPixels; } set { _ZoomPixels = value; } }
    public string Name { get { return _Name; } set { _Name = value; } }
    public string Pattern { get { return _Pattern; } set { _Pattern = value; } }
    public string ForcedEnemy { get { return _ForcedEnemy; } set { _ForcedEnemy = value; } }
    public char ForcedFruit { get { return _ForcedFruit; } set { _ForcedFruit = value; } }
    public bool IsNight { get { return _IsNight; } set { _IsNight = value; } }
    public bool MonkeyTease { get { return _MonkeyTease; } set { _MonkeyTease = value; } }
    public float SpiralSpeed { get { return _SpiralSpeed; } set { _SpiralSpeed = value; } }
    public float MusicPitch { get { return _MusicPitch; } set { _MusicPitch = value; } }
    public OTOverlay.eEffect OverlayEffect { get { return _OverlayEffect; } set { _OverlayEffect = value; } }
}

public class Waves
{
    /// <summary>
    /// Survival table with 12 entries indexed by wave number, and fields left out keep the Wave
    /// defaults. Only the first entry sets Music, so the others keep eMusic.none. From the fifth
    /// entry on, short waves of 3 or 1 projectiles with HungerTime 8 and MusicPitch 0.8 alternate
    /// with long waves whose pitch rises 1.2, 1.3, 1.4, 1.5. The last entry has 9999 projectiles
    /// and a ThrowForce that grows 0.001 per step up to 2.5, and it is served for every index past
    /// the end.
    /// </summary>
    static Wave[] arSurvivalWaves = new Wave[]{
    new Wave{ NbMonkeys=1, NbProjectiles=120, BombProbability=new AccelFloat( 0.2f ), ThrowSpeed=new AccelFloat( 0.8f, -0.01f, 0.4f ), ThrowForce=new AccelFloat( 1.2f ), RainState=Rain.eState.none, Music=GameMusic.eMusic.banarama, TotalHunger=44, HungerTime=0.25f, FastProbability=new AccelFloat(0.1f), EatGain=8 },
    new Wave{ NbMonkeys=2, NbProjectiles=130, BombProbability=new AccelFloat( 0.3f ), ThrowSpeed=new AccelFloat( 0.5f, -0.01f, 0.3f ), ThrowForce=new AccelFloat( 1.25f ), RainState=Rain.eState.light, HungerTime=0.11f, EatGain=8 },
    new Wave{ NbMonkeys=3, NbProjectiles=150, BombProbability=new AccelFloat( 0.4f ), ThrowSpeed=new AccelFloat( 0.3f, -0.01f, 0.25f ), ThrowForce=new AccelFloat( 1.3f ), RainState=Rain.eState.heavy, HungerTime=0.11f, EatGain=8 },
    new Wave{ NbMonkeys=3, NbProjectiles=150, BombProbability=new AccelFloat( 0.4f, 0.001f, 0.0f, 0.5f ), WindProbability=new AccelFloat( 0.01f, 0.0005f, 0.0f, 0.1f ), ThrowSpeed=new AccelFloat( 0.25f, -0.001f, 0.17f ), ThrowForce=new AccelFloat( 1.3f, 0.001f, 0.0f, 1.6f ), RainState=Rain.eState.heavy, HungerTime=0.11f, EatGain=8 },
    new Wave{ NbMonkeys=1, NbProjectiles=3, ThrowSpeed=new AccelFloat( 4.0f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.none, HungerTime=8.0f, EatGain=11, MusicPitch=0.8f },
    new Wave{ NbMonkeys=1, NbProjectiles=150, BombProbability=new AccelFloat( 0.5f ), ThrowSpeed=new AccelFloat( 0.15f, -0.0005f, 0.125f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.none, HungerTime=0.11f, EatGain=8, MusicPitch=1.2f  },
    new Wave{ NbMonkeys=2, NbProjectiles=3, ThrowSpeed=new AccelFloat( 4.0f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.none, HungerTime=8.0f, EatGain=11, MusicPitch=0.8f },
    new Wave{ NbMonkeys=2, NbProjectiles=150, BombProbability=new AccelFloat( 0.5f ), ThrowSpeed=new AccelFloat( 0.15f, -0.0005f, 0.125f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.none, HungerTime=0.11f, EatGain=8, MusicPitch=1.3f },
    new Wave{ NbMonkeys=3, NbProjectiles=3, ThrowSpeed=new AccelFloat( 4.0f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.none, HungerTime=8.0f, EatGain=11, MusicPitch=0.8f },
    new Wave{ NbMonkeys=3, NbProjectiles=150, BombProbability=new AccelFloat( 0.5f ), ThrowSpeed=new AccelFloat( 0.15f, -0.0005f, 0.125f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.none, HungerTime=0.11f, EatGain=8, MusicPitch=1.4f },
    new Wave{ NbMonkeys=3, NbProjectiles=1, ThrowSpeed=new AccelFloat( 4.0f ), ThrowForce=new AccelFloat( 2.0f ), RainState=Rain.eState.heavy, HungerTime=8.0f, EatGain=44, MusicPitch=0.8f },
    new Wave{ NbMonkeys=3, NbProjectiles=9999, BombProbability=new AccelFloat( 0.5f ), ThrowSpeed=new AccelFloat( 0.15f, -0.0005f, 0.125f ), ThrowForce=new AccelFloat( 2.0f, 0.001f, 0.0f, 2.5f ), RainState=Rain.eState.heavy, HungerTime=0.11f, EatGain=8, MusicPitch=1.5f },
    };

    /// <summary>
    /// Mission table with 10 entries in index order. Entries without NbProjectiles keep the default
    /// of 12 whatever the length of their Pattern. Several entries set ThrowSpeedDelta to 0 instead
    /// of the default 3.0, and only Shark night sets IsNight.
    /// </summary>
    static Wave[] arMissionWaves = new Wave[]{
    new Wave{ NbMonkeys=1, ThrowSpeed=new AccelFloat( 1.2f, -0.01f, 0.3f ), ThrowForce=new AccelFloat( 1.2f, 0.005f, 0.0f, 1.5f ), RainState=Rain.eState.none, Music=GameMusic.eMusic.cocoisland, ThrowSpeedDelta=1.05f, Name="Fruity fun", Pattern="ABOEKLNZSMABOEKLNZSMABOEKLNZSMABOEKLNZSMABOEKLNZSMABOEKLNZSMABOEKLNZSM", HungerTime=0.5f },
    new Wave {NbMonkeys = 3, ThrowSpeed = new AccelFloat(0.5f, -0.01f, 0.2f), ThrowForce = new AccelFloat(1.2f), Music = GameMusic.eMusic.tortillabay, Name = "Kiwi mania", Pattern = "KKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKKMKKKKKKKKKKKKKKKKKKKKKKKKKKKMKKKKKKKKKKKKKKKMKKKKKKKKKKKKKKKKKMMKKKKKKKKKKKK", ForcedEnemy="MonkeyGreen", HungerTime=0.05f, EatGain=11 },
    new Wave {NbMonkeys = 1, ThrowSpeed = new AccelFloat(0.3f), ThrowForce = new AccelFloat(1.5f), ThrowSpeedDelta = 0.0f, Name = "Meet meat", Pattern = "MMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMXMMMMMMXMMMMMMXMMMMMMX", Music=GameMusic.eMusic.veggiebandido, ForcedEnemy = "MonkeyRed" },
    new Wave {NbMonkeys = 3, NbProjectiles =40, BombProbability=new AccelFloat(0.3f), ThrowSpeed = new AccelFloat(1.0f), ThrowForce = new AccelFloat(2.5f), ThrowSpeedDelta=0.0f, RainState=Rain.eState.light, Music=GameMusic.eMusic.veggiebandido, Name="Montease", HungerTime=0.4f, ForcedEnemy="MonkeyGinger", MonkeyTease=true },
    new Wave {NbMonkeys = 2, ThrowSpeed = new AccelFloat(0.3f), ThrowForce = new AccelFloat(1.1f), ThrowSpeedDelta = 0.0f, RainState = Rain.eState.heavy, Music = GameMusic.eMusic.tortillabay, Pattern="RRRRRMRRMRRRMRRRRMRRRRRMRRRRMRRRMRRMRMRRMRRRMRRRRMRRRRRMRRRRMRRRMRRMRMRRMRRRMRRRRMRRRRRMRRRRMRRRMRRMRMRRMRRRMRRRRMRRRRRMRRRRMRRRMRRMRMRRMRRRMRRRRMRRRRRMRRRRMRRRMRRMR",Name="Broccoline", ForcedEnemy = "MonkeyBroccoli", HungerTime=0.1f},
    new Wave {NbMonkeys = 3, NbProjectiles = 50, BombProbability = new AccelFloat(0.2f), WindProbability = new AccelFloat(0.0f), ThrowSpeed = new AccelFloat(0.7f, -0.01f, 0.5f), ThrowForce = new AccelFloat(1.2f), RainState = Rain.eState.none, Music = GameMusic.eMusic.tortillabay, TranslateState=OTGameCamera.eTranslateState.Player, ZoomPixels=50, HungerTime=0.13f, EatGain=11, Name="Myopia"},
    new Wave {NbMonkeys = 2, NbProjectiles = 75, BombProbability = new AccelFloat(0.3f), WindProbability = new AccelFloat(0.0f), ThrowSpeed = new AccelFloat(0.8f, -0.01f, 0.45f), ThrowForce = new AccelFloat(1.2f), RainState = Rain.eState.none, Music = GameMusic.eMusic.tortillabayreverse, Name="Mushrooms", ForcedEnemy="MonkeyPink", ForcedFruit='U',OverlayEffect=OTOverlay.eEffect.Rainbow,SpiralSpeed=-5.0f, TotalHunger=6, EatGain=2, HungerTime=0.8f },
    new Wave {NbMonkeys = 1, NbProjectiles = 200, BombProbability = new AccelFloat(0.5f), ThrowSpeed = new AccelFloat(0.25f), ThrowForce = new AccelFloat(0.6f), ThrowSpeedDelta=0.0f, RainState=Rain.eState.light, HungerTime=0.15f, EatGain=6, Music=GameMusic.eMusic.banarama, MusicPitch=1.25f, Name="Fast food" },
    new Wave {NbMonkeys = 2, NbProjectiles = 200, BombProbability = new AccelFloat(0.4f), WindProbability = new AccelFloat(0.0f), ThrowSpeed = new AccelFloat(0.4f, -0.01f, 0.3f), ThrowForce = new AccelFloat(1.2f), RainState = Rain.eState.extreme, Music = GameMusic.eMusic.veggiebandido, HungerTime=0.14f, EatGain=5, Name="Rain drain", ForcedEnemy="MonkeyBlue" },
    new Wave {NbMonkeys = 3, NbProjectiles = 300, BombProbability = new AccelFloat(0.25f), WindProbability = new AccelFloat(0.0f), ThrowSpeed = new AccelFloat(0.7f, -0.005f, 0.4f), ThrowForce = new AccelFloat(1.2f), RainState = Rain.eState.none, Music = GameMusic.eMusic.cocoisland, Name="Shark night", IsNight=true, MusicPitch=0.75f, HungerTime=0.2f, EatGain=4, ForcedEnemy="MonkeyBlackNWhite"},
    };

    /// <summary>
    /// Returns 10, the mission table length. GetWave returns the last mission for any higher
    /// mission index.
    /// </summary>
    public static int MissionCount { get { return arMissionWaves.Length; } }
    /// <summary>
    /// waveIndex must be non-negative, because a negative index reaches the array access and throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static Wave GetWave( Game.eMode mode, int waveIndex )
    {
        switch( mode )
        {
            case Game.eMode.mission:
                {
                    // Past the end the last mission is repeated, so index 10 or 15 returns entry
                    // 9.
                    if( waveIndex >= arMissionWaves.Length )
                    {
                        return arMissionWaves[arMissionWaves.Length - 1];
                    }
                    return arMissionWaves[waveIndex];
                }

            // Every mode but mission uses the survival table.
            default:
                {
                    // Index 12 or 50 returns entry 11, the 9999-projectile wave, so play can
                    // continue indefinitely.
                    if( waveIndex >= arSurvivalWaves.Length )
                    {
                        return arSurvivalWaves[arSurvivalWaves.Length - 1];
                    }
                    return arSurvivalWaves[waveIndex];
                }
        }
    }
}
