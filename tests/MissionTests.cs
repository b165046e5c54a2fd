/*
 * Plays and inspects missions: a full run of the first mission to its results, the critique bands
 * with the saving of the best percent, the camera effects of missions 5 and 6, and the throw state
 * of a teasing monkey. Full runs use SurvivalTests.Play or the shared LoseToTheMissionMenu helper.
 * The critique test calls the private InitCritique by reflection after filling the player's eaten
 * and missed lists by hand.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MissionTests : PhoneTest
{
	[Fact]
	public void FruityFunPlayedToItsResultsSavesItsPercentAndOpensTheNext()
	{
		Phone phone = MissionMenuTests.OpenMissionMenu(new Phone());
		phone.Tap("MissionGUI/Pivot/0/Icon");
		phone.Wait(2.5f);
		phone.Tap("TutorialGUI/Button");
		phone.Wait(2f);
		Assert.Contains("text GameGUI/Wave \"Fruity fun\"", phone.Show());

		// Play keeps the touch held until the game reaches End; releasing it afterwards lets the
		// end sequence move on to Results.
		SurvivalTests.Play(phone, () => Game.INSTANCE.GameState == Game.eState.End);
		phone.Release();
		phone.Wait(3.5f);
		Assert.Equal(Game.eState.Results, Game.INSTANCE.GameState);
		Assert.Equal(63, Game.INSTANCE.Player.ProjectilesEaten.Count);
		Assert.Equal(1.5f, Game.INSTANCE.EnemyManager.ThrowForce);

		// The results screen needs these seconds before the critique and the 25 icons under
		// EatenPivot are in place.
		phone.Wait(8f);
		string shown = phone.Show();
		Assert.Contains("text ResultsGUI/Results/Critique \"PERFECT\"", shown);
		Assert.Contains("text ResultsGUI/Results/Eaten \"EATEN\"", shown);
		Assert.Equal(25, GameObject.Find("ResultsGUI/Results/EatenPivot").transform.childCount);
		Assert.Equal(100, Game.INSTANCE.GameData.GetMissionPercent(0));
		Assert.True(AdService.IsBannerShown);

		phone.Tap("ResultsGUI/Results/back");
		phone.Wait(3f);
		shown = phone.Show();
		Assert.Contains("text MissionGUI/Pivot/0/Percent \"100%\"", shown);
		Assert.Contains("text MissionGUI/Pivot/1/PlayNow \"PLAY NOW\"", shown);
		Assert.Contains("button MissionGUI/Pivot/1/Icon", shown);
		// Back from the results returns to the mission menu, with mission 1 now open and the game
		// state reset to None.
		Assert.Equal(Game.eState.None, Game.INSTANCE.GameState);
	}

	[Fact]
	public void CritiqueBandsKeepTheBestPercentAndOnlyAFlawlessRunScores100()
	{
		GameData data = new GameData();
		// Missions 1 onward are set to 100, so mission 0 is the only one not perfect and the
		// perfect achievement waits on it.
		for (int i = 1; i < Constants.NB_MISSIONS; i++) data.SetMissionPercent(i, 100);
		data.SawTutorial.Value = true;
		Phone phone = new Phone();
		phone.Wait(0.1f);
		// Starts mission 0 directly without the menu, so that the results manager exists for the
		// reflection call.
		Game.INSTANCE.OnGameStart(Game.eMode.mission, 0);
		phone.Wait(0.1f);
		MethodInfo critique = typeof(ResultsGUIManager).GetMethod("InitCritique", BindingFlags.NonPublic | BindingFlags.Instance);
		TextMesh text = ResultsGUIManager.INSTANCE.transform.FindChild("Results").FindChild("Critique").GetComponent<TextMesh>();

		// Each tuple is eaten, missed, expected critique and expected stored best. The expected
		// values fit eaten over eaten plus missed with the fraction dropped: 17 of 20 gives 85,
		// and 199 of 200 gives 99, not 100. The best only rises, so (3, 2) shows GREAT but the
		// stored best stays 99.
		var bands = new[] { (0, 3, "OOPS", 0), (5, 5, "GOOD", 50), (6, 4, "GREAT", 60), (17, 3, "EXCELLENT", 85), (199, 1, "EXCELLENT", 99), (3, 2, "GREAT", 99), (0, 0, "PERFECT", 100) };
		foreach ((int eaten, int missed, string expected, int best) in bands)
		{
			// Checked in every round, so none of the imperfect bands reports the perfect
			// achievement.
			Assert.DoesNotContain("achievement_perfect", Printed);
			Game.INSTANCE.Player.ProjectilesEaten.Clear();
			Game.INSTANCE.Player.ProjectilesEaten.AddRange(Enumerable.Repeat(Projectile.eFruitType.kiwi01, eaten));
			Game.INSTANCE.Player.ProjectilesMissed.Clear();
			Game.INSTANCE.Player.ProjectilesMissed.AddRange(Enumerable.Repeat(Projectile.eFruitType.melon01, missed));
			critique.Invoke(ResultsGUIManager.INSTANCE, null);
			Assert.Equal(expected, text.text);
			Assert.Equal(best, Game.INSTANCE.GameData.GetMissionPercent(0));
			// The complete achievement is reported as soon as a band gives a best above 0, and not
			// for the opening band at 0.
			Assert.Equal(best > 0, Printed.Contains("achievement_complete"));
		}
		Assert.Contains("[google play] report achievement achievement_perfect", Printed);
	}

	[Fact]
	public void MyopiaZoomsOnTheSharkAndMushroomsSpinsUntilTheLostGameEnds()
	{
		GameData data = new GameData();
		data.SawTutorial.Value = true;
		// Missions 0 to 5 at 1 percent unlock every mission up to 6.
		for (int i = 0; i < 6; i++) data.SetMissionPercent(i, 1);
		Phone phone = MissionMenuTests.OpenMissionMenu(new Phone());
		OTGameCamera camera = OTCameras.INSTANCE.GameCamera;
		float full = camera.FullScreen;

		phone.Tap("MissionGUI/Pivot/5/Icon");
		phone.Wait(6f);
		// Myopia shrinks the orthographic size to 50/128 of full screen and keeps the camera at
		// the shark's height.
		Assert.Equal(full * 50f / 128f, camera.camera.orthographicSize, 2);
		Assert.Equal(Game.INSTANCE.Player.transform.position.y, camera.transform.position.y, 1);
		LoseToTheMissionMenu(phone);
		// After the lost game the camera is back at full size and centred.
		Assert.Equal(full, camera.camera.orthographicSize, 2);
		Assert.Equal(0f, camera.transform.position.y, 1);

		phone.Tap("MissionGUI/Pivot/6/Icon");
		phone.Wait(5f);
		float roll = camera.transform.eulerAngles.z;
		phone.Wait(2f);
		// Two seconds of the mushroom spin turn the camera by -10 degrees; Turn takes the wrapped
		// difference.
		Assert.Equal(-10f, Turn(roll, camera.transform.eulerAngles.z), 0);
		Assert.True(GameObject.Find("OTOverlay/Overlay").GetComponent<AutoRainbow>().m_isActive);
		LoseToTheMissionMenu(phone);
		// The roll is back to level once the game has ended.
		Assert.Equal(0f, Turn(0f, camera.transform.eulerAngles.z), 0);
		Assert.Null(GameObject.Find("OTOverlay/Overlay"));
	}

	[Fact]
	public void ATeasingMonkeyHiddenBeforeItsLateThrowComesBackReadyToThrow()
	{
		Phone phone = SurvivalTests.StartSurvival(new Phone());
		Enemy monkey = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/MonkeyGinger"))).GetComponent<Enemy>();
		// A teasing monkey that has thrown cannot throw again until its late throw.
		monkey.IsTease = true;
		monkey.Throw(1f, Projectile.eType.fruit);
		Assert.False(monkey.CanThrow());

		// The monkey is disabled for the five seconds of its pending throw and must still be able
		// to throw once it is enabled again.
		monkey.gameObject.SetActive(false);
		phone.Wait(5f);
		monkey.gameObject.SetActive(true);

		Assert.True(monkey.CanThrow());
	}

	private static float Turn(float from, float to)
	{
		// Signed difference in degrees, brought into -180 to 180: from 350 to 20 gives (20 - 350 +
		// 540) % 360 - 180 = 30. Adding 540 keeps the left side of % non-negative for angles in 0
		// to 360.
		return (to - from + 540f) % 360f - 180f;
	}

	/// <summary>
	/// With the mouth kept shut the shark starves, and the game goes back to the mission menu.
	/// </summary>
	private static void LoseToTheMissionMenu(Phone phone)
	{
		// Waits up to 30 seconds, in half-second steps, for Finished; the 6 seconds after it cover
		// the return to the mission menu.
		for (int i = 0; i < 60 && Game.INSTANCE.GameState != Game.eState.Finished; i++) phone.Wait(0.5f);
		phone.Wait(6f);
		Assert.Equal(Game.eState.None, Game.INSTANCE.GameState);
		Assert.Contains("button MissionGUI/Pivot/BackButton", phone.Show());
	}
}
