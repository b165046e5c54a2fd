/*
 * Drives the phone through the mission menu, a survival game and its finish screen, and checks
 * when AdService reports the banner as shown and whether the banner line is printed; the second
 * case buys no-ads in the shop and expects no banner, both then and after a restart.
 */
using UnityEngine;
using Xunit;

public class AdsTests : PhoneTest
{
	private const string c_show = "[ads] show banner";

	private static void PlaySurvivalToTheFinish(Phone phone)
	{
		phone.Tap("MenuGUI/Buttons/survival");
		phone.Wait(4f);
		phone.Tap("TutorialGUI/Button");
		phone.Wait(22f);
	}

	[Fact]
	public void TheBannerShowsOnTheMissionMenuAndFinishScreenAndHidesAfter()
	{
		Phone phone = new Phone();
		phone.Wait(3f);
		Assert.DoesNotContain(c_show, Printed);

		phone.Tap("MenuGUI/Buttons/mission");
		Assert.True(AdService.IsBannerShown);
		phone.Wait(2f);
		phone.Key("Escape");
		phone.Wait(2f);
		Assert.False(AdService.IsBannerShown);

		PlaySurvivalToTheFinish(phone);
		Assert.Contains("button FinishGUI/Results/home", phone.Show());
		Assert.True(AdService.IsBannerShown);
		phone.Tap("FinishGUI/Results/home");
		phone.Wait(3f);
		Assert.False(AdService.IsBannerShown);
	}

	[Fact]
	public void NoBannerShowsAfterNoAdsNorOnTheNextStart()
	{
		Phone phone = new Phone();
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/shop");
		phone.Wait(2f);
		// With billing set to answer paid, the no-ads tap goes through, and its effect must
		// outlive the Restart below.
		BillingService.AnswersPaid = true;
		phone.Tap("ShopGUI/Pivot/NoAdsButton");
		phone.Wait(1.1f);
		phone.Key("Escape");
		phone.Wait(2f);
		phone.Tap("MenuGUI/Buttons/mission");
		phone.Wait(2f);
		Assert.DoesNotContain(c_show, Printed);

		Restart();
		phone = new Phone();
		phone.Wait(3f);
		Assert.False(OTCore.INSTANCE.Ads.IsActive);
		phone.Tap("MenuGUI/Buttons/mission");
		phone.Wait(2f);
		phone.Key("Escape");
		phone.Wait(2f);
		PlaySurvivalToTheFinish(phone);
		Assert.Contains("button FinishGUI/Results/home", phone.Show());
		Assert.DoesNotContain(c_show, Printed);
	}
}
