/*
 * Drives a rain effect through four levels. Setting State retunes the emission rates of the rain,
 * splash and water-splash particles, starts or stops every child particle system and fades the
 * ExtremeRain children in or out. The looping rain audio plays only at extreme. At heavy and
 * extreme, Update fires lightning whenever a random timer runs out and fades the lightning sprite
 * out after each strike. DoWind raises the level one step. Start must find the named children
 * before State is first set.
 */
using UnityEngine;

public class Rain : MonoBehaviour
{
	public enum eState
	{
		none,
		light,
		heavy,
		extreme,

		qty
	}

	private const float c_rainVolume = 0.25f;
	private const float c_lightningAvgTime = 5;
	private const float c_lightningDeltaTime = 2;
	private const float c_lightningEffectTime = 0.5f;
	/// <summary>
	/// Tint with alpha 0.3, passed to the overlay strobe on each strike.
	/// </summary>
	private Color c_lightningColor = new Color(1.0f, 1.0f, 1.0f, 0.3f);


	private eState m_state = eState.none;
	public eState State {
		set {
			m_state = value;
			switch( m_state )
			{
			case eState.none:
				SetEmissionRate(0, 0, 0);
				SetActive(false);
				SetExtremeRainActive(false);
				break;
			case eState.light:
				SetEmissionRate(10, 5, 20);
				SetActive(true);
				SetExtremeRainActive(false);
				break;
			case eState.heavy:
				// Entering heavy or extreme strikes at once, which also starts the lightning
				// timer.
				Lightning();
				SetEmissionRate(50, 10, 40);
				SetActive(true);
				SetExtremeRainActive(false);
				break;
			case eState.extreme:
				Lightning();
				// The main rain rate drops to zero, and the ExtremeRain children are faded in
				// instead.
				SetEmissionRate(0, 10, 40);
				SetActive(true);
				SetExtremeRainActive(true);
				break;
			}
			if( m_state == eState.extreme )
			{
				// The isPlaying check keeps repeated sets of extreme from restarting the loop.
				if( !m_rainAudio.isPlaying )
				{
					m_rainAudio.Play();
				}
			}
			else
			{
				if( m_rainAudio.isPlaying )
				{
					m_rainAudio.Stop();
				}
			}
		}
	}

	private Transform m_rain;
	private Transform m_splash;
	private Transform m_waterSplash;
	private ParticleSystem m_windSplash;
	private SpriteRenderer m_lightning;
	private Transform m_extremeRain;
	private AudioSource m_rainAudio;

	private float m_lightningTimer;
	
	void Start ()
	{
		m_rain = transform.FindChild("Rain");
		m_splash = transform.FindChild("Splash");
		m_waterSplash = transform.FindChild("WaterSplash");
		m_lightning = transform.FindChild("Lightning").GetComponent<SpriteRenderer>();
		m_extremeRain = transform.FindChild("ExtremeRain");
		// ExtremeRain children start inactive; SetExtremeRainActive turns them on when needed.
		for(int i = 0; i < m_extremeRain.childCount; ++i)
		{
			m_extremeRain.GetChild(i).gameObject.SetActive(false);
		}
		m_lightning.gameObject.SetActive(false);
		// The audio source is created at runtime, with its clip loaded from Resources at
		// Audio/rain.
		m_rainAudio = gameObject.AddComponent<AudioSource>();
		m_rainAudio.clip = Resources.Load<AudioClip>("Audio/rain");
		m_rainAudio.loop = true;
		m_rainAudio.volume = c_rainVolume;

		m_windSplash = transform.FindChild("WindSplash").GetComponent<ParticleSystem>();
		// Applied last, because the setter uses every child reference and the audio source found
		// above.
		State = eState.none;
	}
	
	void Update ()
	{
		if( m_state == eState.heavy || m_state == eState.extreme )
		{
			m_lightningTimer -= Time.deltaTime;
			if( m_lightningTimer <= 0 )
			{
				Lightning();				
			}
		}
		if( m_lightning.gameObject.activeSelf )
		{
			// Alpha falls by deltaTime/0.5 per frame, so a strike at alpha 1 is gone in half a
			// second. Clamp01 stops it at exactly 0, so the equality test below is reached.
			float newAlpha = Mathf.Clamp01(m_lightning.color.a - Time.deltaTime/c_lightningEffectTime);
			m_lightning.color = new Color(1,1,1, newAlpha);
			if( newAlpha == 0 )
			{
				m_lightning.gameObject.SetActive(false);
			}
		}
	}

	public void DoWind()
	{
		if( m_state < eState.extreme )
		{
			// Steps one level, for example from none to light; at extreme it does nothing.
			State = m_state + 1;
		}
	}

	public void DoWindSplash(Vector3 pos)
	{
		m_windSplash.gameObject.transform.position = pos;
		m_windSplash.Play();
	}


	private void SetActive(bool isActive)
	{
		if( isActive )
		{
			// Only stopped systems are started, so raising the level leaves systems that are
			// already playing running. WindSplash is a child too, so it is included here.
			foreach( ParticleSystem pSystem in transform.GetComponentsInChildren<ParticleSystem>())
			{
				if( !pSystem.isPlaying )
				{
					pSystem.Play();
				}
			}
		}
		else
		{
			foreach( ParticleSystem pSystem in transform.GetComponentsInChildren<ParticleSystem>())
			{
				pSystem.Stop();
			}
		}
	}

	private void SetEmissionRate(float rainRate, float splashRate, float waterSplashRate )
	{
		foreach( ParticleSystem pSystem in m_rain.GetComponentsInChildren<ParticleSystem>())
		{
			pSystem.emissionRate = rainRate;
		}
		foreach( ParticleSystem pSystem in m_splash.GetComponentsInChildren<ParticleSystem>())
		{
			pSystem.emissionRate = splashRate;
		}
		// Example: a waterSplashRate of 40 gives about 13.3 at the top, 40 in the middle and 80 at
		// the bottom.
		m_waterSplash.transform.FindChild("RainSplashRow_top").GetComponent<ParticleSystem>().emissionRate = waterSplashRate/3.0f;
		m_waterSplash.transform.FindChild("RainSplashRow_mid").GetComponent<ParticleSystem>().emissionRate = waterSplashRate;
		m_waterSplash.transform.FindChild("RainSplashRow_bottom").GetComponent<ParticleSystem>().emissionRate = waterSplashRate*2;
	}

	private void Lightning()
	{
		Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.thunder);
		OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeStobeInFadeOut, 0.5f, c_lightningColor, eSortingLayer.Player, 100, eLayer.Game);
		// Example: 5 plus an offset in -2..2 gives 3 to 7 seconds, halved to 1.5 to 3.5 at
		// extreme.
		m_lightningTimer = c_lightningAvgTime + UnityEngine.Random.Range(-c_lightningDeltaTime, c_lightningDeltaTime);
		if( m_state == eState.extreme )
		{
			m_lightningTimer /= 2.0f;
		}
		m_lightning.gameObject.SetActive(true);
		m_lightning.color = new Color(1,1,1,1);
		// Only x is randomised, within -1 to 1; y and z keep their current values.
		m_lightning.transform.position = new Vector3(Random.Range(-1f, 1f), m_lightning.transform.position.y, m_lightning.transform.position.z);
	}

	private void SetExtremeRainActive(bool isActive)
	{
		for(int i = 0; i < m_extremeRain.childCount; ++i)
		{
			if( isActive )
			{
				m_extremeRain.GetChild(i).gameObject.SetActive(true);
				// Children are activated before their fade-in starts. When turning off, only the
				// active children get a fade-out, and they are not deactivated here.
				m_extremeRain.GetChild(i).GetComponent<OTSpriteFade>().State = OTSpriteFade.eState.fadein;
			}
			else if( m_extremeRain.GetChild(i).gameObject.activeSelf )
			{
				m_extremeRain.GetChild(i).GetComponent<OTSpriteFade>().State = OTSpriteFade.eState.fadeout;
			}
		}
	}
}
