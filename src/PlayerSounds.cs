/*
 * Creates one child AudioSource per player sound, all under a "Sounds" object, loads each clip
 * from Resources in Awake, and exposes one method per sound that plays it. Awake must run before
 * any of those methods, because every source is null until then.
 */
using UnityEngine;

public class PlayerSounds : MonoBehaviour
{
	AudioSource m_asOuch;
	AudioSource m_asOpenMouth;
	AudioSource m_asCloseMouth;
	AudioSource m_asAppear;
	AudioSource m_asDissapear;

    AudioSource m_asLoseHunger;
    AudioSource m_asLoseMeat;

    GameObject m_rootSounds;

	/// <summary>
	/// Four chomp variants; Chomp plays one of them at random.
	/// </summary>
	AudioSource[] m_arChomps = new AudioSource[4];

	const float c_openMouthVolume = 0.23f;
	const float c_closeMouthVolume = 0.75f;

	const float c_appearVolume = 0.5f;
	const float c_dissapearVolume = 0.75f;

	void Awake()
	{
		m_rootSounds = new GameObject("Sounds");
		m_rootSounds.transform.parent = transform;

		m_arChomps[0] = CreateAudioSource("chomp", "Audio/pw0");
		m_arChomps[1] = CreateAudioSource("chomp", "Audio/pw1");
		m_arChomps[2] = CreateAudioSource("chomp", "Audio/pw2");
		m_arChomps[3] = CreateAudioSource("chomp", "Audio/pw3");
		m_asOuch = CreateAudioSource("ouch", "Audio/SharkHeadBounce");
		m_asOpenMouth = CreateAudioSource("openmouth", "Audio/OpenMouth");
		m_asCloseMouth = CreateAudioSource("closemouth", "Audio/CloseMouth");

		// Only the mouth, appear and disappear sources get explicit volumes; the others keep the
		// AudioSource default.
		m_asOpenMouth.volume = c_openMouthVolume;
		m_asCloseMouth.volume = c_closeMouthVolume;

		m_asAppear = CreateAudioSource("appear", "Audio/SharkAppearSplash");
		m_asDissapear = CreateAudioSource("dissapear", "Audio/EndLevelWaterSplash");

		m_asAppear.volume = c_appearVolume;
		m_asDissapear.volume = c_dissapearVolume;

        m_asLoseHunger = CreateAudioSource("losehunger", "Audio/SharkDrownLose");
        m_asLoseMeat = CreateAudioSource("losemeat", "Audio/SharkDrownLoseMeat");
    }

	public void Chomp()
	{
		// Random.Range with int arguments excludes the maximum, so the index is 0 to 3.
		m_arChomps[Random.Range(0, m_arChomps.Length)].Play();
	}

	public void Ouch()
	{
		m_asOuch.Play();
	}

	public void OpenMouth()
	{
		m_asOpenMouth.Play();
	}

	public void CloseMouth()
	{
		m_asCloseMouth.Play();
	}

	public void Appear()
	{
		m_asAppear.Play();
	}

	public void Dissapear()
	{
		m_asDissapear.Play();
	}

    public void Lose(bool isMeat)
    {
        if(isMeat)
        {
            m_asLoseMeat.Play();
        }
        else
        {
            m_asLoseHunger.Play();
        }

    }

	/// <summary>
	/// Parents each new source under m_rootSounds, which Awake must create first; Resources.Load
	/// returns null for a missing path, which leaves that source with no clip.
	/// </summary>
	AudioSource CreateAudioSource(string name, string path)
	{
		GameObject clipChild = new GameObject(name);
		clipChild.transform.parent = m_rootSounds.transform;

		AudioSource asChild = clipChild.AddComponent<AudioSource>();
		asChild.clip = Resources.Load<AudioClip>(path);

		return asChild;
	}
}
