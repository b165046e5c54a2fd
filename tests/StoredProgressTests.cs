/*
 * Writes progress through one GameData, reloads PlayerPrefs from its file and checks that a new
 * GameData reads back the same values, with unset values left at their defaults.
 */
using UnityEngine;
using Xunit;

public class StoredProgressTests : PhoneTest
{
	[Fact]
	public void ProgressIsReadBackAfterARestart()
	{
		GameData data = new GameData();
		data.HighSurvivalScore.Value = 42;
		data.SetMissionPercent(3, 80);
		data.SawTutorial.Value = true;
		data.HasTopHat.Value = true;

		// Reloading drops the values held in memory, so the reads must come from the file.
		EngineHost.ReloadPrefs();
		GameData read = new GameData();

		Assert.Equal(42, read.HighSurvivalScore.Value);
		Assert.Equal(80, read.GetMissionPercent(3));
		Assert.Equal(0, read.GetMissionPercent(2));
		Assert.True(read.SawTutorial.Value);
		Assert.True(read.HasTopHat.Value);
		Assert.False(read.HasNoAds.Value);
	}
}
