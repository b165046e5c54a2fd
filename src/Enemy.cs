///////////////////////////////////////////////////////////////////////////////////////////
//
// Enemy.cs
//
///////////////////////////////////////////////////////////////////////////////////////////
using UnityEngine;

public class Enemy : MonoBehaviour
{
	/// <summary>
	/// Static, so shared by every Enemy: tease throws across all enemies are released at least 0.5
	/// s apart, measured in Time.fixedTime.
	/// </summary>
	static float m_lastTeaseThrow = 0;
	const float c_lateThrowSpeed = 5f;
	const float c_lateThrowMinTime = 0.5f;
	const float c_minLateThrowTime = 2f;
	const float c_maxLateThrowTime = 4f;

	int m_pathID;

	ProjectileManager m_projectileManager;
	Animator m_animator;
	Transform m_throwPivots;
	GameObject m_heldProjectile;

	bool m_isTease;

	// Attack properties
	public ProjectileManager ProjectileManager { set { m_projectileManager = value; } }
	public int PathID { set { m_pathID = value; } }
	public bool IsTease { set { m_isTease = value; } }

	void Awake()
	{
		m_animator = GetComponent<Animator>();
		m_projectileManager = (ProjectileManager)FindObjectOfType(typeof(ProjectileManager));
		m_throwPivots = transform.FindChild("throwpivots");
	}

	void OnDestroy()
	{
		if (m_heldProjectile != null)
			Destroy(m_heldProjectile);
		m_heldProjectile = null;
	}

	void OnDisable()
	{
		// Cancels a pending tease release, restores normal speed and discards any held projectile,
		// so CanThrow can pass again if the enemy is re-enabled.
		CancelInvoke("LateThrow");
		if (m_animator != null)
		{
			m_animator.speed = 1f;
		}

		if (m_heldProjectile != null)
		{
			Destroy(m_heldProjectile);
		}
		m_heldProjectile = null;
	}

	public void Throw(float animatorSpeed, Projectile.eType type, Projectile.eFruitType fruitType = Projectile.eFruitType.none)
	{
		// Releases any projectile still held from a previous throw before creating the new one.
		OnThrow();

		if (type == Projectile.eType.fruit || type == Projectile.eType.wind)
		{
			if (fruitType == Projectile.eFruitType.none)
				m_heldProjectile = m_projectileManager.InstantiateRandomProjectile();
			else
				m_heldProjectile = m_projectileManager.InstantiateSpecificProjectile(fruitType);
			m_heldProjectile.GetComponent<Projectile>().Type = type;
		}
		else
		{
			m_heldProjectile = m_projectileManager.InstantiateBomb();
		}

		m_heldProjectile.GetComponent<Projectile>().PathID = m_pathID;

		m_animator.speed = animatorSpeed;
		m_animator.SetTrigger("ThrowTrigger");

		// A tease throw freezes the animation right after triggering the throw, and LateThrow
		// resumes it 2 to 4 seconds later.
		if (m_isTease)
		{
			m_animator.speed = 0f;
			Invoke("LateThrow", Random.Range(c_minLateThrowTime, c_maxLateThrowTime));
		}

		// Places the new projectile at the first throw pivot immediately, before any animation
		// event moves it.
		ThrowPivot001();
	}

	void LateThrow()
	{
		// If another tease was released less than 0.5 s ago, this release is retried 2 to 4
		// seconds later instead.
		if (Time.fixedTime - m_lastTeaseThrow > c_lateThrowMinTime)
		{
			m_lastTeaseThrow = Time.fixedTime;
			// Plays the rest of the throw at five times normal speed; OnThrowEnd sets the speed
			// back to 1.
			m_animator.speed = c_lateThrowSpeed;
		}
		else
		{
			Invoke("LateThrow", Random.Range(c_minLateThrowTime, c_maxLateThrowTime));
		}
	}

	public void OnGameFinished()
	{
		CancelInvoke("LateThrow");
		m_animator.speed = 1f;
	}

	public bool CanThrow()
	{
		// An enemy still holding a projectile, or frozen or sped up by a tease, can't be given a
		// new throw.
		return m_heldProjectile == null && m_animator.speed == 1f;
	}

	// called by event
	void OnThrow()
	{
		if (m_heldProjectile != null)
		{
			m_heldProjectile.GetComponent<Projectile>().Activate(Game.INSTANCE.Player.OnProjectileHit);
			m_heldProjectile = null;
		}
	}

	void OnThrowEnd()
	{
		m_animator.SetTrigger("IdleTrigger");
		m_animator.speed = 1f;
	}

	// called by event
	void ThrowPivot001()
	{
		if (m_heldProjectile != null)
		{
			// The pivots are the children of the throwpivots transform, in order: 001 uses child
			// 0, 002 uses child 1 and 003 uses child 2.
			m_heldProjectile.transform.position = m_throwPivots.GetChild(0).position;
		}
	}

	void ThrowPivot002()
	{
		if (m_heldProjectile != null)
		{
			m_heldProjectile.transform.position = m_throwPivots.GetChild(1).position;
		}
	}

	void ThrowPivot003()
	{
		if (m_heldProjectile != null)
		{
			m_heldProjectile.transform.position = m_throwPivots.GetChild(2).position;
		}
	}
}
