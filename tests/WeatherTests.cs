/*
 * Checks the weather effects: the heavy rain mission with lightning, clouds, birds and the crab;
 * the night mission; and the rain stepping up with each wind gust in survival. Missions are
 * reached through a helper that unlocks one mission by giving the one before it a percent. Active
 * reads an object's own active flag under an active root, since Find does not see inactive
 * objects.
 */
using UnityEngine;
using Xunit;

public class WeatherTests : PhoneTest
{
	/// <summary>
	/// A new start with the tutorial seen and the mission before `mission` played, on the mission menu.
	/// </summary>
	private static Phone MissionMenu(int mission)
	{
		GameData data = new GameData();
		data.SawTutorial.Value = true;
		// A percent on the mission before unlocks the given one, so mission must be at least 1.
		data.SetMissionPercent(mission - 1, 50);
		Phone phone = new Phone();
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/mission");
		phone.Wait(2f);
		return phone;
	}

	/// <summary>
	/// Whether the object at the path is active (Find sees only active objects: the path's root must be).
	/// </summary>
	private static bool Active(string path)
	{
		int slash = path.IndexOf('/');
		// With a slash, the root is found and the rest looked up under it, so an inactive child
		// gives false instead of a failed Find; a missing root or child ends in a null reference.
		return slash < 0 ? GameObject.Find(path) != null : GameObject.Find(path.Substring(0, slash)).transform.FindChild(path.Substring(slash + 1)).gameObject.activeSelf;
	}

	[Fact]
	public void ExtremeRainWithLightningWhileBirdsCloudsAndTheCrabMove()
	{
		Phone phone = MissionMenu(8); // "Rain drain"
		AudioSource rain = GameObject.Find("Rain").GetComponent<AudioSource>();
		Transform bird = GameObject.Find("Bird").transform, crab = GameObject.Find("Crab").transform;
		SpriteRenderer cloud = GameObject.Find("Cloud").GetComponent<SpriteRenderer>(), lightning = GameObject.Find("Rain").transform.FindChild("Lightning").GetComponent<SpriteRenderer>();
		float crabX = crab.position.x;
		bool wrapped = false, opaque = false, extreme = false;
		int flashes = 0;
		phone.Tap("MissionGUI/Pivot/8/Icon");
		// Runs for at least 180 frames, three seconds, then while the game plays, for 30 seconds
		// at most.
		for (int i = 0; i < 60 * 30 && (i < 180 || Game.INSTANCE.IsPlaying); i++)
		{
			float birdX = bird.position.x;
			bool lit = lightning.gameObject.activeSelf;
			phone.Wait(1f / 60f);
			// A jump of more than one unit to the right in a single frame is taken as the bird
			// wrapping around.
			wrapped |= bird.position.x > birdX + 1f;
			opaque |= cloud.color.a == 1f;
			extreme |= rain.isPlaying && Active("Rain/ExtremeRain/0") && GameObject.Find("Rain/Splash").GetComponent<ParticleSystem>().isPlaying;
			// A flash is counted each time the lightning goes from inactive to active.
			if (!lit && lightning.gameObject.activeSelf) flashes++;
		}
		Assert.True(wrapped && opaque && extreme);
		Assert.True(flashes >= 3);
		Assert.NotEqual(crabX, crab.position.x);

		phone.Wait(5f);
		Assert.Equal(0.5f, cloud.color.a);
		// After the mission the cloud is back at half alpha and the rain has stopped.
		Assert.False(rain.isPlaying || Active("Rain/ExtremeRain/0"));
	}

	[Fact]
	public void NightDarkensAndHidesTheCrabUntilTheMissionEnds()
	{
		Phone phone = MissionMenu(9); // "Shark night"
		Material night = GameObject.Find("Night").GetComponent<Night>().m_materialHandle;
		phone.Tap("MissionGUI/Pivot/9/Icon");
		// The night starts with the tap itself: black, with the crab hidden.
		Assert.True(Active("Night/Root"));
		Assert.Equal(Color.black, night.color);
		Assert.False(Active("Crab"));

		// Waits at least 3 seconds, then while the game plays, for 60 seconds at most.
		for (int i = 0; i < 60 && (i < 3 || Game.INSTANCE.IsPlaying); i++) phone.Wait(1f);
		Assert.False(Active("Night/Root"));
		Assert.Equal(Color.white, night.color);
		Assert.True(Active("Crab"));
	}

	[Fact]
	public void EachWindGustRaisesTheRainOneStateUpToExtreme()
	{
		new GameData().SawTutorial.Value = true;
		Phone phone = new Phone();
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/survival");
		// With the tutorial already seen, seven seconds reach play with enemies in the scene.
		phone.Wait(7f);
		Rain rain = Game.INSTANCE.Rain;
		ParticleSystem drops = GameObject.Find("Rain/Rain").GetComponent<ParticleSystem>();
		Assert.False(drops.isPlaying);

		((Enemy)Object.FindObjectOfType(typeof(Enemy))).Throw(1f, Projectile.eType.wind); // a gust thrown into the sea
		phone.Wait(2f);
		// The first gust starts light rain at rate 10, with no sound.
		Assert.True(drops.isPlaying);
		Assert.Equal(10f, drops.emissionRate);
		Assert.False(rain.GetComponent<AudioSource>().isPlaying);

		// Each further gust moves the rain up one state: the next one gives rate 50 with
		// lightning, and two more reach extreme rain, where the drops stop at 0 while the extreme
		// rain and its sound play.
		rain.DoWind();
		Assert.Equal(50f, drops.emissionRate);
		Assert.True(Active("Rain/Lightning"));
		rain.DoWind();
		rain.DoWind();
		Assert.Equal(0f, drops.emissionRate);
		Assert.True(rain.GetComponent<AudioSource>().isPlaying && Active("Rain/ExtremeRain/0"));
	}
}
