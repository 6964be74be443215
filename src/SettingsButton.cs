using UnityEngine;

/// <summary>
/// Buttons shared by the gameplay scenes and the final menu: next, home, like, camera and rate.
/// </summary>
public class SettingsButton : MonoBehaviour
{
	public GameObject nextButton;
	public ScreenShotScript screenShot;
	public DialogsScript dialogs;

	private string nextScene;
	private Sfx sfx;

	void Start()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
		if(screenShot)
		{
			screenShot.OnCrossClicked += CrossClicked;
		}
	}

	/// <summary>
	/// Remembers the scene that the next button loads and shows the button, popping it in when animate is true.
	/// </summary>
	public void ShowNextButton(string scene, bool animate)
	{
		nextScene = scene;
		nextButton.SetActive(true);
		if(animate)
		{
			LeanTween.scale(nextButton, Vector3.one, 0.35f).setFrom(Vector3.zero).setEaseOutBack();
		}
	}

	public void NextClicked()
	{
		sfx.PlayButtonSound();
		// DrinkScene and FriesDecorationScene keep their food here before the load.
		GameObject.Find("SceneManager").SendMessage("OnNextClick", SendMessageOptions.DontRequireReceiver);
		Application.LoadLevel(nextScene);
	}

	public void HomeClicked()
	{
		sfx.PlayButtonSound();
		// Read by MainMenuScene to show the rate dialog once after a game.
		PlayerPrefs.SetInt("isFromGamePlay", 1);
		Application.LoadLevel("MainMenuScene");
	}

	public void FBLikeClicked()
	{
		sfx.PlayButtonSound();
		Application.OpenURL("https://www.facebook.com/SamplePublisher");
	}

	public void CamerClicked()
	{
		screenShot.gameObject.SetActive(true);
		screenShot.ScreenshotButtonClicked();
	}

	public void RateClicked()
	{
		dialogs.RateClicked();
	}

	void CrossClicked()
	{
		screenShot.gameObject.SetActive(false);
	}
}
