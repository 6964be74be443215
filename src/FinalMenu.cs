/*
 * Forwards each final-menu button to the shared SettingsButton; for the camera action the menu is
 * hidden during the call and shown again right after.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalMenu : MonoBehaviour {

	public GameObject menu;
	
	public SettingsButton settingsButton;

	void Start () {
		
	}

	public void HomeClicked () {
		settingsButton.HomeClicked ();
	}

	public void FBLikeClicked () {
		settingsButton.FBLikeClicked ();
	}

	public void CameraClicked () {

		menu.SetActive (false);
		settingsButton.CamerClicked ();
		menu.SetActive (true);
	}

	public void RateClicked () {
		settingsButton.RateClicked ();
	}
}
