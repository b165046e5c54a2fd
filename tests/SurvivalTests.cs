/*
 * Plays survival through the phone's touch: a shared start helper reaches Gameplay, and a shared
 * Play loop holds the touch and lifts it only for bombs; both are reused by other test classes.
 * The tests check wave progress, rain and music per wave, the hunger drain and refill with its
 * on-screen meter, and how a bomb acts with the mouth shut or open.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SurvivalTests : PhoneTest
{
	/// <summary>
	/// A first start: survival, the tutorial closed with its button, then frames up to the first step of play.
	/// </summary>
	public static Phone StartSurvival(Phone phone)
	{
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/survival");
		phone.Wait(3f);
		phone.Tap("TutorialGUI/Button");
		// Up to 600 frames, ten seconds at 60 per second, for the state to reach Gameplay.
		for (int i = 0; i < 600 && Game.INSTANCE.GameState != Game.eState.Gameplay; i++) phone.Wait(1f / 60f);
		Assert.Equal(Game.eState.Gameplay, Game.INSTANCE.GameState);
		return phone;
	}

	/// <summary>
	/// Plays as a careful user would until done (three minutes at most): the touch held, lifted only
	/// while a bomb is next to reach the mouth.
	/// </summary>
	public static void Play(Phone phone, Func<bool> done)
	{
		// The mouth is taken as the end point of throw path 0.
		Vector3 mouth = ProjectilePathManager.INSTANCE.GetThrowPath(0).GetCatmullNormalizedPosition(1f);
		Transform clones = GameObject.Find("ProjectileManager/Clones").transform;
		bool holding = false;
		// The limit is 60 * 180 frames, three minutes; the loop also stops once the player is no
		// longer playing.
		for (int frame = 0; frame < 60 * 180 && !done() && Game.INSTANCE.Player.IsPlaying; frame++)
		{
			// The live projectile nearest the mouth, or null when there are no clones.
			Projectile next = Enumerable.Range(0, clones.childCount).Select(i => clones.GetChild(i).GetComponent<Projectile>()).OrderBy(p => (p.transform.position - mouth).magnitude).FirstOrDefault();
			bool bomb = next != null && next.Type == Projectile.eType.bomb && (next.transform.position - mouth).magnitude < 0.5f;
			// The touch changes only when it disagrees with the bomb check: it is held while no
			// bomb is near and released while one is.
			if (bomb == holding)
			{
				if (holding) phone.Release(); else phone.Hold();
				holding = !holding;
			}
			phone.Wait(1f / 60f);
		}
		// Fails if the frame limit or the end of the player's run came before done.
		Assert.True(done());
	}

	[Fact]
	public void HeldTouchEatsThroughTheWavesUntilHungerRunsOut()
	{
		Phone phone = StartSurvival(new Phone());
		Player player = Game.INSTANCE.Player;
		ParticleSystem rain = GameObject.Find("Rain/Rain").GetComponent<ParticleSystem>();
		Assert.Equal(0f, rain.emissionRate);

		Play(phone, () => Game.INSTANCE.WaveNumber == 1 && Game.INSTANCE.GameState == Game.eState.Gameplay);
		Assert.Equal(130, Game.INSTANCE.EnemyManager.NbActiveProjectiles - Projectile.NbActive); // wave 0 left none unthrown
		Assert.Equal(10f, rain.emissionRate);
		Play(phone, () => Game.INSTANCE.WaveNumber == 2 && Game.INSTANCE.GameState == Game.eState.Gameplay);
		Assert.Equal(50f, rain.emissionRate);
		// Exactly one music source plays in wave 2, and it is Banarama.
		Assert.True(Game.INSTANCE.GameMusic.GetComponentsInChildren<AudioSource>().Single(a => a.isPlaying).clip.name == "Banarama");
		Assert.True(player.Score.Score > 100);
		Assert.Contains("text GameGUI/Score \"" + player.Score.Score + "\"", phone.Show());

		phone.Release();
		// Six seconds with the mouth shut drain the hunger to 0 and end the run.
		phone.Wait(6f);

		Assert.Equal(0, player.Hunger.Hunger);
		Assert.False(player.IsPlaying);
		Assert.Equal(Game.eState.Finished, Game.INSTANCE.GameState);
	}

	[Fact]
	public void HungerDrainsInPlayAndEatingRefillsItUpToTheTotal()
	{
		Phone phone = StartSurvival(new Phone());
		PlayerHunger hunger = Game.INSTANCE.Player.Hunger;
		Assert.Equal(44, hunger.Hunger);

		phone.Wait(2.5f);
		// Hunger starts at 44, and 2.5 seconds of play drain 9 to 11 of it; the meter shows the
		// same amount.
		Assert.InRange(hunger.Hunger, 44 - 11, 44 - 9);
		Assert.Equal(hunger.Hunger, MeterPills());

		int drained = hunger.Hunger;
		hunger.OnEat();
		// Each eat adds 8, capped at 44: from about 34 the first eat gives 42, and the second
		// stops at 44.
		Assert.Equal(drained + 8, hunger.Hunger);
		hunger.OnEat();
		Assert.Equal(44, hunger.Hunger);
		Assert.Equal(44, MeterPills());
	}

	[Fact]
	public void AClosedMouthLetsABombBounceAndAnEatenOneEndsTheRun()
	{
		Phone phone = StartSurvival(new Phone());
		Player player = Game.INSTANCE.Player;
		ProjectileManager projectiles = (ProjectileManager)UnityEngine.Object.FindObjectOfType(typeof(ProjectileManager));
		Projectile bomb = projectiles.InstantiateBomb().GetComponent<Projectile>();
		Projectile kiwi = projectiles.InstantiateSpecificProjectile(Projectile.eFruitType.kiwi01).GetComponent<Projectile>();

		// With the mouth shut a hit returns false; the bomb does nothing, and the kiwi counts as
		// missed.
		Assert.False(player.OnProjectileHit(bomb));
		Assert.False(player.OnProjectileHit(kiwi));
		Assert.Equal(new[] { Projectile.eFruitType.kiwi01 }, player.ProjectilesMissed);
		Assert.Equal(0, player.Score.Score);
		Assert.True(player.IsPlaying);

		phone.Hold();
		phone.Wait(0.1f);
		// After the hold opens the mouth, the kiwi is eaten for 1 point.
		Assert.True(player.OnProjectileHit(kiwi));
		Assert.Equal(1, player.Score.Score);
		Assert.True(player.IsPlaying);
		// An eaten bomb empties the hunger at once and finishes the game.
		Assert.True(player.OnProjectileHit(bomb));

		Assert.Equal(0, player.Hunger.Hunger);
		Assert.False(player.IsPlaying);
		Assert.Equal(Game.eState.Finished, Game.INSTANCE.GameState);
	}

	private static int MeterPills()
	{
		Transform meter = GameObject.Find("HungerMeter2(Clone)").transform;
		// Counts the active children other than N(Clone), less one, and that is the number
		// compared with hunger.
		return Enumerable.Range(0, meter.childCount).Count(i => meter.GetChild(i).gameObject.activeSelf && meter.GetChild(i).name != "N(Clone)") - 1;
	}
}
