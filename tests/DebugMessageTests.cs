/*
 * Checks that OTDebugMessage stays up through a ten-second wait and a tap on the crab, and goes
 * away when it is tapped itself; a one-second message is still shown at 0.9 seconds and gone at
 * 1.1.
 */
using UnityEngine;
using Xunit;

public class DebugMessageTests : PhoneTest
{
	[Fact]
	public void TheMessageShowsUntilTappedOrItsTimeRunsOut()
	{
		Phone phone = new Phone();
		phone.Wait(3f);
		OTDebugMessage.ShowMessage("hello");
		phone.Wait(10f);
		phone.Tap("Crab"); // a tap elsewhere leaves it
		Assert.Contains("text OTDebugMessage \"hello\"", phone.Show());

		phone.Tap("OTDebugMessage");
		Assert.DoesNotContain("OTDebugMessage", phone.Show());

		OTDebugMessage.ShowMessage("bye", 1f);
		phone.Wait(0.9f);
		Assert.Contains("text OTDebugMessage \"bye\"", phone.Show());
		phone.Wait(0.2f);
		Assert.DoesNotContain("OTDebugMessage", phone.Show());
	}
}
