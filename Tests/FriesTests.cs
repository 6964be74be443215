/*
 * Plays the fries line across three scenes: cutting a potato on the board, frying in the machine
 * and boxing. Cut and Slices build the knife command lists from their parts. Slices puts the first
 * potato on the board and cuts its four slice lines. The tests check what each cut reveals and
 * when the next potato, the knife and the Next button become usable.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FriesTests
{
	/// <summary>
	/// Builds one knife stroke: press the knife, drag it over the named line, release, then wait
	/// for the cut to play.
	/// </summary>
	static string[] Cut(string line, string wait)
	{
		return new[] { "down Knife", "enter \"" + line + "\"", "up", "wait " + wait };
	}

	/// <summary>
	/// The last slice waits 2.5 s instead of 1.5 s, leaving time for the board to change over to
	/// strips.
	/// </summary>
	static readonly string[] Slices = new[] { "down \"Potato 1\"", "enter \"Chopping Board\"", "up" }
		.Concat(Cut("Line 1", "1.5")).Concat(Cut("Line 2", "1.5")).Concat(Cut("Line 3", "1.5")).Concat(Cut("Line 4", "2.5")).ToArray();

	static bool CanDrag(string name)
	{
		return Play.Find(name).GetComponent<Item>().canDrag;
	}

	[Fact]
	public void PotatoIsCutIntoSlicesThenStrips()
	{
		Play.At("FriesCuttingScene", Slices);
		Assert.False(CanDrag("Potato 2"));
		Assert.Contains("scene: FriesFryScene", Play.Then(Cut("Line 1", "1.5").Concat(Cut("Line 2", "2.5")).Append("click Next").ToArray()));
	}

	[Fact]
	public void KnifeCutsEachLineOnceSlicesFirstThenStrips()
	{
		Play.At("FriesCuttingScene", Slices.Take(7).ToArray());
		GameObject template = Play.Find("SceneManager").GetComponent<FriesCuttingScene>().potatoOnBoardPrefab;
		// The board potato is spawned at the prefab's own position.
		Assert.Equal(template.transform.position, Play.Find("Potato On Board(Clone)").transform.position);
		Assert.Null(Play.Find("Line 1"));
		Assert.True(Play.Find("Sliced Potato/Slice 1").activeSelf);
		Play.Then(Slices.Skip(7).ToArray());
		// Once all four slices are cut, no Image remains under "Sliced Potato". A new cut potato
		// with its own dotted lines takes its place.
		Assert.Empty(Play.Find("Sliced Potato").GetComponentsInChildren<Image>());
		Assert.NotNull(Play.Find("Cutted Potato(Clone)/Dotted Lines/Line 1"));
		Play.Then(Cut("Line 1", "1.5"));
		// Each strip appears only when its line is cut, so Strip 2 does not exist yet.
		Assert.True(Play.Find("Fries(Clone)/Strip 1").activeSelf);
		Assert.Null(Play.Find("Fries(Clone)/Strip 2"));
		Play.Then(Cut("Line 2", "2.5"));
		Assert.Equal(3, Play.Find("Fries(Clone)").GetComponentsInChildren<Image>().Length);
		// The next potato becomes draggable only after the strips are done.
		Assert.True(CanDrag("Potato 2"));
	}

	[Fact]
	public void FriesFryUntilTheMachineIsTurnedOff()
	{
		// The machine is switched on before the fries go in, and two seconds are stepped while
		// they fry.
		Play.At("FriesFryScene", "click \"Power Button\"", "wait 0.5", "down Fries", "enter Machine", "up", "wait 2");
		Assert.True(Play.Find("Fries In Machine").activeSelf);
		// A press on the power button during frying plays no switch sound.
		Assert.DoesNotContain("sound: Switch", Play.Then("click \"Power Button\""));
		// After six more seconds the press turns the machine off, and its lights sprite changes to
		// "light 1".
		Play.Then("wait 6", "click \"Power Button\"", "wait 0.5");
		Assert.Equal("light 1", Play.Sprite("Machine Lights"));
		Assert.EndsWith("scene: FriesDecorationScene\n", Play.Then("click Next"));
	}

	[Fact]
	public void BoxedFriesReachTheSelectionScene()
	{
		// Picking box 2 sets the box back sprite; after Next the kept fries show the matching
		// front.
		Play.At("FriesDecorationScene", "click 2");
		Assert.Equal("2 back", Play.Sprite("Box Back"));
		Assert.Contains("scene: SelectionScene", Play.Then("click Next", "wait 0.1"));
		Transform fries = Play.Find("Fries Slot/Final Fries").transform;
		Assert.Equal("2", fries.Find("Box Front").GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void KnifeCannotBeDraggedBeforeAPotatoIsOnTheBoard()
	{
		// Before a potato is on the board, pressing the knife plays no pick sound and gives it no
		// Rigidbody2D.
		Assert.DoesNotContain("Item Pick", Play.At("FriesCuttingScene", "down Knife"));
		Assert.Null(Play.Find("Knife").GetComponent<Rigidbody2D>());
	}
}
