/*
 * Tests single components on objects built in code rather than loaded from a scene: the
 * screen-scaling scripts MultiRes and MultiResolutionScript, the wiggling Item, the dragged Item1
 * and the ScrollButton. Each test first calls Play.Run to start the player. It then sets Screen
 * sizes or adds objects, steps frames with Play.Then, and reads transforms or private fields. Make
 * keeps each new object inactive until its set-up lambda has run, so the component's fields are
 * already set when it first wakes.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
	// Made inactive, set up, then activated, as a scene wakes its objects.
	static T Make<T>(string name, System.Action<T> setUp) where T : Component, new()
	{
		GameObject g = new GameObject(name);
		// Deactivating first means the component added next is not woken before setUp has filled
		// in its fields.
		g.SetActive(false);
		T component = g.AddComponent<T>();
		setUp(component);
		g.SetActive(true);
		return component;
	}

	[Fact]
	public void MultiResScalesAgainstTheDesignByEachRule()
	{
		Play.Run();
		Screen.width = 1280;
		Screen.height = 960;
		// The Stretch case below shows a width factor of 2 and a height factor of 1 at 1280 by
		// 960. The three rules are therefore expected to give 1, 2 and their mean, 1.5.
		float[] expected = { 1, 2, 1.5f };
		for (int i = 0; i < 3; i++)
		{
			// The index is cast to the enum, so this relies on the first three Type values being
			// 0, 1 and 2. The lambda captures i, but Make runs it straight away, so each object
			// gets the current index.
			MultiRes scaled = Make<MultiRes>("Scaled", m => m.type = (MultiRes.Type)i);
			Assert.Equal(expected[i], scaled.transform.localScale.x);
		}
		MultiRes stretched = Make<MultiRes>("Stretched", m => m.type = MultiRes.Type.Stretch);
		Assert.Equal(new Vector3(2, 1, 0), stretched.transform.localScale);

		// At 1280 by 1920 both axes scale by 2. In Rect mode that factor goes into the
		// RectTransform's sizeDelta, so (100, 50) becomes (200, 100).
		Screen.height = 1920;
		MultiRes rect = Make<MultiRes>("Rect", m =>
		{
			m.mrComponent = MultiRes.MultiResComponent.Rect;
			((RectTransform)m.transform).sizeDelta = new Vector2(100, 50);
		});
		Assert.Equal(new Vector2(200, 100), ((RectTransform)rect.transform).sizeDelta);
	}

	[Fact]
	public void MultiResolutionScriptScalesByItsRatioAndMovesFromTheCamera()
	{
		Play.Run();
		Screen.width = 1024;
		Screen.height = 768;
		Camera hud = new GameObject("HUD").AddComponent<Camera>();
		hud.transform.position = new Vector3(10, 0, 0);
		MultiResolutionScript stretch = Make<MultiResolutionScript>("Stretch", m => { m.multiResScale = true; m.multiResStretch = true; });
		MultiResolutionScript max = Make<MultiResolutionScript>("Max", m => { m.multiResScale = true; m.multiResMaxRatio = true; });
		MultiResolutionScript moved = Make<MultiResolutionScript>("Moved", m =>
		{
			m.multiResScale = true;
			m.multiResMinRatio = true;
			m.multiResPosition = true;
			m.HUDCamera = hud;
			m.transform.localPosition = new Vector3(20, 8, 0);
		});
		// The scripts adjust during frames, so a tenth of a second is stepped before their scales
		// and positions are read.
		Play.Then("wait 0.1");
		Assert.Equal(1.778f, stretch.transform.localScale.x, 3);
		Assert.Equal(0.5625f, stretch.transform.localScale.y, 4);
		// With the same screen, the max-ratio object takes the larger factor, 1.778, and the
		// min-ratio object below takes the smaller one, 0.5625.
		Assert.Equal(1.778f, max.transform.localScale.y, 3);
		Assert.Equal(0.5625f, moved.transform.localScale.x, 4);
		Assert.Equal(27.778f, moved.transform.localPosition.x, 3);
		Assert.Equal(4.5f, moved.transform.localPosition.y, 4);
	}

	[Fact]
	public void ItemWigglesUntilItsAnimationIsTurnedOff()
	{
		Play.Run();
		// The Image is added inside the set-up so it already exists when the Item wakes with
		// canAnimate on.
		Item item = Make<Item>("Wiggler", i => { i.gameObject.AddComponent<Image>(); i.canAnimate = true; });
		Play.Then("wait 2.05");
		Assert.NotEqual(Vector2.one, (Vector2)item.transform.localScale);
		// After DoAnimate(false), 2.5 s is allowed for the wiggle to settle back to a scale of
		// exactly one.
		item.DoAnimate(false);
		Play.Then("wait 2.5");
		Assert.Equal(Vector2.one, (Vector2)item.transform.localScale);
	}

	[Fact]
	public void Item1FollowsThePointerAndReturnsOnRelease()
	{
		Play.Run();
		GameObject holder = new GameObject("Holder");
		Item1 sticker = new GameObject("Sticker").AddComponent<Item1>();
		sticker.p = sticker.gameObject.AddComponent<Renderer>();
		sticker.transform.SetParent(holder.transform);
		sticker.transform.localPosition = new Vector3(5, 5, 0);
		// The holder sits at the origin, so the sticker's local (5, 5, 0) is also its world
		// position. The bounds are logged on the press, before the drag moves it.
		Assert.Contains("log: Center: (5, 5, 0), Extents: (0.5, 0.5, 0.5)    Center: (5, 5, 0)", Play.Then("down Sticker", "drag 3"));
		Assert.Equal(new Vector3(17, 17, 0), sticker.transform.position);
		// While dragged, the static itemBeingDragged holds the sticker's object.
		Assert.Equal(Item1.itemBeingDragged, sticker.gameObject);
		Play.Then("up");
		// On release the sticker goes back under its old parent and to its old position.
		Assert.Equal(holder.transform, sticker.transform.parent);
		Assert.Equal(new Vector3(5, 5, 0), sticker.transform.position);
	}

	[Fact]
	public void ScrollButtonAnimatesFiresAndRecordsDragging()
	{
		Play.Run();
		int clicks = 0;
		ScrollButton button = new GameObject("Scroll Button").AddComponent<ScrollButton>();
		button.onClick.AddListener(() => clicks++);
		// ScrollButton gets an Image without one being added here.
		Assert.NotNull(button.GetComponent<Image>());
		Play.Then("click \"Scroll Button\"", "wait 0.08");
		Assert.True(button.transform.localScale.x < 0.9f);
		Play.Then("wait 0.3");
		Assert.Equal(Vector3.one, button.transform.localScale);
		// The click command gave the first count, and calling ItemClick directly fires onClick a
		// second time.
		button.ItemClick();
		Assert.Equal(2, clicks);

		// didScroll is private, so it is read through reflection.
		FieldInfo didScroll = typeof(ScrollButton).GetField("didScroll", BindingFlags.Instance | BindingFlags.NonPublic);
		Play.Then("down \"Scroll Button\"");
		Assert.False((bool)didScroll.GetValue(button));
		Play.Then("drag 1", "up");
		// A press alone leaves didScroll false; only a drag between press and release sets it.
		Assert.True((bool)didScroll.GetValue(button));
	}
}
