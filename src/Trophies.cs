/*
 * Drives a trophy display. It has a nine-sprite grid of three types by three shapes, plus a
 * separate shark sprite. It also keeps one particle system per fruit type and a bump count that
 * upgrades the shown trophy as the count passes point thresholds. Init resets the counts. Each
 * ShowProjectile call bursts the particles of the next eaten projectile and bumps the trophy,
 * which may advance it. IsDone turns true once the bump count reaches the number of eaten
 * projectiles, and End can then lift a gold trophy to the shark one.
 */
using UnityEngine;

public class Trophies : MonoBehaviour
{
	public const int c_nbTrophyShapes = 3;
	const int c_nbTrophyTypes = 3;
	const int c_nbParticles = 18;
	public const int c_sharkTrophyID = 9;


	int m_currentTrophy;
	int m_shownCount;
	int m_bumpCount;
	Transform m_sharkTrophy;
	Transform[] m_trophyPivots = new Transform[c_nbTrophyTypes];
	Transform[] m_trophies = new Transform[c_nbTrophyTypes * c_nbTrophyShapes];
	OTTransformBump[] m_bumps = new OTTransformBump[c_nbTrophyTypes * c_nbTrophyShapes];
	ParticleSystem[] m_particles = new ParticleSystem[c_nbParticles];

	public int BumpCount { get { return m_bumpCount; } set { m_bumpCount = value; } }
	public int CurrentTrophy { get { return m_currentTrophy; } }

	void Start()
	{
		Transform pivots = transform.FindChild("Pivots");
		Transform sprites = transform.FindChild("Sprites");
		for (int type = 0; type < c_nbTrophyTypes; ++type)
		{
			m_trophyPivots[type] = pivots.FindChild(type.ToString());

			for (int shape = 0; shape < c_nbTrophyShapes; ++shape)
			{
				// Because types and shapes are both 3, this equals type * shapes + shape: type 2,
				// shape 1 gives index 7 and sprite name "21".
				int idx = type * c_nbTrophyTypes + shape;
				m_trophies[idx] = sprites.FindChild(type.ToString() + shape.ToString());
				m_bumps[idx] = m_trophies[idx].gameObject.AddComponent<OTTransformBump>();
				m_bumps[idx].BumpDelta = new Vector3(.1f, .1f, 0f);
				m_bumps[idx].TotalBumpTime = .1f;
			}
		}
		
		// The shark trophy lies outside the nine-sprite grid, so SetTrophy toggles it separately.
		m_sharkTrophy = sprites.FindChild("30");

		// Particles
		ProjectileManager manager = (ProjectileManager)FindObjectOfType(typeof(ProjectileManager));
		Transform particles = transform.FindChild("Particles");
		for (int fruit = 0; fruit < c_nbParticles; ++fruit)
		{
			// Pairs each fruit type with the particle child named like that fruit's original
			// projectile; a fruit with no matching child leaves its slot null.
			Projectile projectile = manager.GetOriginalProjectile((Projectile.eFruitType)fruit);

			for (int particle = 0; particle < particles.childCount; ++particle)
			{
				if (projectile.gameObject.name.Equals(particles.GetChild(particle).name))
				{
					m_particles[fruit] = particles.GetChild(particle).GetComponent<ParticleSystem>();
				}
			}
		}

	}

	/////////////////////////////////////////////////////////////////
	// Public methods
	/////////////////////////////////////////////////////////////////
	public void Init()
	{
		m_shownCount = 0;
		m_bumpCount = 0;
		SetTrophy(0);
	}

	public void End()
	{
		// Only a gold trophy can become the shark trophy, and only here, never during Bump.
		if (m_currentTrophy == (int)TrophyType.GoldTrophy && m_bumpCount >= Constants.SharkTrophyPts)
			SetTrophy(m_currentTrophy + 1);
	}

	public void DoBurst(Projectile.eFruitType idx)
	{
		m_particles[(int)idx].transform.position = GetTrophyPivot(m_currentTrophy) + Vector3.up * 0.1f;
		m_particles[(int)idx].maxParticles = 1000;
		m_particles[(int)idx].Play();
	}

	public bool Bump(Projectile proj)
	{
		++m_bumpCount;
		// The sprite is bumped before the threshold checks, so the bump plays on the trophy shown
		// before any upgrade.
		m_bumps[m_currentTrophy].Bump();

		// Each check reads m_currentTrophy afresh, so one bump can climb several tiers in a row
		// when the count already meets the next thresholds.
		if (m_currentTrophy == (int)TrophyType.BronzeBowl && m_bumpCount >= Constants.SilverBowlPts)
			SetTrophy(m_currentTrophy + 1);
		if (m_currentTrophy == (int)TrophyType.SilverBowl && m_bumpCount >= Constants.GoldBowlPts)
			SetTrophy(m_currentTrophy + 1);
		if (m_currentTrophy == (int)TrophyType.GoldBowl && m_bumpCount >= Constants.BronzeCupPts)
			SetTrophy(m_currentTrophy + 1);

		if (m_currentTrophy == (int)TrophyType.BronzeCup && m_bumpCount >= Constants.SilverCupPts)
			SetTrophy(m_currentTrophy + 1);
		if (m_currentTrophy == (int)TrophyType.SilverCup && m_bumpCount >= Constants.GoldCupPts)
			SetTrophy(m_currentTrophy + 1);
		if (m_currentTrophy == (int)TrophyType.GoldCup && m_bumpCount >= Constants.BronzeTrophyPts)
			SetTrophy(m_currentTrophy + 1);

		if (m_currentTrophy == (int)TrophyType.BronzeTrophy && m_bumpCount >= Constants.SilverTrophyPts)
			SetTrophy(m_currentTrophy + 1);
		if (m_currentTrophy == (int)TrophyType.SilverTrophy && m_bumpCount >= Constants.GoldTrophyPts)
			SetTrophy(m_currentTrophy + 1);

		return true;
	}

	/// <summary>
	/// Turns true once the bump count reaches the eaten total, whether the count came from
	/// ShowProjectile or from the BumpCount setter.
	/// </summary>
	public bool IsDone() { return m_bumpCount >= Game.INSTANCE.Player.TotalProjectilesEaten.Count; }
	/// <summary>
	/// Integer division maps a trophy id to its type row: ids 0 to 2 use pivot 0, ids 3 to 5 pivot
	/// 1, and ids 6 to 8 pivot 2.
	/// </summary>
	public Vector3 GetTrophyPivot(int trophy) { return m_trophyPivots[trophy / c_nbTrophyTypes].position; }

	public Vector3 GetCurrentTrophyPosition()
	{
		// The shark id is tested first so it takes precedence over the range tests below.
		if (m_currentTrophy == c_sharkTrophyID) return new Vector3(0f, 0.74f, 0f);
		if (m_currentTrophy >= (int)TrophyType.BronzeTrophy) return new Vector3(0f, 0.68f, 0f);
		if (m_currentTrophy >= (int)TrophyType.BronzeCup) return new Vector3(0f, 0.74f, 0f);

		return new Vector3(0f, 0.38f, 0f); // Bronze bowl by default
	}

	public void SetTrophy(int trophy)
	{
		m_currentTrophy = trophy;

		for (int idx = 0; idx < c_nbTrophyTypes * c_nbTrophyShapes; ++idx)
			m_trophies[idx].gameObject.SetActive(idx == trophy);

		// Bronze?
		if (trophy == (int)TrophyType.BronzeCup || trophy == (int)TrophyType.BronzeTrophy)
		{
			// Bronze cup and bronze trophy get a longer white flash, silver and gold get a short
			// tinted one, and any other grid id gets no sound or flash.
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.treasuretransformswoosh);

			OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeOut, 0.75f, Color.white, eSortingLayer.Foreground, 50, eLayer.GUI);
		}
		
		// Silver?
		if (trophy == (int)TrophyType.SilverBowl || trophy == (int)TrophyType.SilverCup || trophy == (int)TrophyType.SilverTrophy)
		{
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.treasureminiflash);

			OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeOut, 0.25f, new Color(0.7490196f, 0.7490196f, 0.7490196f, 0.25f), eSortingLayer.Foreground, 50, eLayer.GUI);
		}
		
		// Gold?
		if (trophy == (int)TrophyType.GoldBowl || trophy == (int)TrophyType.GoldCup || trophy == (int)TrophyType.GoldTrophy)
		{
			Game.INSTANCE.Sounds.PlaySound(GUISounds.eGUISound.treasureminiflash);

			OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeOut, 0.25f, new Color(1f, 0.79607844f, 0f, 0.25f), eSortingLayer.Foreground, 50, eLayer.GUI);
		}

		m_sharkTrophy.gameObject.SetActive(trophy == c_sharkTrophyID);
		if (trophy == c_sharkTrophyID)
		{
			OTCore.INSTANCE.Overlay.SetEffect(OTOverlay.eEffect.FadeOut, 3f, Color.white, eSortingLayer.Foreground, 50, eLayer.GUI);
		}
	}

	public float ShowProjectile()
	{
		// Past the last eaten projectile this does nothing; in every case it returns 0.
		if (m_shownCount >= Game.INSTANCE.Player.TotalProjectilesEaten.Count)
			return 0f;

		DoBurst(Game.INSTANCE.Player.TotalProjectilesEaten[m_shownCount]);

		// Passes null because Bump never reads its argument.
		Bump(null);

		++m_shownCount;

		return 0f;
	}
}
