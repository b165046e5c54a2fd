/*
 * Checks the mission menu: each mission unlocks by the stored percent of the mission before it,
 * the banner ad shows only while the menu is open, back and Escape both leave, and the Top Hat
 * reward needs every mission at 100 percent. Progress is written through a new GameData before the
 * Phone is created, so the game reads it when it starts.
 */
using UnityEngine;
using Xunit;

public class MissionMenuTests : PhoneTest
{
	/// <summary>
	/// Public so that other test classes can reuse it; the phone passed in must be new, because the
	/// 3 second wait is what lets the main menu buttons appear.
	/// </summary>
	public static Phone OpenMissionMenu(Phone phone)
	{
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/mission");
		phone.Wait(2f);
		return phone;
	}

	[Fact]
	public void EachMissionWaitsForTheOneBeforeAndBackOrEscapeLeaves()
	{
		// Mission 0 at 42 percent unlocks mission 1, which shows its icon and PLAY NOW, while
		// mission 2 stays locked because mission 1 has no percent.
		new GameData().SetMissionPercent(0, 42);
		Phone phone = OpenMissionMenu(new Phone());

		string shown = phone.Show();
		Assert.Contains("text MissionGUI/Pivot/0/Percent \"42%\"", shown);
		Assert.Contains("button MissionGUI/Pivot/1/Icon", shown);
		Assert.Contains("text MissionGUI/Pivot/1/PlayNow \"PLAY NOW\"", shown);
		Assert.DoesNotContain("button MissionGUI/Pivot/2/Icon", shown);
		Assert.Contains("text MissionGUI/Pivot/2/Percent \"Locked\"", shown);
		Assert.Contains("text MissionGUI/Pivot/9/Name \"Shark night\"", shown);
		Assert.True(AdService.IsBannerShown);

		phone.Tap("MissionGUI/Pivot/BackButton");
		phone.Wait(2f);
		Assert.DoesNotContain("MissionGUI", phone.Show());
		Assert.Contains("button MenuGUI/Buttons/mission", phone.Show());
		Assert.False(AdService.IsBannerShown);

		phone.Tap("MenuGUI/Buttons/mission");
		phone.Wait(2f);
		phone.Key("Escape");
		phone.Wait(2f);
		Assert.DoesNotContain("MissionGUI", phone.Show());
		Assert.Contains("button MenuGUI/Buttons/mission", phone.Show());
		Assert.False(AdService.IsBannerShown);
	}

	[Fact]
	public void TopHatStaysLockedUntilEveryMissionIsPerfectThenDressesTheNextShark()
	{
		GameData data = new GameData();
		data.SawTutorial.Value = true;
		// Mission 9 at 99 keeps the hat locked: one mission short of perfect is enough to hide the
		// check.
		for (int i = 0; i < Constants.NB_MISSIONS; i++) data.SetMissionPercent(i, i == 9 ? 99 : 100);
		string shown = OpenMissionMenu(new Phone()).Show();
		Assert.DoesNotContain("HatCheck", shown);
		Assert.Contains("text MissionGUI/Pivot/TopHatLbl \"100% reward\"", shown);

		// Restart keeps the PlayerPrefs file, so raising only mission 9 to 100 puts every mission
		// at 100.
		Restart();
		new GameData().SetMissionPercent(9, 100);
		Phone phone = OpenMissionMenu(new Phone());
		Assert.Contains("text MissionGUI/Pivot/TopHatLbl \"Top Hat\"", phone.Show());
		phone.Tap("MissionGUI/Pivot/HatCheck");
		Assert.True(Game.INSTANCE.GameData.HasTopHat.Value);

		// The hat shark is told apart from the plain one by a mark on its prefab.
		((GameObject)Resources.Load("Prefabs/PlayerHat")).GetComponent<SpriteRenderer>().sortingOrder = 77;
		phone.Tap("MissionGUI/Pivot/0/Icon");
		phone.Wait(2.5f);
		// The started player carries the marked sorting order, so it was built from the PlayerHat
		// prefab.
		Assert.Equal(77, Game.INSTANCE.Player.GetComponent<SpriteRenderer>().sortingOrder);
	}
}
