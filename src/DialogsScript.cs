using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class DialogsScript : MonoBehaviour {

	public enum Dialog {
		MainMenu,
		Rate,
		Exit,
		WatchVideo
	};

	public GameObject mainMenuDialog;
	public GameObject restartDialog;
	public GameObject rateDialog;
	public GameObject exitDialog;
	public GameObject watchVideoDialog;

	private GameObject visibleDialog;

	private UnityEngine.Events.UnityAction onVideoSuccessEvent;

	private AdsManager adsManager;

	void Start () {
		if (GameObject.Find ("AdsManager")) {
			adsManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
		}
	}

	/*  Show main menu dialog  */
	public void ShowMainMenuDialog () {

		OnDialogVisible ();
		mainMenuDialog.SetActive(true);
		visibleDialog = mainMenuDialog;
	}

	/*  Load main menu scene when user clicks home button in the main menu dialog  */
	public void HomeClicked () {

		OnButtonClick ();
		Application.LoadLevel ("MainMenuScene");
	}

	/*  Show restart dialog  */
	public void ShowRestartDialog () {

		OnDialogVisible ();
		restartDialog.SetActive (true);
		visibleDialog = restartDialog;
	}

	/*  Restart when user clicks restart button in the restart dialog  */
	public void RestartClicked () {

		OnButtonClick ();
		Application.LoadLevel (Application.loadedLevel);
	}

	/*  Show exit dialog  */
	public void ShowExitDialog () {

		OnDialogVisible ();
		exitDialog.SetActive (true);
		visibleDialog = exitDialog;
	}

	/*  Exit when user clicks exit button in the exit dialog  */ 
	public void ExitClicked () {

		OnButtonClick ();
		Application.Quit ();
	}

	/*  Show rate dialog  */
	public void ShowRateDialog () {

		OnDialogVisible ();
		rateDialog.SetActive (true);
		visibleDialog = rateDialog;
	}

	/*  Open store page to rate the game  */
	public void RateClicked () {

		OnButtonClick();
		Application.OpenURL ("market://details?id=com.example.girls.cooking.happy.kids.meal");
	}

	/*  Show watch video dialog  */
	public void ShowWatchVideoDialog (UnityEngine.Events.UnityAction onSuccessEvent) {

		// The dialog opens unless both the connection check fails and no Unity ad is ready; either
		// one alone is enough.
		if (!CheckForInternetConnection () && !adsManager.IsUnityAdAvailabe ()) {
			return;
		}

		OnDialogVisible ();
		watchVideoDialog.SetActive (true);
		visibleDialog = watchVideoDialog;

		// Stored here and used when the play button is pressed, not while the dialog opens.
		onVideoSuccessEvent = onSuccessEvent;
	}

	/* On play video button clicked */
	public void WatchVideoClicked () {

		OnButtonClick ();
		adsManager.ShowUnityAd (onVideoSuccessEvent, true);
	}
		
	public void NoClicked () {
		OnButtonClick ();
	}

	/*  Do ... when any dialog visible  */
	private void OnDialogVisible () {

		// Audio is muted while a dialog is open, and only a dialog button turns it back on.
		AudioListener.pause = true;

		// Only one dialog is visible at a time: opening another hides the current one.
		if (visibleDialog) {
			visibleDialog.SetActive (false);
		}
	}

	/*  Do ... when any dialog's button clicked  */
	private void OnButtonClick() {

		// Restores the time scale in case Pause froze the scene before the dialog opened.
		Time.timeScale = 1.0f;
		AudioListener.pause = false;

		if (visibleDialog) {
			visibleDialog.SetActive (false);
		}
	}

	/* Pause whole scene */
	public void Pause () {
		Time.timeScale = 0.0f;
	}

	/// <summary>
	/// Makes a blocking HTTP request on the calling thread, and on failure shows a toast before
	/// returning false.
	/// </summary>
	private bool CheckForInternetConnection () {

		System.Net.WebClient wc = null;
		System.IO.Stream stream = null;

		try {
			wc = new System.Net.WebClient();
			stream = wc.OpenRead("http://www.google.com");
			return true;
		} catch (System.Net.WebException) {
			ShowToast toast = GameObject.Find ("Toast").GetComponent<ShowToast> ();
			toast.showToastOnUiThread ("Error! Internet not Connected");
			return false;
		} finally {
			if (wc != null) wc.Dispose();
			if (stream != null) stream.Dispose();
		}
	}
}
