// The Player's scenes: a builder per scene that the code loads, making what its scripts look up, find
// by name, are handed in fields or loop over, and wiring buttons as Unity's persistent calls would be.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds every scene the game loads, by hand and in code. Register first stores a looping music
/// object and an AdsManager as resources, then maps each scene name to a builder for
/// SceneManager.Load. Each builder starts with Scene&lt;T&gt;, which makes the objects every scene
/// shares and the scene's script, then fills that script's fields through the small helpers Obj,
/// Img, Btn, Drag and Target. Button listeners and Hook entries are added as the objects are made.
/// Object names matter, because the commands and tests find objects by name. Every sprite comes
/// from Art, so a sprite's name is what Show and the tests compare.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		GameObject music = Obj("Music");
		music.tag = "Music";
		music.AddComponent<AudioSource>().loop = true;
		// The music object carries the "Music" tag and a looping AudioSource before it is stored
		// under this path.
		Resources.Register("Prefabs/Music", music);
		Resources.Register("Prefabs/AdsManager", Obj("AdsManager").AddComponent<AdsManager>().gameObject);

		// These names are the keys that SceneManager.Load receives, and the same names appear in
		// the "scene:" lines the tests check.
		SceneManager.Register("MainMenuScene", MainMenu);
		SceneManager.Register("SelectionScene", Selection);
		SceneManager.Register("MinceMakingScene", MinceMaking);
		SceneManager.Register("MinceMixingScene", MinceMixing);
		SceneManager.Register("PattyMakingScene", PattyMaking);
		SceneManager.Register("PattyFryScene", PattyFry);
		SceneManager.Register("BurgerDecorationScene", BurgerDecoration);
		SceneManager.Register("FriesCuttingScene", FriesCutting);
		SceneManager.Register("FriesFryScene", FriesFry);
		SceneManager.Register("FriesDecorationScene", FriesDecoration);
		SceneManager.Register("DrinkScene", Drink);
	}

	/// <summary>
	/// The parent is set with worldPositionStays false, so the child keeps its default local
	/// transform. An object built inactive cannot be reached by GameObject.Find, which as in Unity
	/// returns only active objects, until a script activates it.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent)
		{
			g.transform.SetParent(parent.transform, false);
		}
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// With no sprite given, the sprite is named after the object in lower case, so Img("Shadow")
	/// gets "shadow". Img("Bun Bottom", burger, "1") gets "1" instead.
	/// </summary>
	static Image Img(string name, GameObject parent, string sprite = null, bool active = true)
	{
		Image image = Obj(name, parent, active).AddComponent<Image>();
		image.sprite = Art(sprite ?? name.ToLower());
		return image;
	}

	/// <summary>
	/// The listener is added while the scene is built, in place of the click target a saved scene
	/// would hold.
	/// </summary>
	static Image Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
	{
		Image image = Img(name, parent, null, active);
		image.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
		return image;
	}

	/// <summary>
	/// Each call makes a new 4x4 sprite with a centred pivot. Two calls with the same name give two
	/// separate sprites that differ only by reference.
	/// </summary>
	static Sprite Art(string name)
	{
		Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		sprite.name = name;
		return sprite;
	}

	// What every scene has: the camera, "Sfx", "Toast", "SceneManager" with the scene's script, and the canvas.
	static T Scene<T>(out GameObject canvas) where T : MonoBehaviour, new()
	{
		GameObject camera = Obj("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		GameObject sfx = Obj("Sfx");
		sfx.AddComponent<AudioSource>();
		sfx.AddComponent<Sfx>().buttonSound = new AudioClip("Button");
		Obj("Toast").AddComponent<ShowToast>();
		T script = Obj("SceneManager").AddComponent<T>();
		canvas = Obj("Canvas");
		return script;
	}

	// A draggable item, with the names of the objects it reports touching.
	static Item Drag(string name, GameObject parent, bool canDrag, params string[] targets)
	{
		Item item = Img(name, parent).gameObject.AddComponent<Item>();
		item.canDrag = canDrag;
		item.itemsToInteractWith.AddRange(targets);
		return item;
	}

	// What an item can touch: an object with a collider.
	static GameObject Target(string name, GameObject parent, bool active = true)
	{
		GameObject g = Img(name, parent, null, active).gameObject;
		g.AddComponent<Collider2D>();
		return g;
	}

	/// <summary>
	/// Unset actions stay null, and Program.Each skips them.
	/// </summary>
	static void Hook(GameObject g, Action down = null, Action up = null, Action drag = null)
	{
		Program.hooks[g] = new Program.Hook { down = down, up = up, drag = drag };
	}

	/// <summary>
	/// The "Hand" child gets the sprite "hand".
	/// </summary>
	static Help Help(GameObject canvas)
	{
		Help help = Obj("Help", canvas).AddComponent<Help>();
		Img("Hand", help.gameObject);
		return help;
	}

	/// <summary>
	/// Next starts hidden, so a script has to activate it before "click Next" can find it. Next's
	/// object is a child of the settings button and calls NextClicked.
	/// </summary>
	static SettingsButton Settings(GameObject canvas)
	{
		SettingsButton settings = Obj("Settings Button", canvas).AddComponent<SettingsButton>();
		settings.nextButton = Btn("Next", settings.gameObject, settings.NextClicked, false).gameObject;
		// The in-game dialogs, opened by buttons of their own.
		DialogsScript dialogs = Dialogs(canvas);
		Btn("Show Main Menu Dialog", canvas, dialogs.ShowMainMenuDialog);
		Btn("Show Restart Dialog", canvas, dialogs.ShowRestartDialog);
		Btn("Pause", canvas, dialogs.Pause);
		return settings;
	}

	/// <summary>
	/// The bar starts hidden, and its filler sits at local x -300.
	/// </summary>
	static GameObject ProgressBar(GameObject canvas, out GameObject filler)
	{
		GameObject bar = Obj("Progress Bar", canvas, false);
		filler = Img("Filler", bar).gameObject;
		filler.transform.localPosition = new Vector3(-300, 0, 0);
		return bar;
	}

	/// <summary>
	/// Fully transparent white, for images that stay active while unseen.
	/// </summary>
	static Color Clear()
	{
		return new Color(1, 1, 1, 0);
	}

	/// <summary>
	/// Five dialogs, each hidden. Each has its own action button and a "No" button calling
	/// NoClicked. Because the dialogs start inactive, "click No" can only reach a "No" inside a
	/// dialog that has been shown.
	/// </summary>
	static DialogsScript Dialogs(GameObject canvas)
	{
		DialogsScript d = Obj("Dialogs", canvas).AddComponent<DialogsScript>();
		d.mainMenuDialog = Dialog("Main Menu Dialog", d, "Home", d.HomeClicked);
		d.restartDialog = Dialog("Restart Dialog", d, "Restart", d.RestartClicked);
		d.rateDialog = Dialog("Rate Dialog", d, "Rate", d.RateClicked);
		d.exitDialog = Dialog("Exit Dialog", d, "Exit", d.ExitClicked);
		d.watchVideoDialog = Dialog("Watch Video Dialog", d, "Watch Video", d.WatchVideoClicked);
		return d;
	}

	static GameObject Dialog(string name, DialogsScript d, string button, UnityAction onClick)
	{
		GameObject dialog = Obj(name, d.gameObject, false);
		Btn(button, dialog, onClick);
		Btn("No", dialog, d.NoClicked);
		return dialog;
	}

	/// <summary>
	/// The chained assignment gives the Music button the same sprite object that is stored as
	/// musicOnSprite, and the same is done for Sound.
	/// </summary>
	static void MainMenu()
	{
		MainMenuScene s = Scene<MainMenuScene>(out GameObject canvas);
		s.music = Btn("Music", canvas, s.MusicClicked);
		s.musicOnSprite = s.music.sprite = Art("music on");
		s.musicOffSprite = Art("music off");
		s.sound = Btn("Sound", canvas, s.SoundClicked);
		s.soundOnSprite = s.sound.sprite = Art("sound on");
		s.soundOffSprite = Art("sound off");
		s.mmMusic = new AudioClip("Main Menu Music");
		Btn("Play", canvas, s.PlayClicked);
		// The More Games button's Image is kept so MoreGamesScript can receive it as
		// moregamesImage.
		Image moreGames = Btn("More Games", canvas, s.MoreGamesClicked);
		Btn("Rate", canvas, s.RateClicked);
		s.dialogs = Dialogs(canvas);

		GameObject ui = Obj("More Games UI", canvas);
		MoreGamesScript m = ui.AddComponent<MoreGamesScript>();
		m.moreGamesUI = ui;
		m.scroll = (RectTransform)Obj("Scroll", ui).transform;
		m.moregamesImage = moreGames;
		m.icons = new[] { Art("icon 1"), Art("icon 2"), Art("icon 3") };
		for (int i = 1; i <= 3; i++)
		{
			// The link is declared inside the loop body, so each Game button's closure keeps its
			// own string.
			string link = "https://play.google.com/store/apps/details?id=com.example.game" + i;
			Btn("Game " + i, m.scroll.gameObject, () => m.GameClicked(link));
		}
		Btn("Close", ui, m.CloseClicked);
	}

	/// <summary>
	/// Unlike Settings, this settings button has no Next child and no dialog-opening buttons. It
	/// holds only its dialogs and the screenshot panel.
	/// </summary>
	static void Selection()
	{
		SelectionScene s = Scene<SelectionScene>(out GameObject canvas);
		s.burgerSlot = Obj("Burger Slot", canvas).transform;
		s.friesSlot = Obj("Fries Slot", canvas).transform;
		s.drinkSlot = Obj("Drink Slot", canvas).transform;
		Btn("Burger", canvas, s.BurgerClicked);
		Btn("Fries", canvas, s.FriesClicked);
		Btn("Drink", canvas, s.DrinkClicked);

		SettingsButton settings = Obj("Settings Button", canvas).AddComponent<SettingsButton>();
		settings.dialogs = Dialogs(canvas);
		// The screenshot panel and its Stuff child both start hidden. Stuff carries the snapshot,
		// the frame and the Cross button.
		ScreenShotScript shot = Obj("Screen Shot", canvas, false).AddComponent<ScreenShotScript>();
		shot.stuff = Obj("Stuff", shot.gameObject, false);
		shot.snapShot = Img("Snap Shot", shot.stuff);
		shot.frame = Img("Frame", shot.stuff);
		shot.cameraSound = new AudioClip("Camera");
		Btn("Cross", shot.stuff, shot.CrossClicked);
		settings.screenShot = shot;

		// The final menu is active from the start. Its Home, FB Like, Camera and Rate buttons call
		// FinalMenu.
		FinalMenu f = Obj("Final Menu", canvas).AddComponent<FinalMenu>();
		f.menu = Obj("Menu", f.gameObject);
		f.settingsButton = settings;
		Btn("Home", f.menu, f.HomeClicked);
		Btn("FB Like", f.menu, f.FBLikeClicked);
		Btn("Camera", f.menu, f.CameraClicked);
		Btn("Rate", f.menu, f.RateClicked);
	}

	static void MinceMaking()
	{
		MinceMakingScene s = Scene<MinceMakingScene>(out GameObject canvas);
		Target("Table", canvas);
		// Both table machines start hidden, so "Manual Machine" and "Automatic Machine" resolve to
		// the shelf items built next, which share the names.
		s.manualMachine = Machine("Manual Machine", s, canvas);
		s.automaticMachine = Machine("Automatic Machine", s, canvas);
		s.manualMachineShelf = Drag("Manual Machine", canvas, true, "Table").transform;
		s.automaticMachineShelf = Drag("Automatic Machine", canvas, true, "Table").transform;
		s.plate = Obj("Plate", canvas).transform;
		// Three locked items all named "Meat", each under its own holder. Each "down Meat" picks
		// whichever Meat is still active.
		for (int i = 1; i <= 3; i++)
		{
			Drag("Meat", Obj("Holder " + i, s.plate.gameObject), false, "Jug Front");
		}
		s.progressBar = ProgressBar(canvas, out GameObject filler);
		s.progressBarFiller = (RectTransform)filler.transform;
		s.help = Help(canvas);
		s.settingsButton = Settings(canvas);
		s.itemPickSound = new AudioClip("Item Pick");
		s.itemDropSound = new AudioClip("Item Drop");
		s.machinePlaceOnTableSound = new AudioClip("Machine Place");
		s.lidPlaceOnTableSound = new AudioClip("Lid On Table");
		s.lidPlaceSound = new AudioClip("Lid Place");
		s.meatPlaceSound = new AudioClip("Meat Place");
		s.switchSound = new AudioClip("Switch");
		s.blenderSound = new AudioClip("Blender");
	}

	// The machine on the table, hidden until one from the shelves is put there.
	static GameObject Machine(string name, MinceMakingScene s, GameObject canvas)
	{
		GameObject machine = Obj(name, canvas, false);
		Img("Shadow", machine);
		GameObject meat = Obj("Meat", machine);
		for (int i = 1; i <= 3; i++)
		{
			Img("Piece " + i, meat, "meat", false);
		}
		GameObject lidOnJug = Img("Lid on Jug", machine).gameObject;
		// Each lid passes its own object to LidClicked, so the script can tell which lid was
		// tapped.
		lidOnJug.AddComponent<Button>().onClick.AddListener(() => s.LidClicked(lidOnJug));
		GameObject lidOnTable = Img("Lid on Table", machine, null, false).gameObject;
		Button lidButton = lidOnTable.AddComponent<Button>();
		// The button on the table lid starts disabled.
		lidButton.enabled = false;
		lidButton.onClick.AddListener(() => s.LidClicked(lidOnTable));
		Target("Jug Front", machine);
		GameObject items = Obj("Items In Jug", machine);
		Img("Blending Mince", items).color = Clear();
		Img("Mince", items, null, false);
		if (name == "Manual Machine")
		{
			Img("Help", machine, null, false);
			s.handle = Img("Handle", machine).transform;
			// Turning the handle is a drag, so each step of a drag command calls MakeMince.
			Hook(s.handle.gameObject, drag: s.MakeMince);
		}
		else
		{
			// The sprite starts as "button off". The disabled Button passes this image to
			// MachineOnButtonClicked.
			Image image = Img("Button", machine, "button off");
			Button button = image.gameObject.AddComponent<Button>();
			button.enabled = false;
			button.onClick.AddListener(() => s.MachineOnButtonClicked(image));
		}
		return machine;
	}

	static void MinceMixing()
	{
		MinceMixingScene s = Scene<MinceMixingScene>(out GameObject canvas);
		GameObject bowl = Target("Bowl", canvas);
		s.mince = Img("Mince", bowl).gameObject;
		s.minceWithSpices = Img("Mince With Spices", bowl);
		// The in-bowl images are added to inBowlIgredients hidden, in this order.
		foreach (string name in new[] { "Onion", "Garlic", "Salt", "Pepper", "Soya Sauce" })
		{
			s.inBowlIgredients.Add(Img(name + " In Bowl", bowl, null, false).gameObject);
		}
		// The draggable list keeps this order, so the spoon is index 5. Only Onion starts
		// draggable. Every ingredient gets a Particles child with a ParticleSystem.
		foreach (string name in new[] { "Onion", "Garlic", "Salt", "Pepper", "Soya sauce", "Spoon" })
		{
			Item item = Drag(name, canvas, name == "Onion", "Bowl");
			Obj("Particles", item.gameObject).AddComponent<ParticleSystem>();
			s.ingredients.Add(item.gameObject);
		}
		Item spoon = s.ingredients[5].GetComponent<Item>();
		spoon.holdSprite = Art("spoon hold");
		s.spoonImage = spoon.GetComponent<Image>();
		s.spoonInBowl = Art("spoon in bowl");
		// Stirring is a drag on the spoon, so every drag step calls IsMixing.
		Hook(spoon.gameObject, drag: s.IsMixing);
		s.progressBar = ProgressBar(canvas, out GameObject filler);
		s.progressBarFiller = (RectTransform)filler.transform;
		s.help = Help(canvas);
		s.settingsButton = Settings(canvas);
		s.itemPickSound = new AudioClip("Item Pick");
		s.itemDropSound = new AudioClip("Item Drop");
		s.onionGarlicSound = new AudioClip("Onion Garlic");
		s.saltPepperSound = new AudioClip("Salt Pepper");
		s.sauceSound = new AudioClip("Sauce");
		s.mixingSound = new AudioClip("Mixing");
	}

	static void PattyMaking()
	{
		PattyMakingScene s = Scene<PattyMakingScene>(out GameObject canvas);
		s.bowl = Target("Bowl", canvas);
		s.mince = Img("Mince", s.bowl).transform;
		s.choppingBoard = Target("Chopping Board", canvas);
		// The meat ball starts hidden at 0.93 scale. Each tap on it calls MeatballSqueezed.
		s.meatBall = Img("Meat Ball", s.choppingBoard, null, false).gameObject;
		s.meatBall.transform.localScale = new Vector3(0.93f, 0.93f, 1);
		s.meatBall.AddComponent<Button>().onClick.AddListener(s.MeatballSqueezed);
		// The patty is built as a draggable item and then hidden.
		s.patty = Drag("Patty", s.choppingBoard, true, "Plate").gameObject;
		s.patty.SetActive(false);
		s.plate = Target("Plate", canvas).transform;
		for (int i = 1; i <= 3; i++)
		{
			Img("Patty " + i, s.plate.gameObject, "patty", false);
		}
		// The spoon can touch the bowl and the board. Its hidden "Meat Ball Spoon" child belongs
		// to the spoon.
		s.spoon = Drag("Spoon", canvas, true, "Bowl", "Chopping Board");
		s.meatBallSpoon = Img("Meat Ball Spoon", s.spoon.gameObject, null, false).gameObject;
		s.help = Help(canvas);
		s.settingsButton = Settings(canvas);
		s.itemPickSound = new AudioClip("Item Pick");
		s.itemDropSound = new AudioClip("Item Drop");
		s.meatballSound = new AudioClip("Meatball");
		s.pattyTapSound = new AudioClip("Patty Tap");
	}

	static void PattyFry()
	{
		PattyFryScene s = Scene<PattyFryScene>(out GameObject canvas);
		s.stove = Obj("Stove", canvas).transform;
		Img("Light", s.stove.gameObject, null, false);
		Img("Flame", s.stove.gameObject).color = Clear();
		Image power = Img("Power Button", canvas);
		// The power button passes its own Button to PowerButtonClicked.
		power.gameObject.AddComponent<Button>().onClick.AddListener(() => s.PowerButtonClicked(power.GetComponent<Button>()));
		s.pan = Target("Pan", canvas).transform;
		Image oil = Img("Oil", s.pan.gameObject);
		// The oil in the pan starts transparent and at zero scale.
		oil.color = Clear();
		oil.transform.localScale = Vector3.zero;
		// A hidden template that is both a target and a locked item. It can touch only "Fried
		// Patties Plate", and each of its Front and Back sides has a transparent "Uncooked" child.
		s.panPattyPrefab = Target("Patty In Pan", s.pan.gameObject, false);
		Item panPatty = s.panPattyPrefab.AddComponent<Item>();
		panPatty.canDrag = false;
		panPatty.itemsToInteractWith.Add("Fried Patties Plate");
		foreach (string side in new[] { "Front", "Back" })
		{
			Img("Uncooked", Img(side, s.panPattyPrefab).gameObject).color = Clear();
		}
		s.rawPattiesPlate = Obj("Raw Patties Plate", canvas).transform;
		// Three locked raw patties, all named "Patty".
		for (int i = 0; i < 3; i++)
		{
			Drag("Patty", s.rawPattiesPlate.gameObject, false, "Pan");
		}
		s.friedPattiesPlate = Target("Fried Patties Plate", canvas).transform;
		for (int i = 1; i <= 3; i++)
		{
			Img("Patty " + i, s.friedPattiesPlate.gameObject, "fried patty", false);
		}
		s.oil = Drag("Oil", canvas, false, "Pan");
		Obj("Particles", s.oil.gameObject).AddComponent<ParticleSystem>();
		s.spatula = Drag("Spatula", canvas, false, "Patty In Pan");
		// Here the filler object itself goes into the field, not its RectTransform.
		s.progressBar = ProgressBar(canvas, out s.progressBarFiller);
		s.help = Help(canvas);
		s.settingsButton = Settings(canvas);
		s.itemPickSound = new AudioClip("Item Pick");
		s.itemDropSound = new AudioClip("Item Drop");
		s.switchSound = new AudioClip("Switch");
		s.stoveSound = new AudioClip("Stove");
		s.oilSound = new AudioClip("Oil");
		s.pattyPutSound = new AudioClip("Patty Put");
		s.frySound = new AudioClip("Fry");
	}

	static void BurgerDecoration()
	{
		BurgerDecorationScene s = Scene<BurgerDecorationScene>(out GameObject canvas);
		s.burger = Obj("Burger", canvas).transform;
		// The burger gets seven children in this order: Plate, Bun Bottom ("1"), Patty 1 to 3, a
		// hidden Cheese and Bun Top ("1 Top") at y 104. The tests start from this count of seven.
		GameObject burger = s.burger.gameObject;
		Img("Plate", burger);
		Image bunBottom = Img("Bun Bottom", burger, "1");
		for (int i = 1; i <= 3; i++)
		{
			Img("Patty " + i, burger, "patty");
		}
		Image cheese = Img("Cheese", burger, null, false);
		s.bunTop = Img("Bun Top", burger, "1 Top");
		s.bunTop.transform.localPosition = new Vector3(0, 104, 0);
		// A hidden patty template on the canvas, 200 by 60.
		s.patty = Img("Patty", canvas, null, false).gameObject;
		((RectTransform)s.patty.transform).sizeDelta = new Vector2(200, 60);
		s.buttonsBlocker = Obj("Buttons Blocker", canvas, false);

		Transform grid = Grid(canvas, out GameObject element);
		// Buns has code 1, three sub-items, is replaceable, targets the bottom bun and is shown on
		// start.
		s.bunsItem = Decoration("Buns", 1, 3, true, bunBottom.gameObject, grid, element, canvas);
		s.bunsItem.showOnStart = true;
		// Cheese has code 2, three sub-items, is not replaceable and targets the hidden cheese.
		// Its extra event calls SetPosition(20).
		Decoration("Cheese", 2, 3, false, cheese.gameObject, grid, element, canvas).additionalEvent.AddListener(() => s.SetPosition(20));
		Btn("Add Patty", canvas, s.AddPattyClicked);
		Btn("Undo", canvas, s.UndoClicked);
		Btn("Done", canvas, s.DoneClicked);
		s.settingsButton = Settings(canvas);
		s.pattySound = new AudioClip("Patty");
		s.undoSound = new AudioClip("Undo");
	}

	// The grid that shows a part's sub-items, and the hidden button each sub-item is copied from.
	static Transform Grid(GameObject canvas, out GameObject element)
	{
		element = Img("Grid Element", canvas, null, false).gameObject;
		element.AddComponent<Button>();
		return Obj("Sub Items Grid", canvas).transform;
	}

	// A part's button; its sub-items' images load from GameImages/SCENE/FOLDER.
	static DecorationItem Decoration(string name, int code, int count, bool replaceable, GameObject respectiveItem, Transform grid, GameObject element, GameObject canvas, string scene = "BurgerDecorationScene", string folder = null)
	{
		DecorationItem d = Btn(name, canvas, () => { }).gameObject.AddComponent<DecorationItem>();
		d.itemName = name;
		d.itemCode = code;
		d.subItemsCount = count;
		d.isReplaceable = replaceable;
		d.resourcesPath = "GameImages/" + scene + "/";
		d.folderName = folder ?? name;
		d.subItemsGrid = grid;
		d.gridElement = element;
		d.respectiveItem = respectiveItem;
		d.itemSound = new AudioClip("Item");
		d.subItemSound = new AudioClip("Sub Item");
		d.undoSound = new AudioClip("Undo");
		return d;
	}

	static void FriesCutting()
	{
		FriesCuttingScene s = Scene<FriesCuttingScene>(out GameObject canvas);
		s.choppingBoard = Target("Chopping Board", canvas);
		// The chopping board sits at local y -150.
		s.choppingBoard.transform.localPosition = new Vector3(0, -150, 0);
		for (int i = 1; i <= 3; i++)
		{
			s.potatoes.Add(Drag("Potato " + i, canvas, true, "Chopping Board"));
		}
		// The board template has 5 parts and 4 lines and starts at zero scale. The cut template
		// below has 3 parts and 2 lines.
		s.potatoOnBoardPrefab = Cuttable("Potato On Board", 5, 4, s.choppingBoard);
		s.potatoOnBoardPrefab.transform.localScale = Vector3.zero;
		s.slicedPotato = Obj("Sliced Potato", canvas).transform;
		for (int i = 1; i <= 5; i++)
		{
			Img("Slice " + i, s.slicedPotato.gameObject, "slice", false);
		}
		s.cuttedPotatoPrefab = Cuttable("Cutted Potato", 3, 2, s.choppingBoard);
		s.friesPrefab = Obj("Fries", s.choppingBoard, false);
		for (int i = 1; i <= 3; i++)
		{
			Img("Strip " + i, s.friesPrefab, "strip", false);
		}
		s.knife = Drag("Knife", canvas, false, "Line 1", "Line 2", "Line 3", "Line 4");
		s.help = Help(canvas);
		s.settingsButton = Settings(canvas);
		s.itemPickSound = new AudioClip("Item Pick");
		s.itemDropSound = new AudioClip("Item Drop");
		s.cutSound = new AudioClip("Cut");
	}

	// A hidden template of a potato in parts with the dotted lines to cut them, each line hidden until shown.
	static GameObject Cuttable(string name, int parts, int lines, GameObject parent)
	{
		GameObject template = Obj(name, parent, false);
		GameObject potato = Obj("Potato", template);
		for (int i = 1; i <= parts; i++)
		{
			Img("Part " + i, potato, "potato");
		}
		GameObject dotted = Obj("Dotted Lines", template);
		for (int i = 1; i <= lines; i++)
		{
			Target("Line " + i, dotted).transform.localScale = new Vector3(1, 0, 1);
		}
		return template;
	}

	static void FriesFry()
	{
		FriesFryScene s = Scene<FriesFryScene>(out GameObject canvas);
		s.machine = Target("Machine", canvas);
		s.friesInMachine = Obj("Fries In Machine", s.machine, false);
		for (int i = 1; i <= 3; i++)
		{
			// Each basket's "Cooked" overlay starts transparent.
			Img("Cooked", Img("Basket " + i, s.friesInMachine).gameObject).color = Clear();
		}
		// The lights begin on "light 1", the first of the three sprites stored for them.
		s.machineLights = (RectTransform)Img("Machine Lights", s.machine, "light 1").transform;
		s.machineLightsSprites = new[] { Art("light 1"), Art("light 2"), Art("light 3") };
		s.oilBubbles = Obj("Oil Bubbles", s.machine).transform;
		for (int i = 1; i <= 3; i++)
		{
			// The bubbles start hidden, and each carries an Animator.
			Img("Bubble " + i, s.oilBubbles.gameObject, "bubble", false).gameObject.AddComponent<Animator>();
		}
		s.powerButton = Img("Power Button", canvas).gameObject.AddComponent<Button>();
		s.fries = Drag("Fries", canvas, false, "Machine").gameObject;
		s.help = Help(canvas);
		s.settingsButton = Settings(canvas);
		s.switchSound = new AudioClip("Switch");
		s.stoveSound = new AudioClip("Stove");
		s.frySound = new AudioClip("Fry");
	}

	static void FriesDecoration()
	{
		FriesDecorationScene s = Scene<FriesDecorationScene>(out GameObject canvas);
		s.fries = Obj("Fries", canvas);
		s.boxBack = Img("Box Back", s.fries, "1 back");
		Img("Strips", s.fries);
		Image boxFront = Img("Box Front", s.fries, "1");
		Transform grid = Grid(canvas, out GameObject element);
		s.boxItem = Decoration("Box", 0, 3, true, boxFront.gameObject, grid, element, canvas, "FriesDecorationScene", "FriesBox");
		s.boxItem.showOnStart = true;
		s.settingsButton = Settings(canvas);
	}

	static void Drink()
	{
		DrinkScene s = Scene<DrinkScene>(out GameObject canvas);
		s.machine = Obj("Machine", canvas).transform;
		GameObject machine = s.machine.gameObject;
		Img("Machine Back", machine);
		// The three flavors are children of the scroll snap, which the swipe command moves by page
		// number.
		s.scroll = Obj("Scroll", machine).AddComponent<UnityEngine.UI.Extensions.HorizontalScrollSnap>();
		foreach (string name in new[] { "Cola", "Orange", "Lemon" })
		{
			GameObject flavor = Img(name, s.scroll.gameObject).gameObject;
			Img("Stream", flavor).transform.localScale = new Vector3(1, 0, 1);
			Img("Handle", flavor);
			// Pressing a flavor calls PourDrink with that flavor, and releasing calls StopPouring.
			Hook(flavor, () => s.PourDrink(flavor), s.StopPouring);
		}
		Img("Machine Front", machine);
		s.glass = Obj("Glass", machine);
		Img("Back", s.glass, "1 back");
		// The object "Front" holds an image also named "Front", plus the straw (sprite "0"), the
		// drink at y -173 and the hidden lid.
		GameObject front = Obj("Front", s.glass);
		Img("Front", front, "1 front");
		Img("Straw", front, "0");
		Img("Glass Drink", Obj("Drink", front)).transform.localPosition = new Vector3(0, -173, 0);
		Img("Lid", front, null, false);

		GameObject bars = Obj("Bars", canvas);
		s.glassesBar = Bar("Glasses Bar", "Glass ", s.GlassThumbClicked, bars);
		s.strawsBar = Bar("Straws Bar", "Straw ", s.StrawThumbClicked, bars);
		Btn("Glasses", canvas, s.GlassesClicked);
		// The Straws button starts hidden.
		s.straws = Btn("Straws", canvas, s.StrawsClicked, false).gameObject;
		s.settingsButton = Settings(canvas);
		s.machineSound = new AudioClip("Machine");
		s.itemSound = new AudioClip("Item");
		s.glassLidSound = new AudioClip("Glass Lid");
		s.barComingSound = new AudioClip("Bar Coming");
		s.barGoingSound = new AudioClip("Bar Going");
	}

	// A bar of thumbs below the screen, each calling back with its number.
	static GameObject Bar(string name, string thumb, Action<int> clicked, GameObject parent)
	{
		GameObject bar = Obj(name, parent);
		// The bar sits at local y -6.
		bar.transform.localPosition = new Vector3(0, -6, 0);
		for (int i = 1; i <= 3; i++)
		{
			// The copy matters because a for loop shares one i. Without it, every thumb would call
			// back with 4.
			int num = i;
			Btn(thumb + i, bar, () => clicked(num));
		}
		return bar;
	}
}
