using System.Reflection;
using UnityEngine;
using Xunit;

public class ShopTests : PhoneTest
{
	private static Phone OpenShop()
	{
		Phone phone = new Phone();
		phone.Wait(3f);
		phone.Tap("MenuGUI/Buttons/shop");
		phone.Wait(2f);
		return phone;
	}

	[Fact]
	public void NoAdsIsBoughtOnlyWhenPaidAndBackReturnsToTheMenu()
	{
		Phone phone = OpenShop();
		phone.Tap("ShopGUI/Pivot/NoAdsButton");
		// An unpaid purchase leaves the ads active and the flag off.
		Assert.Contains("[billing] purchase " + Constants.IAP_noads + ": unpaid", Printed);
		Assert.True(OTCore.INSTANCE.Ads.IsActive);
		Assert.False(Game.INSTANCE.GameData.HasNoAds.Value);

		// Waiting just over a second lets the GUI lock from the previous tap pass, or the second
		// tap would be dropped.
		phone.Wait(1.1f);
		BillingService.AnswersPaid = true;
		phone.Tap("ShopGUI/Pivot/NoAdsButton");
		Assert.Contains("[billing] purchase " + Constants.IAP_noads + ": paid", Printed);
		Assert.False(OTCore.INSTANCE.Ads.IsActive);
		// A paid purchase stores the flag in PlayerPrefs under HasNoAds as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("HasNoAds", 0));

		phone.Wait(1.1f);
		phone.Key("Escape");
		phone.Wait(2f);
		Assert.Contains("button MenuGUI/Buttons/shop", phone.Show());
		Assert.DoesNotContain("ShopGUI", phone.Show());
		phone.Tap("MenuGUI/Buttons/shop");
		phone.Wait(2f);
		phone.Tap("ShopGUI/Pivot/BackButton");
		phone.Wait(2f);
		Assert.Contains("button MenuGUI/Buttons/shop", phone.Show());
		Assert.DoesNotContain("ShopGUI", phone.Show());
	}

	[Fact]
	public void AStoredNoAdsFlagWithoutThePurchaseLeavesAdsOn()
	{
		// Only the flag is stored, not the billing purchase, so at start billing reports it not
		// owned and the flag is cleared.
		new GameData().HasNoAds.Value = true;
		OpenShop();

		Assert.Contains("[billing] owned " + Constants.IAP_noads + ": no", Printed);
		Assert.True(OTCore.INSTANCE.Ads.IsActive);
		Assert.False(Game.INSTANCE.GameData.HasNoAds.Value);
	}

	[Fact]
	public void TheHiddenDisconnectButtonDisconnectsGooglePlay()
	{
		Phone phone = OpenShop();
		Assert.DoesNotContain("DisconnectButton", phone.Show());

		// No script shows the button: its click is run as wired.
		OTSpriteButton button = ShopGUIManager.INSTANCE.transform.FindChild("Pivot").FindChild("DisconnectButton").GetComponent<OTSpriteButton>();
		typeof(OTSpriteButton).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, null);

		Assert.Contains("[google play] disconnect", Printed);
		// The disconnect also locks the GUI.
		Assert.True(OTCore.INSTANCE.GUI.IsGUILocked);
	}
}
