/*
 * Tints the renderer's material while active, either by cycling through m_arColors with linear
 * blends between neighbours or, when that array is null or empty, by stepping the hue of
 * m_curColor. Start records the material's colour so it can be restored and picks a random
 * starting point in the cycle. SetActive switches the effect on or off and sets its speed and
 * alpha.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class AutoRainbow : MonoBehaviour
{
	public float m_speed = 1.0f;
    public Color [] m_arColors;
    public bool m_isActive = false;
    public bool m_overwriteAlpha = false;

    /// <summary>
    /// Colour put back by SetActive(false); it stays white until Start has run.
    /// </summary>
    private Color m_initColor = Color.white;
    private Color m_curColor = Color.red;
    /// <summary>
    /// Alpha forced onto each colour unless m_overwriteAlpha is set; only SetActive changes it.
    /// </summary>
    private float m_alpha = 1.0f;
    /// <summary>
    /// Cycle position in [0, 1]; with m_speed 1 the whole array is passed in one second.
    /// </summary>
    private float m_normTime = 0.0f;

	// Use this for initialization
	void Start ()
	{
        m_initColor = renderer.material.color;
        m_normTime = UnityEngine.Random.Range(0.0f, 1.0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (m_isActive)
        {
            if (m_arColors != null && m_arColors.Length > 0)
            {
                m_normTime += Time.deltaTime * m_speed;
                // Strips whole cycles so a long frame still lands in range; exactly 1.0 is kept
                // and handled by the clamps below.
                while (m_normTime > 1.0f)
                {
                    m_normTime--;
                }

                // With four colours and m_normTime 0.6: 0.6 * 4 = 2.4 gives index 2, next index 3
                // and blend 0.4. At exactly 1.0 the clamp gives index 3 and blend 1, which is
                // colour 0, the start of the cycle.
                int index = Mathf.Clamp(Mathf.FloorToInt(m_normTime * m_arColors.Length), 0, m_arColors.Length - 1);
                int nextIndex = Mathf.Clamp(index + 1 >= m_arColors.Length ? 0 : index + 1, 0, m_arColors.Length - 1);
                float normalized = (m_normTime * m_arColors.Length) - index;
                Color color = Color.Lerp(m_arColors[index], m_arColors[nextIndex], normalized);

                if (!m_overwriteAlpha)
                {
                    color.a = m_alpha;
                }

                renderer.material.color = color;
            }
            else
            {
                HSBColor hsb = HSBColor.FromColor(m_curColor);
                // Hue wraps from 1 back to 0, so the colour loops through the rainbow.
                hsb.h = Mathf.Repeat(hsb.h + (Time.deltaTime * m_speed), 1.0f);
                m_curColor = hsb.ToColor();

                if (!m_overwriteAlpha)
                {
                    m_curColor.a = m_alpha;    
                }

                renderer.material.color = m_curColor;
            }
        }
	}

    /**
     * Sets this rainbow to active and optionally changes speed and alpha
     **/
    public void SetActive(bool isActive, float speed = 1.0f, float alpha = 1.0f)
    {
        m_speed = speed;
        m_alpha = alpha;
        m_isActive = isActive;
        
        if (!m_isActive)
        {
            renderer.material.color = m_initColor;
        }
        else
        {
            // Applies a colour at once instead of waiting for the next frame.
            Update();
        }
    }
}
