/*
 * Checks that crab taps count only during a survival game, not on the menu: nine taps report
 * nothing, and two more give exactly one rainbow_crab report and an active AutoRainbow.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class CrabTests : PhoneTest
{
	[Fact]
	public void TenTapsOnTheCrabDuringAGameTurnItRainbow()
	{
		new GameData().SawTutorial.Value = true;
		Phone phone = new Phone();
		phone.Wait(3f);
		for (int i = 0; i < 10; i++) phone.Tap("Crab"); // on the menu: no game, not counted
		phone.Tap("MenuGUI/Buttons/survival");
		phone.Wait(3f);
		for (int i = 0; i < 9; i++) phone.Tap("Crab");
		Assert.DoesNotContain("rainbow_crab", Printed);

		phone.Tap("Crab");
		phone.Tap("Crab");

		Assert.Single(Regex.Matches(Printed, "report achievement rainbow_crab"));
		Assert.True(GameObject.Find("Crab").GetComponent<AutoRainbow>().m_isActive);
	}
}
