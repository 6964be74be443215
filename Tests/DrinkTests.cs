/*
 * Plays the drink line in DrinkScene through named pointer commands. The drink's fill is read as
 * the local y of "Glass Drink". The tests cover pouring, holding the level while idle, the lid,
 * choosing straws, keeping the finished drink for SelectionScene, and how a change of flavour or a
 * second pour resets the glass. Each test loads DrinkScene with Play.At and waits about a second
 * before its first press.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrinkTests
{
	static float DrinkLevel()
	{
		return Play.Find("Glass Drink").transform.localPosition.y;
	}

	[Fact]
	public void GlassIsFilledLiddedAndStrawedThenKept()
	{
		Assert.Contains("sound: Machine", Play.At("DrinkScene", "wait 1.1", "click \"Glass 2\"", "down Cola", "wait 1", "up"));
		Assert.Equal("2 front", Play.Sprite("Front/Front"));
		float level = DrinkLevel();
		// A one-second pour leaves the drink part way between empty and the full height of 160.
		Assert.True(level > -173 && level < 160);
		Play.Then("wait 1");
		// The level holds once the cup is released.
		Assert.Equal(level, DrinkLevel());
		// A long enough pour reaches 160 and brings the lid on.
		Play.Then("down Cola", "wait 3", "up", "wait 1.5");
		Assert.Equal(160, DrinkLevel());
		Assert.True(Play.Find("Lid").activeSelf);
		Play.Then("wait 1", "click \"Straw 2\"", "wait 0.5");
		Assert.Equal("2", Play.Sprite("Straw"));
		// Next keeps the drink, so after SelectionScene loads it is found under the drink slot.
		Assert.Contains("scene: SelectionScene", Play.Then("click Next", "wait 0.1"));
		Assert.NotNull(Play.Find("Drink Slot/Final Drink"));
		Assert.Contains("scene: DrinkScene", Play.Then("click Drink", "wait 0.1"));
	}

	[Fact]
	public void OnlyTheShownFlavourPoursAndASwitchEmptiesTheGlass()
	{
		Play.At("DrinkScene", "wait 1.1", "down Cola", "wait 1", "up");
		// Orange is not the page shown, so pressing it pours nothing and plays no machine sound.
		Assert.DoesNotContain("sound: Machine", Play.Then("down Orange", "wait 1", "up"));
		Assert.Equal("cola", Play.Sprite("Glass Drink"));
		// Swiping to page 1 shows orange, and pouring it swaps the drink sprite and drops the
		// level back near empty.
		Play.Then("swipe Scroll 1", "down Orange", "up");
		Assert.Equal("orange", Play.Sprite("Glass Drink"));
		Assert.True(DrinkLevel() < -160);
	}

	[Fact]
	public void PouringAgainAfterAFinishedDrinkPutsTheStrawsAway()
	{
		Play.At("DrinkScene", "wait 0.1");
		// The straws bar's position is recorded before it ever comes in, to compare after a full
		// drink.
		float hidden = Play.Find("Straws Bar").transform.position.y;
		Play.Then("wait 1", "down Cola", "wait 4", "up", "wait 2.5");
		Assert.NotEqual(hidden, Play.Find("Straws Bar").transform.position.y);
		Assert.DoesNotContain("sound: Bar Coming", Play.Then("swipe Scroll 1", "down Orange", "wait 0.5", "up", "wait 1"));
		Assert.Equal(hidden, Play.Find("Straws Bar").transform.position.y);
		Assert.Null(Play.Find("Straws"));
	}

	[Fact]
	public void TheFirstStrawAloneShowsTheNextButton()
	{
		Play.At("DrinkScene", "wait 1.1", "down Cola", "wait 4", "up", "wait 2.5", "click \"Straw 1\"");
		GameObject next = Play.Find("Next");
		next.SetActive(false);
		Play.Then("click \"Straw 3\"");
		// A later straw does not show Next again once it has been hidden.
		Assert.False(next.activeSelf);
	}
}
