/*
 * Checks how the app starts: the menu buttons appear between one and three seconds in, while the
 * ambience plays and Google Play connects. Also checks that music and ambience asked for again
 * during their fade-out keep playing.
 */
using UnityEngine;
using Xunit;

public class StartTests : PhoneTest
{
	[Fact]
	public void MenuButtonsSlideInWhileTheAmbiencePlays()
	{
		Phone phone = new Phone();
		phone.Wait(1f);
		Assert.DoesNotContain("button MenuGUI/Buttons/survival", phone.Show());

		phone.Wait(2f);

		foreach (string button in new[] { "mission", "survival", "leaderboards", "achievements", "shop", "credits" })
		{
			// The newline added on both sides makes each name match a whole line rather than the
			// start of a longer one.
			Assert.Contains("button MenuGUI/Buttons/" + button + "\n", phone.Show() + "\n");
		}
		Assert.True(GameObject.Find("Game/GameMusic/Ambient").GetComponent<AudioSource>().isPlaying);
		Assert.Contains("[google play] connect", Printed);
	}

	[Fact]
	public void MusicAndAmbienceAskedForDuringTheirFadeOutPlayOn()
	{
		Phone phone = new Phone();
		phone.Wait(3f);
		GameMusic music = Game.INSTANCE.GameMusic;
		music.Play(GameMusic.eMusic.cocoisland);
		music.StopMusic();
		music.StopAmbient();
		// 0.2 seconds into the fade-out, playing again must cancel the pending stop.
		phone.Wait(0.2f);

		music.Play(GameMusic.eMusic.banarama);
		music.PlayAmbient();
		phone.Wait(3f);

		Assert.True(GameObject.Find("Game/GameMusic/Music").GetComponent<AudioSource>().isPlaying);
		// The clip asked for last replaces the one that was fading out.
		Assert.Equal("Banarama", GameObject.Find("Game/GameMusic/Music").GetComponent<AudioSource>().clip.name);
		Assert.True(GameObject.Find("Game/GameMusic/Ambient").GetComponent<AudioSource>().isPlaying);
	}
}
