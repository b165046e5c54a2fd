/*
 * The tutorial shows on the first survival start, and Escape closes it and goes to Start. After a
 * restart with the same prefs, survival goes straight to Start with no tutorial.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : PhoneTest
{
	[Fact]
	public void TutorialShowsBeforeTheFirstGameOnly()
	{
		Phone phone = new Phone();
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/survival");
		phone.Wait(3f);
		Assert.Contains("button TutorialGUI/Button", phone.Show());
		Assert.Equal(Game.eState.Tutorial, Game.INSTANCE.GameState);

		phone.Key("Escape");
		phone.Wait(1f);
		Assert.DoesNotContain("TutorialGUI", phone.Show());
		Assert.Equal(Game.eState.Start, Game.INSTANCE.GameState);

		// Restart keeps the PlayerPrefs file, so what the first run stored carries over to the new
		// phone.
		Restart();
		phone = new Phone();
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/survival");
		phone.Wait(2.5f);
		Assert.DoesNotContain("TutorialGUI", phone.Show());
		Assert.Equal(Game.eState.Start, Game.INSTANCE.GameState);
	}
}
