/*
 * Pulses the local scale up by m_bumpDelta and back over m_totalBumpTime seconds, starting from
 * the scale captured in Start.
 */
using UnityEngine;

public class OTTransformBump : MonoBehaviour
{
	public bool m_isBumping = false;

	private float m_totalBumpTime = 0.25f;
	private float m_bumpTime = 0.0f;
	private Vector3 m_initScale = Vector3.zero;
	private Vector3 m_bumpDelta = Vector3.one;

	public Vector3 BumpDelta { set{ m_bumpDelta = value; } }
	public float TotalBumpTime { set{ m_totalBumpTime = value; } }

	void Start()
	{
		m_initScale = transform.localScale;
	}

	// Update is called once per frame
	void Update()
	{
		if (m_isBumping) 
		{
			m_bumpTime += Time.deltaTime;
			
			if (m_bumpTime < m_totalBumpTime)
			{
				// Triangle curve: 0 at the start, 1 halfway, 0 at the end. With 0.25 s total,
				// 0.0625 s gives 1 - 0.25 * 2 = 0.5.
				float normScale = m_bumpTime / m_totalBumpTime;
				normScale = 1.0f - Mathf.Abs(normScale - 0.5f) * 2.0f;				

				transform.localScale = m_initScale + m_bumpDelta * normScale;
			}
			else
			{
				m_bumpTime = 0.0f;
				m_isBumping = false;
				// Resets to the scale recorded in Start, replacing any scale set elsewhere since.
				transform.localScale = m_initScale;
			}
			
			
		}
	}

	public void Bump()
	{
		// A bump already running is not restarted.
		if (!m_isBumping)
		{
			m_bumpTime = 0.0f;
			m_isBumping = true;
		}
	}

}
