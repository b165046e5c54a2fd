/*
 * Walks a crab left and right within a fixed range around its start position. It alternates idle
 * and walking phases, and rerolls each phase's length and speed every time. During play it also
 * counts taps on the crab layer to trigger a hidden reward. State changes made by the methods go
 * through the State setter, so each switch also resets the phase timer and the walking animation
 * flag.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Crab : MonoBehaviour
{
	enum eState
	{
		move,
		idle,

		qty,
	}
	eState m_state = eState.idle;

	float m_stateTimer = 0;
	float m_moveTime = 2;
	float m_idleTime = 1;
	float m_speed = 0.1f;

	const float c_maxOffset = 1f;
	int m_nbClickCount = 0;
	const int c_eggClickCount = 10;
	const int c_crabLayer = 10;

	float m_offset = 0;
	Vector3 m_initPosition = Vector3.zero;

	Animator m_animator;

	eState State
	{
		set
		{
			m_state = value;
			m_stateTimer = 0;

			m_animator.SetBool("IsWalking", m_state != eState.idle);
		}
	}

	void Start()
	{
		m_animator = GetComponent<Animator>();
		m_initPosition = transform.position;

		// m_animator must be fetched before this line, since the State setter writes to it.
		State = eState.idle;
	}

	void Update()
	{
		m_stateTimer += Time.deltaTime;

		switch (m_state)
		{
			case eState.idle: UpdateIdle(); break;
			default: UpdateWalking(); break;
		}

		// Check for egg click
		if (Game.INSTANCE != null && Game.INSTANCE.IsPlaying && m_nbClickCount < c_eggClickCount
			&& OTPhysicsHelper.HasLayerTapped(OTCameras.INSTANCE.GUICamera.camera, c_crabLayer))
		{
			// The tap check requires the count to be below 10, so the reward fires once, on the
			// tenth tap, and later taps are ignored.
			if (++m_nbClickCount == c_eggClickCount) // Secret!
			{
				OTCore.INSTANCE.Achievement.ReportAchievement(Constants.AchievementRainbowCrab);

				GetComponent<Renderer>().material.shader = Shader.Find("Ixvira/SpritesGrayscale");

				gameObject.GetComponent<AutoRainbow>().SetActive(true, 3f, 1f);

				iTween.ScaleTo(gameObject, iTween.Hash("x", 3f, "y", 3f, "time", 2f, "easetype", iTween.EaseType.spring));
				iTween.MoveBy(gameObject, iTween.Hash("y", .1f, "time", 2f, "easetype", iTween.EaseType.spring));
			}
		}
	}

	void OnDrawGizmos()
	{
		// m_initPosition stays zero until Start runs, for example in the editor, so the range is
		// then drawn around the current position instead.
		if (m_initPosition == Vector3.zero)
			Gizmos.DrawLine(transform.position + Vector3.left * c_maxOffset, transform.position + Vector3.right * c_maxOffset);
		else
			Gizmos.DrawLine(m_initPosition + Vector3.left * c_maxOffset, m_initPosition + Vector3.right * c_maxOffset);
	}

	void UpdateWalking()
	{
		m_offset += m_speed * Time.deltaTime;

		// The offset may overshoot a bound by one step; the walk then stops before the position
		// moves past it.
		if (m_stateTimer > m_moveTime || m_offset >= c_maxOffset || m_offset <= -c_maxOffset)
		{
			// After a walk, idle lasts 3 to 10 seconds; the first idle uses the field's initial
			// value of 1 second.
			m_idleTime = Random.Range(3f, 10f);
			State = eState.idle;
		}
		else
		{
			m_offset = Mathf.Clamp(m_offset, -c_maxOffset, c_maxOffset);
			transform.position = new Vector3(m_initPosition.x + m_offset, transform.position.y, transform.position.z);
		}
	}

	void UpdateIdle()
	{
		if (m_stateTimer > m_idleTime)
		{
			m_moveTime = Random.Range(.5f, 5f);
			// Speed magnitude is 0.01 to 0.1 units per second, with the sign picked by a coin
			// flip; for example, 0.05 for 2 seconds moves the offset by 0.1.
			m_speed = Random.Range(.01f, .1f) * (Random.Range(0f, 1f) > .5f ? -1f : 1f);
			State = eState.move;
		}
	}
}
