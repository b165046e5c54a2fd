/*
 * Eases Time.timeScale toward a target set through Target, with Speed as the SmoothDamp smoothing
 * time.
 */
using UnityEngine;

public class OTTime : MonoBehaviour
{
	private const float c_minTimeDiff = 0.001f;
	private float m_vel = 0.0f;

	private float m_target = 1.0f;
	private float m_speed = 0.01f;

	public float Target { set{ m_target = value; } }
	public float Speed { set{ m_speed = value; } }

	void Update()
	{
		// Eases while more than 0.001 away, then snaps to the exact target.
		if (Mathf.Abs(Time.timeScale - m_target) > c_minTimeDiff)
		{
			// m_vel carries the damping velocity between frames. SmoothDamp uses the scaled frame
			// time, so the easing slows as timeScale nears zero.
			Time.timeScale = Mathf.SmoothDamp(Time.timeScale, m_target, ref m_vel, m_speed);
		}
		else if (Time.timeScale != m_target)
		{
			Time.timeScale = m_target;
		}
	}

}
