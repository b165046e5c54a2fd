/*
 * Holds shared static settings: pixel scale, version, mission count, the rate prompt's text and
 * target, identifier strings for purchases, leaderboards and achievements, and score thresholds.
 */
using UnityEngine;

public class Constants
{
	/// <summary>
	/// Scale from pixels to world units: 100 pixels make one unit.
	/// </summary>
	public static float PixelsPerUnit = 100.0f;
	/// <summary>
	/// Evaluates to 128.
	/// </summary>
	public static float CameraPixelsX = 1280.0f / 10.0f;
	public static string Version = "1.2.0";
	/// <summary>
	/// Number of missions.
	/// </summary>
	public static int NB_MISSIONS = 10;
	public static string rateTitle = "Rate the shark!";
	public static string rateMessage = "Let us know what you think of Salad Shark!";
	public static string rateUrl = "market://details?id=com.ixvira.veggieshark";

	//IAP
	public static string IAP_noads = "veggieshark_noads";

	//Leaderboards
	public static string LeaderboardSurvival = "leaderboard_highscore";

	//Achievements
	//Scores only apply to Survival and not to missions
	//Achievement Score Constants
	public static int SilverBowlPts = 35;
	/// <summary>
	/// Thresholds rise in steps of 35 up to the gold trophy at 280.
	/// </summary>
	public static int GoldBowlPts = 70;
	public static int BronzeCupPts = 105;
	public static int SilverCupPts = 140;
	public static int GoldCupPts = 175;
	public static int BronzeTrophyPts = 210;
	public static int SilverTrophyPts = 245;
	public static int GoldTrophyPts = 280;
	/// <summary>
	/// Sits 70 above the gold trophy, twice the usual step.
	/// </summary>
	public static int SharkTrophyPts = 350;

	/// <summary>
	/// Identifier strings for achievements, kept apart from the score thresholds above.
	/// </summary>
	public static string AchievementGoldBowl = "achievement_goldbowl"; 
	public static string AchievementGoldCup = "achievement_goldcup"; 
	public static string AchievementGoldTrophy = "achievement_goldtrophy"; 
	public static string AchievementShark = "achievement_shark";
	public static string AchievementAllComplete = "achievement_complete";
	public static string AchievementAllPerfect = "achievement_perfect";
	public static string AchievementRainbowCrab = "rainbow_crab";

	//Ads
	public static string AdMobBannerAdUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
}
