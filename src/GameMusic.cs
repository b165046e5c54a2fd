/*
 * Plays one looping music track and one looping ambient clip on two child AudioSources that Start
 * creates, so Start must run before Play, StopMusic, PlayAmbient or StopAmbient touch them. Play
 * switches tracks at once, at full music volume and at the pitch of the current wave. A repeat
 * call for the track already playing, or a call with eMusic.none, only changes the pitch target.
 * While no fade runs, Update eases the music pitch toward that target. It also runs linear fades:
 * StopMusic and StopAmbient request fade-outs, PlayAmbient requests a fade-in, and each fade
 * returns its state to none when it reaches its end volume.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour
{
    public enum eMusic
    {
        none = -1,
        cocoisland,
        tortillabay,
        veggiebandido,
        banarama,
        tortillabayreverse,
    };
    /// <summary>
    /// Indexed by the eMusic value cast to int, so the order must match the enum from cocoisland
    /// onward; none (-1) is never used as an index because Play returns early for it.
    /// </summary>
    private static string[] c_arSongNames = new string[]
    {
         "Music/Coco Island",
         "Music/Tortilla Bay",
         "Music/Veggie Bandido",
         "Music/Banarama",
         "Music/Tortilla Bay Reverse"
     };

    /// <summary>
    /// Last track started; StopMusic clears it to none so that a later Play of the same track
    /// starts it again.
    /// </summary>
    private eMusic m_musicPlaying = eMusic.none;
    /// <summary>
    /// Pitch that Update eases the music toward while no fade-out is running.
    /// </summary>
    private float m_pitchTarget = 1f;
    private const float c_fadeoutTime = 1f;
    private const float c_fadeinAmbientTime = 6f;
    private const float c_musicVolume = 0.5f;
    private const float c_ambientVolume = 0.3f;
    private const string c_ambientName = "Music/Sea and Seagulls";
    private AudioSource m_music;
    private AudioSource m_ambient;
    private eState m_state;
    private eAmbientState m_ambientState;

    /// <summary>
    /// Velocity that SmoothDamp carries from one frame to the next.
    /// </summary>
    private float m_pitchVel;

    void Start()
    {
        GameObject musicChild = new GameObject("Music");

        musicChild.transform.parent = gameObject.transform;

        m_music = musicChild.AddComponent<AudioSource>();

        GameObject ambChild = new GameObject("Ambient");
        ambChild.transform.parent = gameObject.transform;
        m_ambient = ambChild.AddComponent<AudioSource>();

        m_ambient.clip = Resources.Load<AudioClip>(c_ambientName);
        m_ambient.loop = true;
        m_ambient.volume = c_ambientVolume;
    }

    void Update()
    {
        // state
        switch (m_state)
        {
            case eState.none:
                // Pitch is only eased while the music plays and differs from the target.
                if(m_music.isPlaying && m_pitchTarget != m_music.pitch)
                {
                    // Snaps to the target within 0.001, because SmoothDamp closes in gradually and
                    // may not land on the exact value this test compares against.
                    if (Mathf.Abs(m_music.pitch - m_pitchTarget) < 0.001f)
                        m_music.pitch = m_pitchTarget;
                    else
                        m_music.pitch = Mathf.SmoothDamp(m_music.pitch, m_pitchTarget, ref m_pitchVel, 1f);
                }
                break;
            case eState.fadeout:
                // Lowers volume by c_musicVolume per c_fadeoutTime seconds, so a fade from 0.5
                // takes 1 s and a fade from a lower volume takes less; Clamp01 makes exactly 0
                // reachable so the test below ends the fade.
                m_music.volume = Mathf.Clamp01(m_music.volume - Time.deltaTime * c_musicVolume / c_fadeoutTime);
                if (m_music.volume == 0f)
                {
                    if(m_music.isPlaying)
                    {
                        m_music.Stop();
                    }
                    m_state = eState.none;
                }
                break;
        }

        switch (m_ambientState)
        {
            case eAmbientState.fadeoutambient:
                // Same rate rule as the music fade: from 0.3 ambient volume to silence in 1 s.
                m_ambient.volume = Mathf.Clamp01(m_ambient.volume - Time.deltaTime * c_ambientVolume / c_fadeoutTime);
                if (m_ambient.volume == 0f)
                {
                    if (m_ambient.isPlaying)
                    {
                        m_ambient.Stop();
                    }
                    m_ambientState = eAmbientState.none;
                }
                break;
            case eAmbientState.fadeinambient:
                // Raises 0.3 over 6 s, for example about 0.00083 per frame at 60 fps; the clamp
                // stops exactly at c_ambientVolume so the equality test below ends the fade.
                m_ambient.volume = Mathf.Clamp(m_ambient.volume + Time.deltaTime * c_ambientVolume / c_fadeinAmbientTime, 0, c_ambientVolume);
                if(m_ambient.volume == c_ambientVolume)
                {
                    m_ambientState = eAmbientState.none;
                }
                break;
        }
    }

    public void Play(eMusic music)
    {
        // && binds tighter than ||, so the test reads (same track and still playing) or none; in
        // both cases only the pitch target changes.
        if(music == m_musicPlaying && m_music.isPlaying || music == eMusic.none)
        {
            if(m_pitchTarget != Game.INSTANCE.GetCurrentWave().MusicPitch)
            {
                m_pitchTarget = Game.INSTANCE.GetCurrentWave().MusicPitch;
            }
            return;
        }

        m_musicPlaying = music;
        // Cancels any pending fade-out so Update does not fade the new track down and stop it.
        m_state = eState.none;

        m_music.clip = Resources.Load<AudioClip>(c_arSongNames[(int)m_musicPlaying]);
        m_music.loop = true;
        m_music.volume = c_musicVolume;
        // A newly started track begins directly at the wave pitch with no easing, and the target
        // matches it.
        m_music.pitch = m_pitchTarget = Game.INSTANCE.GetCurrentWave().MusicPitch;
        m_music.Play();
    }

    public void StopMusic()
    {
        // The music keeps playing until the fade in Update reaches zero and stops it.
        m_state = eState.fadeout;
        m_musicPlaying = eMusic.none;
    }

    public void PlayAmbient()
    {
        // Returns early so a repeat call does not restart the loop or reset its volume to zero; a
        // fade-out still running turns into a fade-in from the volume it reached.
        if (m_ambient.isPlaying)
        {
            m_ambientState = eAmbientState.fadeinambient;
            return;
        }
        m_ambient.volume = 0f;
        m_ambient.loop = true;
        m_ambient.Play();

        m_ambientState = eAmbientState.fadeinambient;
    }

    public void StopAmbient()
    {
        // Does nothing when the ambient clip is silent, so no fade state is set for a stopped
        // source.
        if (m_ambient.isPlaying)
        {
            m_ambientState = eAmbientState.fadeoutambient;
        }
    }

    private enum eAmbientState
    {
        none = 0,
        fadeinambient,
        fadeoutambient
    }

    private enum eState
    {
        none = 0,
        fadeout
    }
}
