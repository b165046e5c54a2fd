/*
 * Builds a pool of child AudioSources at Start and plays them for menu and game events. There is
 * one source per eGUISound value, ten copies of the points sound that are reused in turn, and one
 * looping shine source. Every source hangs under a single "Sounds" child object, so the play
 * methods need Start to have run first.
 */
using System;
using UnityEngine;

public class GUISounds : MonoBehaviour
{
	private const float c_minPointsAudioDelta = 0.05f;
	private const string c_shineSoundPath = "Audio/ShineLoop";
	private const float c_shineVolume = 0.5f;

	public enum eGUISound
	{
		click,
		close,
		startgame,
		levelcomplete,
		winbronzecup,
		winsilvercup,
		wingoldcup,
		winsharkcup,
		treasureminiflash,
		treasuretransformswoosh,
		thunder,
		qty
	}
	/// <summary>
	/// Indexed by the eGUISound ordinal, so its order must match the enum and it must hold exactly
	/// qty entries, because Start reads one path per value.
	/// </summary>
	private static string[] c_arSoundPaths =
	{
		"Audio/MenuSelectGeneral",
		"Audio/MenuCloseGeneral",
		"Audio/StartGame",
		"Audio/LevelCompleteWin",
		"Audio/WinBronzeCup",
		"Audio/WinSilverCup",
		"Audio/WinGoldCup",
		"Audio/SharkTrophyAppear",
		"Audio/TreasureMiniFlash",
		"Audio/TreasureTransformSwoosh",
		"Audio/Thunder Intense"
	};

	private GameObject m_rootSounds;
	private AudioSource[] m_arAudio = new AudioSource[(int)eGUISound.qty];
	/// <summary>
	/// Pool of ten sources for the points sound, so up to ten plays can overlap.
	/// </summary>
	private AudioSource[] m_arPointsAudio = new AudioSource[10];
	private float m_lastPointsTime;
	private AudioSource m_shineAudio;

	void Start()
	{
		m_rootSounds = new GameObject( "Sounds" );
		m_rootSounds.transform.parent = transform;

		for( int i = 0; i < (int)eGUISound.qty; ++i )
		{
			m_arAudio[i] = CreateAudioSource( ((eGUISound)i).ToString(), c_arSoundPaths[i] );
		}
		for( int i = 0; i < m_arPointsAudio.Length; ++i )
		{
			m_arPointsAudio[i] = CreateAudioSource( "points" + i, "Audio/FruitCounterScore" );
		}

		m_shineAudio = CreateAudioSource( "shineloop", c_shineSoundPath );
	}
	public void PlaySound( eGUISound sound )
	{
		m_arAudio[(int)sound].Play();
	}
	public void PlayPoints()
	{
		// Calls closer than 0.05 s to the last started points sound are dropped. For example, with
		// the last play at 3.00 s, a call at 3.04 s is ignored.
		if( Time.time < m_lastPointsTime + c_minPointsAudioDelta ) return;

		for( int i = 0; i < m_arPointsAudio.Length; ++i )
		{
			// Takes the first idle source. If all ten are playing, the call plays nothing and
			// leaves the throttle time unchanged.
			if( !m_arPointsAudio[i].isPlaying )
			{
				m_lastPointsTime = Time.time;
				m_arPointsAudio[i].pitch = UnityEngine.Random.Range( 0.90f, 1.10f );
				m_arPointsAudio[i].Play();
				break;
			}
		}
	}
	public void PlayShine()
	{
		m_shineAudio.loop = true;
		m_shineAudio.volume = c_shineVolume;
		m_shineAudio.Play();
	}
	public void StopShine()
	{
		m_shineAudio.Stop();
	}
	private AudioSource CreateAudioSource( string name, string path )
	{
		GameObject audioObj = new GameObject( name );
		audioObj.transform.parent = m_rootSounds.transform;
		AudioSource result = audioObj.AddComponent<AudioSource>();
		result.clip = Resources.Load<AudioClip>( path );
		return result;
	}
}
