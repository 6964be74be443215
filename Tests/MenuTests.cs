/*
 * Tests the menus and dialogs shared across scenes. It checks the in-game home, restart and pause
 * dialogs against AudioListener and Time, and the rewarded-video dialog against whether an ad is
 * ready. It also covers the final menu's links, screenshots and saved picture, and the More Games
 * panel. Screenshot files are checked on disk and copied into persistentDataPath to be read back
 * with ScreenShotScript.GetSprite.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void InGameDialogsGoHomeRestartAndClose()
	{
		Play.At("PattyMakingScene", "click \"Show Main Menu Dialog\"");
		// An open in-game dialog pauses all audio.
		Assert.True(AudioListener.pause);
		// Restart prints nothing but the reload of the same scene.
		Assert.Equal("scene: PattyMakingScene\n", Play.Then("click \"Show Restart Dialog\"", "click Restart"));
		Play.Then("click \"Show Main Menu Dialog\"", "click No");
		Assert.Null(Play.Find("Main Menu Dialog"));
		Assert.Contains("scene: MainMenuScene", Play.Then("click \"Show Main Menu Dialog\"", "click Home"));
	}

	[Fact]
	public void OneDialogAtATimeAndPauseHoldsTimeUntilADialogButton()
	{
		Play.At("PattyMakingScene", "click \"Show Main Menu Dialog\"", "click \"Show Restart Dialog\"");
		// Opening the restart dialog closes the main menu dialog, so only one is shown.
		Assert.Null(Play.Find("Main Menu Dialog"));
		Assert.True(Play.Find("Restart Dialog").activeSelf);
		Play.Then("click Pause");
		float time = Time.time;
		Play.Then("wait 1");
		// With pause on, the time scale is 0, so stepping frames adds nothing to Time.time.
		Assert.Equal(time, Time.time);
		Play.Then("click No", "wait 1");
		// Any dialog button, here No, restores a time scale of 1, and time moves again.
		Assert.Equal(1, Time.timeScale);
		Assert.True(Time.time > time + 0.9f);
	}

	[Fact]
	public void WatchVideoDialogOpensOnlyWithAnAdReadyAndRewards()
	{
		Play.At("DrinkScene", "wait 0.1");
		DialogsScript dialogs = Play.Find("Dialogs").GetComponent<DialogsScript>();
		bool rewarded = false;
		// No ad is ready yet, so a toast is shown instead of the dialog.
		Assert.Contains("toast: Error! Internet not Connected", Play.Do(() => dialogs.ShowWatchVideoDialog(() => rewarded = true)));
		Assert.Null(Play.Find("Watch Video Dialog"));
		// Once an ad is ready, the dialog opens and watching runs the reward action.
		Advertisement.SetReady(true);
		Play.Do(() => dialogs.ShowWatchVideoDialog(() => rewarded = true));
		Assert.True(Play.Find("Watch Video Dialog").activeSelf);
		Play.Then("click \"Watch Video\"");
		Assert.True(rewarded);
	}

	[Fact]
	public void FinalMenuLinksGoHomeAndTakePictures()
	{
		string output = Play.Run("click Play", "click \"FB Like\"", "click Rate", "click Camera", "wait 0.1");
		Assert.Contains("open: https://www.facebook.com/SamplePublisher", output);
		Assert.Contains("open: market://details?id=com.example.girls.cooking.happy.kids.meal", output);
		Assert.Contains("toast: Snapshot saved to gallery!", output);
		// Takes the saved picture's path from after "open: " to the end of that line.
		string file = output.Substring(output.IndexOf("open: /mnt/sdcard/BurgerMaker/") + 6).Split('\n')[0];
		Assert.True(File.Exists(file));
		Assert.Equal(640, Play.Find("Snap Shot").GetComponent<Image>().sprite.rect.width);

		Play.Then("click Cross");
		Assert.Null(Play.Find("Screen Shot"));
		Assert.Contains("toast: Snapshot saved to gallery!", Play.Then("click Camera", "wait 0.1"));

		Directory.CreateDirectory(Application.persistentDataPath);
		File.Copy(file, Application.persistentDataPath + "/picture.jpg", true);
		// GetSprite reads the file under persistentDataPath; the sprite's height is checked from
		// the picture itself.
		Sprite sprite = ScreenShotScript.GetSprite(10, 10, "/picture.jpg");
		Assert.Equal(960, sprite.rect.height);

		Play.Then("click Cross", "click Home", "wait 0.2");
		Assert.True(Play.Find("Rate Dialog").activeSelf);
	}

	[Fact]
	public void MoreGamesPanelLinksClosesAndCyclesItsIcon()
	{
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.game2", Play.Run("click \"Game 2\""));
		Image icon = Play.Find("More Games").GetComponent<Image>();
		Play.Then("wait 1");
		// The More Games icon cycles its sprites over time, from "icon 2" after one second back to
		// "icon 1" two seconds later.
		Assert.Equal("icon 2", icon.sprite.name);
		Play.Then("wait 2");
		Assert.Equal("icon 1", icon.sprite.name);

		RectTransform scroll = (RectTransform)Play.Find("Scroll").transform;
		scroll.anchoredPosition = new Vector2(0, 300);
		Play.Then("click Close", "wait 0.6");
		Assert.Null(Play.Find("More Games UI"));
		// Closing the panel also scrolls its list back to the top.
		Assert.Equal(0, scroll.anchoredPosition.y);
	}
}
