/*
 * Fades a cloud sprite's alpha toward fully opaque while the game is playing and toward half
 * transparent otherwise, keeping its red, green and blue channels.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Cloud : MonoBehaviour
{
    const float c_fadeTime = 4.0f;
    const float c_transparentAlpha = 0.5f;
    const float c_opaqueAlpha = 1.0f;

    SpriteRenderer m_spriteRenderer;

    private void Awake()
    {
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (Game.INSTANCE.IsPlaying
        && m_spriteRenderer.color.a != c_opaqueAlpha)
        {
            // The rate is (1/0.5)/4 = 0.5 alpha per second, so going from 0.5 to 1.0 takes one
            // second. Min lands exactly on 1.0, so the inequality test above stops further
            // updates.
            float newAlpha = Mathf.Min(m_spriteRenderer.color.a + Time.deltaTime * (c_opaqueAlpha/c_transparentAlpha) / c_fadeTime, c_opaqueAlpha);
            m_spriteRenderer.color = new Color(m_spriteRenderer.color.r, m_spriteRenderer.color.g, m_spriteRenderer.color.b, newAlpha);
        }
        else if (!Game.INSTANCE.IsPlaying
        && m_spriteRenderer.color.a != c_transparentAlpha)
        {
            float newAlpha = Mathf.Max(m_spriteRenderer.color.a - Time.deltaTime * (c_opaqueAlpha/c_transparentAlpha) / c_fadeTime, c_transparentAlpha);
            m_spriteRenderer.color = new Color(m_spriteRenderer.color.r, m_spriteRenderer.color.g, m_spriteRenderer.color.b, newAlpha);
        }
    }
}
