/*
 * Plays a timed show-and-hide animation on a renderer. After DoAnimation, the intro narrows the
 * object from 51 wide to 1 while growing its height and fading it in. It then holds for two
 * seconds, and the outro reverses the intro. At the end the completion delegate is called and the
 * object is deactivated. Update advances the current phase, and it does nothing in none.
 */
using UnityEngine;

public class OTTextWave : MonoBehaviour
{
	public delegate void delOnComplete();

	/// <summary>
	/// Intro and outro each last this many seconds; their t runs from 0 to 1 over it.
	/// </summary>
	private const float c_introOutroTime = 0.5f;
	private const float c_waitTime = 2.0f;
	private const float c_maxWavePhase = 3f;
	private const float c_minWavePhase = 3f;
	private const float c_maxWaveHeight = 5f;
	private const float c_minWaveHeight = 0.01f;

	private delOnComplete m_delOnComplete;
	
	private enum eState
	{
		none = -1,
		intro,
		wait,
		outro,

		qty
	}
	
	private eState m_state = eState.none;
	private eState State {
		get {
			return m_state;
		}
		set {
			m_state = value;
			// Each state change restarts the timer, so every phase measures its own time.
			m_stateTime = 0.0f;
		}
	}

	private float m_stateTime;

	void Update()
	{
		m_stateTime += Time.deltaTime;
		switch( State )
		{
		case eState.intro:
			UpdateIntro();
			break;
		case eState.wait:
			UpdateWait();
			break;
		case eState.outro:
			UpdateOutro();
			break;
		}
	}

	public void DoAnimation(OTTextWave.delOnComplete onComplete) {
		m_delOnComplete = onComplete;
		State = eState.intro;
	}
	
	public void UpdateWaveShader(float phase, float height, float alpha)
	{
		gameObject.renderer.material.SetFloat("_Phase", phase);
		gameObject.renderer.material.SetFloat("_Height", height);
		Color color = gameObject.renderer.material.GetColor("_Color");
		// Alpha is squared before use, so 0.5 becomes 0.25.
		gameObject.renderer.material.SetColor("_Color", new Color(color.r, color.g, color.b, alpha*alpha));
		if( gameObject.renderer.material.HasProperty("_Outline") )
		{
			color = gameObject.renderer.material.GetColor("_Outline");
			gameObject.renderer.material.SetColor("_Outline", new Color(color.r, color.g, color.b, alpha*alpha));
		}
	}

	private void UpdateIntro()
	{
		float t = m_stateTime/c_introOutroTime;
		if( t >= 1.0f )
		{
			State = eState.wait;
			// Final intro values are applied once, since t has already passed 1 here.
			UpdateWaveShader(c_maxWavePhase, c_minWaveHeight, 1.0f);
			transform.localScale = new Vector3(1,1,1);
		}
		else
		{
			// Example at t 0.5: scale becomes (26, 0.25, 1), and the alpha of 0.25 is squared to
			// 0.0625.
			transform.localScale = new Vector3(51 - t*50, t*t,1);
			UpdateWaveShader( 0 , 0, t*t);
		}
	}

	private void UpdateWait()
	{
		float t = m_stateTime/c_waitTime;
		if( t >= 1.0f )
		{
			State = eState.outro;
		}
	}

	private void UpdateOutro()
	{
		float t = m_stateTime/c_introOutroTime;
		if( t >= 1.0f )
		{
			State = eState.none;
			if( m_delOnComplete != null )
			{
				// The delegate runs before the object is deactivated.
				m_delOnComplete();
			}
			gameObject.SetActive(false);
		}
		else
		{
			// Example at t 0.5: scale becomes (26, 0.75, 1), and the alpha of 0.5 is squared to
			// 0.25.
			transform.localScale = new Vector3(t*50 + 1, 1 - t*t,1);
			UpdateWaveShader( 0 , 0, 1-t);
		}
	}
}
