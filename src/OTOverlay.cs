using UnityEngine;

/// <summary>
/// One full-screen blank sprite whose colour the current effect animates.
/// </summary>
public class OTOverlay : MonoBehaviour
{
	public enum eEffect
	{
		None,
		FadeIn,
		FadeOut,
		FadeStobeInFadeOut,
		Rainbow
	}

	// Large enough to cover either camera's whole view.
	private const float c_size = 1000.0f;
	// On and off switches in the strobe half of FadeStobeInFadeOut.
	private const int c_nbStrobes = 4;

	private SpriteRenderer m_sprite;
	private AutoRainbow m_rainbow;
	private eEffect m_effect = eEffect.None;
	private Color m_color;
	private float m_startAlpha;
	private float m_time;
	private float m_timer;

	void Awake()
	{
		GameObject go = new GameObject("Overlay");
		go.transform.parent = transform;
		go.transform.localScale = new Vector3(c_size, c_size, 1.0f);
		m_sprite = go.AddComponent<SpriteRenderer>();
		m_rainbow = go.AddComponent<AutoRainbow>();
		m_rainbow.m_arColors = new Color[] { Color.red, Color.yellow, Color.green, Color.cyan, Color.blue, Color.magenta };
		go.SetActive(false);
	}

	void Update()
	{
		// Rainbow's colours come from AutoRainbow until the next effect.
		if (!m_sprite.gameObject.activeSelf || m_effect == eEffect.Rainbow)
		{
			return;
		}

		m_timer += Time.deltaTime;
		float normTime = Mathf.Clamp01(m_timer / m_time);
		float alpha = 0.0f;
		switch (m_effect)
		{
		case eEffect.FadeIn:
			alpha = m_color.a * normTime;
			break;
		case eEffect.FadeOut:
			alpha = m_color.a * (1.0f - normTime);
			break;
		case eEffect.FadeStobeInFadeOut:
			// Flashes on and off in the first half, fades out in the second.
			if (normTime < 0.5f)
			{
				alpha = (int)(normTime * 2.0f * c_nbStrobes) % 2 == 0 ? m_color.a : 0.0f;
			}
			else
			{
				alpha = m_color.a * (2.0f - normTime * 2.0f);
			}
			break;
		case eEffect.None:
			alpha = m_startAlpha * (1.0f - normTime);
			break;
		}
		m_sprite.material.color = new Color(m_color.r, m_color.g, m_color.b, alpha);

		// Only FadeIn stays shown at its end.
		if (normTime == 1.0f && m_effect != eEffect.FadeIn)
		{
			m_sprite.gameObject.SetActive(false);
		}
	}

	public void SetEffect(eEffect effect, float time, Color color, eSortingLayer sortingLayer, int order, eLayer layer)
	{
		m_startAlpha = m_sprite.gameObject.activeSelf ? m_sprite.material.color.a : 0.0f;
		m_effect = effect;
		m_time = time;
		m_timer = 0.0f;
		m_color = color;
		m_sprite.sortingLayerID = (int)sortingLayer;
		m_sprite.sortingOrder = order;
		m_sprite.gameObject.layer = (int)layer;
		m_sprite.gameObject.SetActive(true);
		m_rainbow.SetActive(effect == eEffect.Rainbow, 1.0f, color.a);
	}
}
