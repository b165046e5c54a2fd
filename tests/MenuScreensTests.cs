using UnityEngine;
using Xunit;

public class MenuScreensTests : PhoneTest
{
	/// <summary>
	/// Shown only while the main menu is on screen, so the tests use it to tell that the menu came
	/// back.
	/// </summary>
	private const string c_menuShown = "button MenuGUI/Buttons/credits";

	private static Phone StartOnTheMenu()
	{
		Phone phone = new Phone();
		// The three seconds let the menu buttons slide in; StartTests shows that they are not
		// there yet after one second.
		phone.Wait(3f);
		return phone;
	}

	[Fact]
	public void CreditsLinksOpenTheirPagesAndBackReturns()
	{
		Phone phone = StartOnTheMenu();
		phone.Tap("MenuGUI/Buttons/credits");
		phone.Wait(2f);
		Assert.Contains("text CreditsGUI/Pivot/Version \"v1.2.0\"", phone.Show());
		foreach (string button in new[] { "BtnOT", "BtnSL", "BtnSS", "BtnSSF", "BtnSLC" })
		{
			phone.Tap("CreditsGUI/Pivot/" + button);
		}
		// Each credits button opens one page, in the order tapped. Carriage returns are stripped
		// so that the newline-joined expectation matches whatever line ending the console writes.
		Assert.Contains("[phone] open url http://www.studio.example/\n[phone] open url http://www.studio.example/fw/alexmartin/\n"
			+ "[phone] open url http://www.studio.example/fw/caseymorgan/\n[phone] open url http://www.studio.example/fw/taylorreed/\n"
			+ "[phone] open url http://www.studio.example/fw/jordanblake/\n", Printed.Replace("\r", ""));

		phone.Tap("CreditsGUI/Pivot/BackButton");
		phone.Wait(2f);
		Assert.Contains(c_menuShown, phone.Show());
		// Going back must also remove the credits screen, not just show the menu over it.
		Assert.DoesNotContain("CreditsGUI", phone.Show());
		phone.Tap("MenuGUI/Buttons/credits");
		phone.Wait(2f);
		// Escape on the credits screen is the second way back and must end the same as the back
		// button.
		phone.Key("Escape");
		phone.Wait(2f);
		Assert.Contains(c_menuShown, phone.Show());
		Assert.DoesNotContain("CreditsGUI", phone.Show());
	}

	[Fact]
	public void LeaderboardsAndAchievementsOpenTheGooglePlayScreens()
	{
		Phone phone = StartOnTheMenu();
		Assert.Contains("[google play] connect", Printed);
		phone.Tap("MenuGUI/Buttons/leaderboards");
		Assert.Contains("[google play] show leaderboards", Printed);
		// The screen opening locks the GUI for a second.
		phone.Tap("MenuGUI/Buttons/achievements");
		// A tap made during that lock reports nothing.
		Assert.DoesNotContain("[google play] show achievements", Printed);
		phone.Wait(1f);
		phone.Tap("MenuGUI/Buttons/achievements");
		Assert.Contains("[google play] show achievements", Printed);
	}

	[Fact]
	public void EscapeOnTheMainMenuAsksAndOnlyOkQuits()
	{
		Phone phone = StartOnTheMenu();
		phone.Key("Escape");
		Assert.Contains("[popup] Quit?: Are you sure you want to quit?", Printed);
		// Cancel must leave the app running, with the menu still shown once the popup has closed.
		phone.Answer("CANCEL");
		phone.Wait(1f);
		Assert.False(phone.HasQuit);
		Assert.Contains(c_menuShown, phone.Show());

		phone.Key("Escape");
		phone.Answer("OK");
		Assert.True(phone.HasQuit);
		Assert.Contains("[phone] quit", Printed);
	}

	[Fact]
	public void EscapeAsksToQuitOnlyWhileTheMainMenuIsShownAndUnlocked()
	{
		// The helper's wait is skipped on purpose: at one second the menu is not unlocked yet, so
		// Escape must open no popup.
		Phone phone = new Phone();
		phone.Wait(1f);
		phone.Key("Escape");
		Assert.Null(AndroidPopUp.Current);

		phone.Wait(2f);
		// The leaderboards tap locks the GUI for a second, so an Escape right after it is ignored
		// as well.
		phone.Tap("MenuGUI/Buttons/leaderboards");
		phone.Key("Escape");
		Assert.Null(AndroidPopUp.Current);

		phone.Wait(1f);
		phone.Tap("MenuGUI/Buttons/credits");
		phone.Wait(2f);
		// On the credits screen Escape goes back instead of asking to quit, and no popup is open
		// after the return.
		phone.Key("Escape");
		phone.Wait(2f);
		Assert.Null(AndroidPopUp.Current);
		Assert.Contains(c_menuShown, phone.Show());
	}

	[Fact]
	public void MenuAndFinishScreenEventsReachAnalytics()
	{
		Phone phone = StartOnTheMenu();
		phone.Tap("MenuGUI/Buttons/survival");
		// The visible time is sent in the same tap as the click, and before it.
		Assert.Contains("[analytics] Main Menu / Visible Time / 1\n[analytics] Main Menu / Button Click / Survival\n", Printed.Replace("\r", ""));
		phone.Wait(4f);
		phone.Tap("TutorialGUI/Button");
		// No touch is held, so the mouth never opens, nothing is eaten and the run ends with both
		// finish values at 0.
		phone.Wait(22f);
		Assert.Contains("[analytics] Finish / Mouth Open Percent / 0", Printed);
		Assert.Contains("[analytics] Finish / Survival Score / 0", Printed);

		phone.Tap("FinishGUI/Results/leaderboards");
		phone.Wait(1f);
		// Rate opens a popup; cancelling it keeps the finish screen up so that Home can still be
		// tapped.
		phone.Tap("FinishGUI/Results/rate");
		phone.Answer("CANCEL");
		phone.Wait(2f);
		phone.Tap("FinishGUI/Results/home");
		foreach (string button in new[] { "Leaderboards", "Rate", "Home" })
		{
			Assert.Contains("[analytics] Finish Menu / Button Click / " + button, Printed);
		}
	}

	[Fact]
	public void VisibleTimeCountsFromTheLastShow()
	{
		Phone phone = StartOnTheMenu();
		phone.Tap("MenuGUI/Buttons/credits");
		phone.Wait(2f);
		phone.Key("Escape");
		// The time before the credits screen is not counted: 8.75 seconds after the Escape is
		// reported as 8, with the fraction dropped.
		phone.Wait(8.75f);
		phone.Tap("MenuGUI/Buttons/shop");
		Assert.Contains("[analytics] Main Menu / Visible Time / 8\n", Printed.Replace("\r", ""));
	}
}
