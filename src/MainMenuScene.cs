/*
 * Runs the main menu. It shows the stored music and sound settings, and makes sure one persistent
 * Music object and one AdsManager object exist, creating them from Resources prefabs if absent.
 * Buttons call the public handlers. The preference keys "Mfx" and "Sfx" store 0 for on and 1 for
 * off, and a missing key reads as 0, so both start on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour 
{
	[Header("Music")]
	public Image music;
	public Sprite musicOnSprite;
	public Sprite musicOffSprite;

	[Header("Sound")]
	public Image sound;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;

	[Header("Others")]
	public DialogsScript dialogs;
	public AudioClip mmMusic;

	private Sfx sfx;
	private AdsManager adsManager;

	private AudioSource gameMusic;
	void Start()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();

		if(PlayerPrefs.GetInt("Mfx", 0) == 1)
		{
			music.sprite = musicOffSprite;
		}
		if(PlayerPrefs.GetInt("Sfx", 0) == 1)
		{
			sound.sprite = soundOffSprite;
		}


		GameObject tempMusic = null;
		if(!GameObject.FindGameObjectWithTag("Music"))
		{
			tempMusic = (GameObject)Instantiate(Resources.Load("Prefabs/Music", typeof(GameObject)));
			// DontDestroyOnLoad keeps the object across scene loads. The tag lookup above finds it
			// again on later visits, so only one is created.
			DontDestroyOnLoad(tempMusic);
			tempMusic.name = "Music";
		}
		else
		{
			tempMusic = GameObject.FindGameObjectWithTag("Music");
		}
		gameMusic = tempMusic.GetComponent<AudioSource>();
		gameMusic.clip = mmMusic;

		if(PlayerPrefs.GetInt("Mfx", 0) == 0)
		{
			gameMusic.Play();
		}

		GameObject tempAdsManager = null;
		// adsManagerFound is false only when the ads manager was created just now, and only then
		// are ads requested.
		bool adsManagerFound = true;
		if(!GameObject.Find("AdsManager"))
		{
			tempAdsManager = (GameObject)Instantiate(Resources.Load("Prefabs/AdsManager", typeof(GameObject)));
			DontDestroyOnLoad(tempAdsManager);
			tempAdsManager.name = "AdsManager";
			adsManagerFound = false;
		}
		else
		{
			tempAdsManager = GameObject.Find("AdsManager");
		}
		adsManager = tempAdsManager.GetComponent<AdsManager>();
		if(!adsManagerFound)
		{
			// Delayed 0.1 s to let the new manager initialise first.
			Invoke("LoadAds", 0.1f);
		}

		// The flag is cleared right after it is read, so the interstitial and rate dialog appear
		// only once per return.
		if(PlayerPrefs.GetInt("isFromGamePlay")==1)
		{
			adsManager.ShowInterstitialAd();
			Invoke("ShowRateDialog", 0.12f);
		}
		PlayerPrefs.SetInt("isFromGamePlay", 0);

	}

	void LoadAds()
	{
		adsManager.RequestBanner();
		adsManager.RequestAdmobInterstitial();
	}

	void Update () 
	{
		// Back presses in the first 3.5 s after load are ignored.
		if(Input.GetKeyDown(KeyCode.Escape) && Time.timeSinceLevelLoad > 3.5f)
		{
			dialogs.ShowExitDialog();
			adsManager.ShowChartboost(true);
		}
	}

	public void PlayClicked()
	{
		sfx.PlayButtonSound();
		Application.LoadLevel("SelectionScene");
	}

	public void MoreGamesClicked()
	{
		sfx.PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/search?q=pub:Sample%20Publisher");
	}

	public void RateClicked()
	{
		sfx.PlayButtonSound("Rate from Settings Clicked");
		dialogs.RateClicked();
	}

	public void MusicClicked()
	{
		sfx.PlayButtonSound();
		// Flips 0↔1. The sprite and playback below read the new value, so "Mfx" = 1 stops the
		// music and shows the off sprite.
		PlayerPrefs.SetInt("Mfx", (PlayerPrefs.GetInt("Mfx", 0) == 0) ? 1 : 0);
		music.sprite = (PlayerPrefs.GetInt("Mfx", 0)==0)?musicOnSprite:musicOffSprite;
		if(PlayerPrefs.GetInt("Mfx", 0) == 0)
		{
			gameMusic.Play();
		}
		else
		{
			gameMusic.Stop();
		}
	}

	public void SoundClicked()
	{ 
		PlayerPrefs.SetInt("Sfx", (PlayerPrefs.GetInt("Sfx", 0) == 0) ? 1 : 0);
		sound.sprite = (PlayerPrefs.GetInt("Sfx", 0)==0)?soundOnSprite:soundOffSprite;
		// Played after the toggle, so turning sound off stays silent: Sfx checks the flag.
		sfx.PlayButtonSound();
	}

	private void ShowRateDialog()
	{
		dialogs.ShowRateDialog();
	}
}
