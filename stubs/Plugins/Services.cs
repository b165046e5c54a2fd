// Stand-in for the ad, analytics and billing services behind OTAds, OTAnalytics and OTIAP: each call prints what the service was asked.
using System;
using System.Collections.Generic;

public static class AdService
{
	public static bool IsBannerShown { get; private set; }

	public static void ShowBanner(string adUnitId)
	{
		IsBannerShown = true;
		Console.WriteLine("[ads] show banner " + adUnitId);
	}

	public static void HideBanner()
	{
		IsBannerShown = false;
		Console.WriteLine("[ads] hide banner");
	}
}

public static class AnalyticsService
{
	public static void SendEvent(string category, string action, string label)
	{
		Console.WriteLine("[analytics] " + category + " / " + action + " / " + label);
	}
}

// The store answers unpaid and owns nothing, unless a test itself sets AnswersPaid.
public static class BillingService
{
	static readonly HashSet<string> s_owned = new HashSet<string>();

	public static bool AnswersPaid { get; set; }

	public static void Connect() { Console.WriteLine("[billing] connect"); }

	public static bool IsOwned(string id)
	{
		bool owned = s_owned.Contains(id);
		Console.WriteLine("[billing] owned " + id + ": " + (owned ? "yes" : "no"));
		return owned;
	}

	public static bool Purchase(string id)
	{
		bool paid = AnswersPaid;
		Console.WriteLine("[billing] purchase " + id + ": " + (paid ? "paid" : "unpaid"));
		if (paid)
			s_owned.Add(id);
		return paid;
	}
}
