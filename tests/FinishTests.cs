/*
 * Plays survival games to the finish screen and checks the shown score and best, the saved and
 * submitted high score and the finish buttons; it also checks how Trophies and PlayerScore map
 * points to trophy tiers and achievements.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FinishTests : PhoneTest
{
	[Fact]
	public void ANewBestIsRolledSavedAndSubmitted()
	{
		Phone phone = SurvivalTests.StartSurvival(new Phone());
		SurvivalTests.Play(phone, () => Game.INSTANCE.Player.Score.Score >= 5);
		long score = Game.INSTANCE.Player.Score.Score;
		phone.Release();
		// The 20-second wait gives the game time to end and the finish screen time to appear.
		phone.Wait(20f);

		string shown = phone.Show();
		Assert.Contains("text FinishGUI/Results/ScoreVal \"" + score + "\"", shown);
		Assert.Contains("text FinishGUI/Results/BestVal \"" + score + "\"", shown);
		Assert.Contains("text FinishGUI/Results/Best \"NEW BEST\"", shown);
		Assert.Contains("[google play] submit score " + score + " to leaderboard_highscore", Printed);
		// The high score is read again after the prefs reload, so it must have been stored and not
		// only held by the running game.
		EngineHost.ReloadPrefs();
		Assert.Equal(score, new GameData().HighSurvivalScore.Value);

		phone.Tap("FinishGUI/Results/leaderboards");
		Assert.Contains("[google play] show leaderboards", Printed);
		phone.Wait(1.5f);
		phone.Tap("FinishGUI/Results/rate");
		Assert.NotNull(AndroidPopUp.Current);
		phone.Answer("CANCEL");
		Assert.Null(AndroidPopUp.Current);
		phone.Wait(2.5f);
		phone.Tap("FinishGUI/Results/restart");
		phone.Wait(1.5f);
		Assert.DoesNotContain("FinishGUI", phone.Show());
		Assert.Equal(Game.eState.Start, Game.INSTANCE.GameState);
	}

	[Fact]
	public void AWorseScoreKeepsTheBestAndEscapeGoesHome()
	{
		new GameData().HighSurvivalScore.Value = 50;
		Phone phone = SurvivalTests.StartSurvival(new Phone());
		phone.Wait(20f);

		string shown = phone.Show();
		Assert.Contains("text FinishGUI/Results/ScoreVal \"0\"", shown);
		Assert.Contains("text FinishGUI/Results/BestVal \"50\"", shown);
		Assert.Contains("text FinishGUI/Results/Best \"BEST\"", shown);
		// This run scored 0, so the kept best of 50 is the score that gets submitted.
		Assert.Contains("[google play] submit score 50 to leaderboard_highscore", Printed);
		EngineHost.ReloadPrefs();
		Assert.Equal(50, new GameData().HighSurvivalScore.Value);

		phone.Key("Escape");
		phone.Wait(3f);
		Assert.StartsWith("button MenuGUI/Buttons/mission", phone.Show());
		Assert.Equal(Game.eState.None, Game.INSTANCE.GameState);
	}

	[Fact]
	public void TrophiesAndAchievementsFollowTheScore()
	{
		Phone phone = SurvivalTests.StartSurvival(new Phone());
		Trophies trophies = (Trophies)Object.FindObjectOfType(typeof(Trophies));
		// tiers[k] is the lowest score of trophy k, so the expected trophy is the count of tiers
		// at or below the score, minus one; with score equal to SilverBowlPts, the tiers 0 and
		// SilverBowlPts qualify, which gives 1.
		int[] tiers = { 0, Constants.SilverBowlPts, Constants.GoldBowlPts, Constants.BronzeCupPts, Constants.SilverCupPts, Constants.GoldCupPts, Constants.BronzeTrophyPts, Constants.SilverTrophyPts, Constants.GoldTrophyPts };
		trophies.Init();
		for (int score = 1; score < Constants.SharkTrophyPts; score++)
		{
			trophies.Bump(null);
			Assert.Equal(tiers.Count(t => score >= t) - 1, trophies.CurrentTrophy);
		}
		trophies.End();
		Assert.Equal((int)TrophyType.GoldTrophy, trophies.CurrentTrophy);
		// One more point reaches SharkTrophyPts, the tier after GoldTrophy, which is index 9.
		trophies.Bump(null);
		trophies.End();
		Assert.Equal(9, trophies.CurrentTrophy);

		PlayerScore points = Game.INSTANCE.Player.Score;
		// GoldCupPts points should reach the gold bowl and gold cup achievements but not the gold
		// trophy achievement.
		for (int i = 0; i < Constants.GoldCupPts; i++) points.OnPoint();
		points.CheckAchievements();
		Assert.Contains("report achievement " + Constants.AchievementGoldBowl, Printed);
		Assert.Contains("report achievement " + Constants.AchievementGoldCup, Printed);
		Assert.DoesNotContain("report achievement " + Constants.AchievementGoldTrophy, Printed);
	}
}
