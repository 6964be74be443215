/*
 * Captures the screen into a texture, shows it as a sprite in a preview panel and writes it as a
 * JPEG to external storage, then shows a toast. ScreenshotButtonClicked starts two coroutines that
 * share the _screenShot texture. CrossClicked hides the preview, frees the texture and raises
 * OnCrossClicked.
 */
using System;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotScript : MonoBehaviour
{
	private Camera _camera;
	private Texture2D _screenShot;

	public Image snapShot;

	public GameObject stuff;
	public Image frame;
	public AudioClip cameraSound;

	private Sfx sfx;
	private GameObject thingsToHide;

	public event Action OnCrossClicked;

	void OnEnable()
	{
		_camera = Camera.main;
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
	}

	public void ScreenshotButtonClicked()
	{
		sfx.PlaySoundEffect(cameraSound);
		gameObject.SetActive(true);
		StartCoroutine(TakeScreenshot(Screen.width, Screen.height, "Burger Maker.png"));
		// SaveToGallery encodes the texture that TakeScreenshot fills in, so it must run after
		// that capture.
		StartCoroutine(SaveToGallery(Screen.width, Screen.height));
	}

	public void CrossClicked()
	{
		sfx.PlayButtonSound();
		stuff.SetActive(false);
		// Frees the texture; a later save needs a new capture first.
		Destroy(_screenShot);
		OnCrossClicked();
	}

	public IEnumerator TakeScreenshot(int width, int height, string name)
	{
		// Hides the preview so it is not captured, and waits for the finished frame before
		// ReadPixels.
		stuff.SetActive(false);
		yield return new WaitForEndOfFrame();

		_screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
		_screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		// Apply uploads the read pixels so the sprite shows them.
		_screenShot.Apply();
		
		stuff.SetActive(true);
		Sprite spr = Sprite.Create(_screenShot, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
		snapShot.sprite = spr;
	}

	public IEnumerator SaveToGallery(int width, int height)
	{
		yield return new WaitForEndOfFrame();
		if (!System.IO.Directory.Exists("/mnt/sdcard/BurgerMaker/"))
		{
			System.IO.Directory.CreateDirectory("/mnt/sdcard/BurgerMaker/");
		}
		// A timestamp in the name keeps each save from overwriting the last one.
		string fileName = "/mnt/sdcard/BurgerMaker/BurgerMaker" + DateTime.Now.ToString("MMddyyyyHHmmss") + ".jpg";
		byte[] bytes = _screenShot.EncodeToJPG(100);
		System.IO.File.WriteAllBytes(fileName, bytes);
		Application.OpenURL(fileName);
		ShowToast toast = GameObject.Find("Toast").GetComponent<ShowToast>();
		toast.showToastOnUiThread("Snapshot saved to gallery!");
	}

	public static Sprite GetSprite(int height, int width, string name)
	{
		// The name is appended with no separator, so it must supply its own.
		string filePath = Application.persistentDataPath + name;
		byte[] bytes = System.IO.File.ReadAllBytes(filePath);
		Texture2D texture = new Texture2D(width, height);
		texture.LoadImage(bytes);
		// LoadImage resizes the texture, so the rect uses the loaded size and not the passed width
		// and height.
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
