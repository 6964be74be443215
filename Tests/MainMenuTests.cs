/*
 * Tests the main menu. It checks the music and sound toggles with their sprites and PlayerPrefs,
 * the delayed exit dialog, and the store and rate links. It also checks the one-time rate dialog
 * after a game and the three buttons of the selection scene. Each Play.Run starts again at the
 * main menu, so one test can run several flows in turn.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void MusicToggleSwitchesIconPrefAndMusic()
	{
		Assert.Contains("sound: Main Menu Music", Play.Run());
		AudioSource music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);

		Play.Then("click Music");
		Assert.Equal("music off", Play.Sprite("Music"));
		// The "Mfx" pref holds 1 when music is off and 0 when it is on.
		Assert.Equal(1, PlayerPrefs.GetInt("Mfx"));
		Assert.False(music.isPlaying);

		Assert.Contains("sound: Main Menu Music", Play.Then("click Music"));
		Assert.Equal("music on", Play.Sprite("Music"));
		Assert.Equal(0, PlayerPrefs.GetInt("Mfx"));
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void SoundOffSilencesSfxUntilTurnedOn()
	{
		Play.Run();
		// With sound off, neither the toggle's own click nor the More Games button plays anything.
		Assert.DoesNotContain("sound:", Play.Then("click Sound", "click \"More Games\""));
		Assert.Equal("sound off", Play.Sprite("Sound"));
		Assert.Contains("sound: Button", Play.Then("click Sound"));
		Assert.Equal("sound on", Play.Sprite("Sound"));
	}

	[Fact]
	public void EscapeOpensExitDialogOnlyAfterThreeAndAHalfSeconds()
	{
		// Escape does nothing right at start; the same key after 3.5 s opens the dialog.
		Play.Run("key Escape");
		Assert.Null(Play.Find("Exit Dialog"));
		Assert.Contains("quit", Play.Then("wait 3.5", "key Escape", "click Exit"));
		// Quitting through the dialog leaves the audio listener unpaused.
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void PlayAndStoreLinks()
	{
		string output = Play.Run("click \"More Games\"", "click Rate", "click Play");
		Assert.Contains("open: https://play.google.com/store/search?q=pub:Sample%20Publisher", output);
		Assert.Contains("log: Rate from Settings Clicked", output);
		Assert.Contains("open: market://details?id=com.example.girls.cooking.happy.kids.meal", output);
		Assert.EndsWith("scene: SelectionScene\n", output);
	}

	[Fact]
	public void ReturnFromGameShowsRateDialogOnce()
	{
		Play.Run("click Play", "click Home", "wait 0.2");
		Assert.True(Play.Find("Rate Dialog").activeSelf);
		// The menu clears isFromGamePlay after showing the dialog, so it only appears once.
		Assert.Equal(0, PlayerPrefs.GetInt("isFromGamePlay"));

		Play.Then("click \"Rate Dialog/No\"", "click Play");
		// Loading the menu directly, without Home, leaves the flag at 0, so no dialog follows.
		Application.LoadLevel("MainMenuScene");
		Play.Then("wait 0.2");
		Assert.Null(Play.Find("Rate Dialog"));
	}

	[Fact]
	public void SelectionButtonsOpenEachLine()
	{
		// Each Run starts over at the main menu, so every line is reached from the same state.
		Assert.EndsWith("scene: MinceMakingScene\n", Play.Run("click Play", "click Burger"));
		Assert.EndsWith("scene: FriesCuttingScene\n", Play.Run("click Play", "click Fries"));
		Assert.EndsWith("scene: DrinkScene\n", Play.Run("click Play", "click Drink"));
	}
}
