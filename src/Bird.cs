/*
 * Moves a scrolling bird sprite up and down between two heights. It alternates a falling state
 * that eases toward a downward speed and a flapping state that eases toward an upward one. Init
 * picks a random velocity, height, horizontal scroll speed and starting state. Awake runs Init
 * once and also registers it as the wrap callback of OTSpriteScrollWrap, so each wrap
 * re-randomizes the bird.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(OTSpriteScrollWrap))]
public class Bird : MonoBehaviour
{
	const float c_minY = 0.4f;
	const float c_maxY = 0.9f;
	const float c_fallSpeed = -0.2f;
	const float c_flySpeed = 0.05f;

	Animator m_animator;
	eState m_state;
	float m_velocity;
	float m_curVel;

	void Awake()
	{
		m_animator = GetComponent<Animator>();
		GetComponent<OTSpriteScrollWrap>().m_onWrap = Init;

		Init();
	}

	void Update()
	{
		switch (m_state)
		{
			case eState.falling: UpdateFalling(); break;
			case eState.flapping: UpdateFlapping(); break;
		}
		m_animator.SetBool("isFlapping", m_state == eState.flapping);
	}

	void Init()
	{
		m_velocity = Random.Range(c_fallSpeed, c_flySpeed);
		transform.position = new Vector3(transform.position.x, Random.Range(c_minY, c_maxY), transform.position.z);
		GetComponent<OTSpriteScrollWrap>().m_scrollSpeed = new Vector3(Random.Range(-0.25f, -0.15f), 0f, 0f);

		// Random.Range(-1, 1) above zero gives 0 (falling), otherwise 1 (flapping), so each state
		// is about equally likely at start.
		m_state = (eState)(Random.Range(-1f, 1f) > 0 ? 0 : 1);
	}

	void UpdateFalling()
	{
		m_velocity = Mathf.SmoothDamp(m_velocity, c_fallSpeed, ref m_curVel, 4f);
		transform.position += Vector3.up * m_velocity * Time.deltaTime;

		// Time to fly?
		if (transform.position.y < c_minY)
		{
			m_state = eState.flapping;
		}
	}

	void UpdateFlapping()
	{
		m_velocity = Mathf.SmoothDamp(m_velocity, c_flySpeed, ref m_curVel, 2f);
		transform.position += Vector3.up * m_velocity * Time.deltaTime;

		// Time to fall?
		if (transform.position.y > c_maxY)
		{
			m_state = eState.falling;
		}

		// Maps the current velocity to flap animation speed: at c_flySpeed 0.05 the animation runs
		// at 0.5, at c_fallSpeed -0.2 at 1.5, and halfway, at -0.075, at 1.0.
		m_animator.speed = Mathf.Lerp(.5f, 1.5f, 1f - ((m_velocity - c_fallSpeed) / (c_flySpeed - c_fallSpeed)));
	}

	enum eState
	{
		falling,
		flapping,
	}

}
