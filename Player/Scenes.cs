// The Player's scenes: a builder per scene that the code loads, making what its scripts look up, find
// by name, are handed in fields or loop over, and wiring buttons as Unity's persistent calls would be.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register()
	{
		GameObject music = Obj("Music");
		music.tag = "Music";
		music.AddComponent<AudioSource>().loop = true;
		Resources.Register("Prefabs/Music", music);
		Resources.Register("Prefabs/AdsManager", Obj("AdsManager").AddComponent<AdsManager>().gameObject);

		SceneManager.Register("MainMenuScene", MainMenu);
		SceneManager.Register("SelectionScene", Selection);
	}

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

	static Image Img(string name, GameObject parent, string sprite = null, bool active = true)
	{
		Image image = Obj(name, parent, active).AddComponent<Image>();
		image.sprite = Art(sprite ?? name.ToLower());
		return image;
	}

	static Image Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
	{
		Image image = Img(name, parent, null, active);
		image.gameObject.AddComponent<Button>().onClick.AddListener(onClick);
		return image;
	}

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
			string link = "https://play.google.com/store/apps/details?id=com.example.game" + i;
			Btn("Game " + i, m.scroll.gameObject, () => m.GameClicked(link));
		}
		Btn("Close", ui, m.CloseClicked);
	}

	static void Selection()
	{
		SelectionScene s = Scene<SelectionScene>(out GameObject canvas);
		Btn("Burger", canvas, s.BurgerClicked);
		Btn("Fries", canvas, s.FriesClicked);
		Btn("Drink", canvas, s.DrinkClicked);
		s.burgerSlot = Obj("Burger Slot", canvas).transform;
		s.friesSlot = Obj("Fries Slot", canvas).transform;
		s.drinkSlot = Obj("Drink Slot", canvas).transform;

		SettingsButton settings = Obj("Settings Button", canvas).AddComponent<SettingsButton>();
		settings.dialogs = Dialogs(canvas);
		ScreenShotScript shot = Obj("Screen Shot", canvas, false).AddComponent<ScreenShotScript>();
		shot.stuff = Obj("Stuff", shot.gameObject, false);
		shot.snapShot = Img("Snap Shot", shot.stuff);
		shot.frame = Img("Frame", shot.stuff);
		shot.cameraSound = new AudioClip("Camera");
		Btn("Cross", shot.stuff, shot.CrossClicked);
		settings.screenShot = shot;

		FinalMenu f = Obj("Final Menu", canvas).AddComponent<FinalMenu>();
		f.menu = Obj("Menu", f.gameObject);
		f.settingsButton = settings;
		Btn("Home", f.menu, f.HomeClicked);
		Btn("FB Like", f.menu, f.FBLikeClicked);
		Btn("Camera", f.menu, f.CameraClicked);
		Btn("Rate", f.menu, f.RateClicked);
	}
}
