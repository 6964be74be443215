/*
 * Drives the burger path through command strings read by the game's console host, then checks
 * objects with Play.Find and Play.Sprite and checks the printed output for "scene:" and "sound:"
 * lines. Put turns one placement into press, contact and release. Steps joins several sequences in
 * order. MeatIn, Patty and FryPatty are sequences that several tests repeat. Most tests start in
 * one scene with Play.At and continue with Play.Then, which returns the output of the commands it
 * runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BurgerTests
{
	static string[] Put(string item, string target)
	{
		// A contact reaches the item only between down and up. Names with spaces must be passed
		// already quoted, as in "\"Jug Front\"".
		return new[] { "down " + item, "enter " + target, "up" };
	}

	static string[] Steps(params string[][] steps)
	{
		return steps.SelectMany(s => s).ToArray();
	}

	/// <summary>
	/// Takes the lid off, puts in the three pieces of meat, then puts the lid back.
	/// </summary>
	static readonly string[] MeatIn = Steps(new[] { "click \"Lid on Jug\"" }, Put("Meat", "\"Jug Front\""), Put("Meat", "\"Jug Front\""), Put("Meat", "\"Jug Front\""), new[] { "click \"Lid on Table\"" });

	/// <summary>
	/// First the spoon scoops from the bowl. Then one press carries it from the bowl to the board.
	/// Then come twelve taps on the meat ball and the patty going to the plate. The sequence runs
	/// three times, once per patty.
	/// </summary>
	static readonly string[] Patty = Steps(Put("Spoon", "Bowl"), new[] { "down Spoon", "enter Bowl", "enter \"Chopping Board\"", "up" },
		Enumerable.Repeat("click \"Meat Ball\"", 12).ToArray(), Put("Patty", "Plate"));

	/// <summary>
	/// The waits add up to 8 + 6.5 + 7 = 21.5 seconds for each patty.
	/// </summary>
	static readonly string[] FryPatty = Steps(Put("Oil", "Pan"), new[] { "wait 8" }, Put("Patty", "Pan"), new[] { "wait 6.5" },
		Put("Spatula", "\"Patty In Pan\""), new[] { "wait 7" }, Put("\"Patty In Pan\"", "\"Fried Patties Plate\""));

	[Fact]
	public void ManualMachineGrindsMinceByTurningTheHandle()
	{
		Play.Run("click Play", "click Burger");
		// drag 260 is 260 frames, each moving the pointer 4 units on each axis, and the test drags
		// 260 twice.
		Play.Then(Steps(Put("\"Manual Machine\"", "Table"), MeatIn, new[] { "down Handle", "drag 260" }));
		Assert.True(Play.Find("Items In Jug/Mince").activeSelf);
		Assert.True(Play.Find("Progress Bar").activeSelf);
		string output = Play.Then("drag 260", "up", "wait 0.3", "click Next");
		Assert.Null(Play.Find("Progress Bar"));
		Assert.EndsWith("scene: MinceMixingScene\n", output);
	}

	[Fact]
	public void AutomaticMachineGrindsMinceFromItsButton()
	{
		Assert.Contains("sound: Blender", Play.At("MinceMakingScene", Steps(Put("\"Automatic Machine\"", "Table"), MeatIn, new[] { "click Button" })));
		Assert.Equal("button on", Play.Sprite("Button"));
		string output = Play.Then("wait 10", "click Next");
		Assert.EndsWith("scene: MinceMixingScene\n", output);
	}

	[Fact]
	public void MixingAddsIngredientsInOrderThenStirs()
	{
		Play.At("MinceMixingScene", Steps(Put("Onion", "Bowl"), Put("Garlic", "Bowl"), Put("Salt", "Bowl"), new[] { "wait 2" },
			Put("Pepper", "Bowl"), new[] { "wait 2" }, Put("\"Soya sauce\"", "Bowl"), new[] { "wait 6" }));
		Assert.True(Play.Find("Progress Bar").activeSelf);
		Play.Then("down Spoon", "enter Bowl", "drag 310", "up", "wait 1");
		Assert.Equal("6", Play.Sprite("Mince With Spices"));
		Assert.Null(Play.Find("Mince"));
		Assert.EndsWith("scene: PattyMakingScene\n", Play.Then("click Next"));
	}

	[Fact]
	public void ThreeMeatballsBecomePattiesOnThePlate()
	{
		Play.At("PattyMakingScene", Steps(Patty, Patty, Patty, new[] { "wait 0.5" }));
		Assert.All(Enumerable.Range(1, 3), i => Assert.True(Play.Find("Patty " + i).activeSelf));
		Assert.EndsWith("scene: PattyFryScene\n", Play.Then("click Next"));
	}

	[Fact]
	public void ThreePattiesFryOnBothSides()
	{
		Play.At("PattyFryScene", "click \"Power Button\"", "wait 5");
		Play.Then(Steps(FryPatty, FryPatty, FryPatty, new[] { "wait 0.5" }));
		Assert.All(Enumerable.Range(1, 3), i => Assert.True(Play.Find("Patty " + i).activeSelf));
		Assert.Null(Play.Find("Raw Patties Plate/Patty"));
		Assert.EndsWith("scene: BurgerDecorationScene\n", Play.Then("click Next"));
	}

	[Fact]
	public void DecoratedBurgerReachesTheSelectionScene()
	{
		Play.At("BurgerDecorationScene", "click 2", "click Cheese", "click 3", "click \"Add Patty\"", "click Undo");
		Assert.Equal("2 Top", Play.Sprite("Bun Top"));
		Assert.Contains("scene: SelectionScene", Play.Then("click Done", "wait 0.1"));
		Transform burger = Play.Find("Burger Slot/Final Burger").transform;
		Assert.Equal(8, burger.childCount);
		Assert.False(burger.Find("Plate").gameObject.activeSelf);
		Assert.Equal("3", burger.GetChild(6).GetComponent<Image>().sprite.name);
		Assert.Equal("Bun Top", burger.GetChild(7).name);
	}

	[Fact]
	public void DecorationItemReplacesStacksAndUndoes()
	{
		Play.At("BurgerDecorationScene", "click 2");
		// A second tap on the same sub-item must play no "Sub Item" sound.
		Assert.DoesNotContain("Sub Item", Play.Then("click 2"));
		Play.Then("click Cheese", "click Buns", "click 3");
		Assert.Equal("3 Top", Play.Sprite("Bun Top"));
		Assert.DoesNotContain("sound: Item\n", Play.Then("click Buns"));
		Play.Then("click Cheese", "click 2", "click 2");
		// Unity names an instantiated copy with a "(Clone)" suffix, so this counts the cheese
		// copies added to the burger.
		Assert.Equal(2, Play.Find("Burger").transform.Cast<Transform>().Count(t => t.name == "Cheese(Clone)"));

		DecorationItem cheese = Play.Find("Cheese").GetComponent<DecorationItem>();
		// A fresh "Slice" under a detached "Stack" replaces the cheese target, undo is allowed and
		// the SetPosition listener is removed. Stack's child count then shows what the clicks add
		// and what undo takes away.
		GameObject stack = new GameObject("Stack");
		cheese.respectiveItem = new GameObject("Slice");
		cheese.respectiveItem.AddComponent<Image>();
		cheese.respectiveItem.transform.SetParent(stack.transform);
		cheese.respectiveItem.SetActive(false);
		cheese.canUndo = true;
		cheese.additionalEvent.RemoveAllListeners();
		Play.Then("click 2", "click 2", "click 1");
		Assert.Equal(2, stack.transform.childCount);
		Play.Then("click 1", "click 1");
		Assert.Equal(1, stack.transform.childCount);
	}

	[Fact]
	public void UndoAtTheStartAndAddPattyPastTheBlockerDoNothing()
	{
		Assert.DoesNotContain("sound: Undo", Play.At("BurgerDecorationScene", "click Undo"));
		Transform burger = Play.Find("Burger").transform;
		// The seven children are the ones BurgerDecoration builds. Seven Add Patty taps bring the
		// count to 14 and show the blocker, and an eighth tap adds nothing.
		Assert.Equal(7, burger.childCount);
		Play.Then(Enumerable.Repeat("click \"Add Patty\"", 7).ToArray());
		Assert.True(Play.Find("Buttons Blocker").activeSelf);
		Assert.DoesNotContain("sound: Patty", Play.Then("click \"Add Patty\""));
		Assert.Equal(14, burger.childCount);
	}

	[Fact]
	public void HarmlessMistakesAreIgnored()
	{
		string output = Play.At("MinceMakingScene", Steps(Put("\"Manual Machine\"", "Table"), Put("Meat", "\"Jug Front\"")));
		// Meat dropped before the lid is off must play no "Meat Place" sound.
		Assert.DoesNotContain("Meat Place", output);
		Play.Then(Steps(new[] { "click \"Lid on Jug\"" }, Put("Meat", "\"Jug Front\""), new[] { "click \"Lid on Table\"" }));
		Assert.True(Play.Find("Lid on Table").activeSelf);

		Play.At("PattyMakingScene", "down Spoon", "enter Bowl", "enter Bowl");
		Assert.Equal(-20, Play.Find("Mince").transform.localPosition.y);
	}
}
