using UnityEngine;
using System.Collections;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DrinkScene : MonoBehaviour {
	
	[Header ("Glass")]
	public GameObject glass;
	private Transform glassFront;
	private Image glassFrontImage;
	private Image glassBackImage;
	private Image strawImage;
	private GameObject glassDrink;
	public GameObject glassesBar;				//Bar containing glasses
	public Transform machine;
	public HorizontalScrollSnap scroll;
	private bool isGlassesBarVisible;

	public AudioClip machineSound;
	public AudioClip itemSound;
	public AudioClip glassLidSound;

	[Header ("Bar")]							//Used for both glasses and straws bars
	public AudioClip barComingSound;
	public AudioClip barGoingSound;
	/// <summary>
	/// Both of these are replaced in Start with values from the scene layout.
	/// </summary>
	private float barTargetPosition = -Screen.height / 2;
	private float barHidePosition = -137f;
	private float barShowDelay;

	[Header ("Straw")]
	public GameObject straws;
	public GameObject strawsBar;				//Bar containing straws
	private bool isStrawsBarVisible;

	/* Pouring stuff */
	private Image flavorStream;
	private int streamSpriteNum = 1;
	private Sprite streamSprite1;
	private Sprite streamSprite2;
	private GameObject handle;
	private int prevFlavorNum = -1;
	private int pourTime;
	private bool donePouring;

	private bool isMenuButtonEnabled = true;

	private Sfx sfx;

	public SettingsButton settingsButton;
	private bool isNextButtonShowed;

	private AdsManager adsManager;

	void Start () {
		sfx = GameObject.Find ("Sfx").GetComponent<Sfx> ();

		glassFront = glass.transform.Find ("Front");	//Get glass front
		glassFront.SetParent (glass.transform.parent);
		glassFrontImage = glassFront.Find ("Front").GetComponent<Image> ();
		glassBackImage = glass.transform.Find ("Back").GetComponent<Image> ();
		strawImage = glassFront.Find ("Straw").GetComponent<Image> ();
		glassDrink = glassFront.Find ("Drink").GetChild(0).gameObject;

		//Get target y for glasses & straws bars and their hide position
		barTargetPosition = Camera.main.ScreenToWorldPoint (glassesBar.transform.parent.TransformPoint (Vector3.zero)).y;
		// The glasses bar's starting y is its hide position, and the straws bar hides at the same
		// y.
		barHidePosition = glassesBar.transform.position.y;

		GlassesClicked ();

		if (GameObject.Find ("AdsManager")) {
			adsManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
			adsManager.ShowAdmobInterstitial ();
		}
	}

	/* Pour drink with flavor on tap on the machine */
	public void PourDrink (GameObject flavor) {

		// Flavor pages are matched by sibling index, so a flavor pours only when its page is the
		// one showing in the scroll.
		int flavorNum = flavor.transform.GetSiblingIndex ();

		/* Make sure same flavor is not selected while drink is pouring */
		if (donePouring && flavorNum == prevFlavorNum ||
			flavorNum != scroll.CurrentPage) {
			return;
		}

		// Pouring after a finished drink starts over: the lid and straw are removed and the glass
		// goes back under the machine front.
		if (donePouring) {
			donePouring = false;
			//Move front of the glass above the drink again to stop it from glowing
			glassFront.Find ("Lid").gameObject.SetActive (false);
			glassFront.SetParent (machine);
			glass.transform.SetSiblingIndex (3);

			straws.SetActive (false);
			if (isStrawsBarVisible) {
				StrawsClicked ();
			}
			strawImage.sprite = Resources.Load<Sprite> ("GameImages/DrinkScene/Straws/" + 0);
		}
		//Play sound
		sfx.PlaySoundEffect (machineSound, true);

		HideGlassesBar ();

		flavorStream = flavor.transform.Find ("Stream").GetComponent<Image> ();
		iTween.Stop (flavorStream.gameObject);
		iTween.ScaleTo (flavorStream.gameObject, iTween.Hash ("time", .25f, "y", 1, "easetype", iTween.EaseType.linear, "islocal", true));

		//Show side images if flavor has been switched
		if (flavorNum != prevFlavorNum) {

			prevFlavorNum = flavorNum;
			streamSprite1 = Resources.Load<Sprite> ("GameImages/DrinkScene/Flavors Streams/" + flavor.name.ToLower () + " 1");
			streamSprite2 = Resources.Load<Sprite> ("GameImages/DrinkScene/Flavors Streams/" + flavor.name.ToLower () + " 2");

			glassDrink.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GameImages/DrinkScene/Glass Drinks/" + flavor.name.ToLower ());

			//Reset drink glass to fill duration
			iTween.Stop (glassDrink);
			// Switching flavor empties the glass: the drink slides back to y -173 and fills again
			// from the bottom.
			glassDrink.transform.localPosition = new Vector2 (glassDrink.transform.localPosition.x, -173);
		}

		//Adjust glass fill duration according to drink amount present in the glass
		float fillDuration = Mathf.Abs (glassDrink.transform.localPosition.y - 160) / 100;

		//Fill drink in glass
		iTween.MoveTo (glassDrink, iTween.Hash ("time", fillDuration, "y", 160, "easetype", iTween.EaseType.linear, "islocal", true, "oncomplete", "DonePouringDrink", "oncompletetarget", this.gameObject));

		//Get handle of selected flavor and rotate
		handle = flavor.transform.Find ("Handle").gameObject;
		iTween.RotateTo (handle, iTween.Hash ("time", .15f, "x", 60, "easetype", iTween.EaseType.linear, "islocal", true));

		//Animate flavor's stream
		InvokeRepeating ("StreamAnimation", 0.0f, .1f);
	}


	public void StopPouring () {

		sfx.StopSoundEffect ();

		CancelInvoke ("StreamAnimation");
		iTween.Stop (glassDrink);

		//Make handle normal
		iTween.RotateTo (handle, iTween.Hash ("time", .15f, "x", 0, "islocal", true));

		//Hide stream
		iTween.Stop (flavorStream.gameObject);
		iTween.ScaleTo (flavorStream.gameObject, iTween.Hash ("time", .25f, "y", 0, "easetype", iTween.EaseType.linear, "islocal", true));
	}
		
	public void FlavorSwitched () {
	}

	//Animate stream side of a flavor
	private void StreamAnimation () {

		if (streamSpriteNum == 1) {
			flavorStream.sprite = streamSprite1;
			streamSpriteNum = 2;
		} else {
			flavorStream.sprite = streamSprite2;
			streamSpriteNum = 1;
		}
	}

	//Control menu for selecting glass and straws..Do this by moving straws bar into the screen..Condition for switching is inside
	public void GlassesClicked () {

		// Buttons stay locked until the bar tween's oncomplete calls EnableMenuButtons, so taps
		// can't overlap a running bar tween.
		if (!isMenuButtonEnabled) {
			return;
		}

		sfx.PlayButtonSound ();

		//Swith straw menu
		if (isStrawsBarVisible) {
			// The open straws bar is closed first, and the glasses bar waits 0.4 s so the two bars
			// don't move together.
			StrawsClicked ();
			barShowDelay = .4f;
		}

		isMenuButtonEnabled = false;

		//Start sequence moving glasses menu according to its visibility
		if (!isGlassesBarVisible) {

			sfx.PlaySoundEffect (barComingSound);
			isGlassesBarVisible = true;
			iTween.MoveTo (glassesBar, iTween.Hash ("delay", barShowDelay, "time", 1.0f, "y", barTargetPosition, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "EnableMenuButtons", "oncompletetarget", this.gameObject));

		} else {

			sfx.PlaySoundEffect (barGoingSound, .25f);
			isGlassesBarVisible = false;
			iTween.MoveTo (glassesBar, iTween.Hash ("time", .35f, "y", barHidePosition, "easetype", iTween.EaseType.easeInBack, "oncomplete", "EnableMenuButtons", "oncompletetarget", this.gameObject));
		}
	}

	//Change glass according to number of clicked glass
	public void GlassThumbClicked (int num) {
		sfx.PlaySoundEffect (itemSound);

		glassFrontImage.sprite = Resources.Load<Sprite>("GameImages/DrinkScene/Glasses/" + num + " front");
		glassBackImage.sprite = Resources.Load<Sprite> ("GameImages/DrinkScene/Glasses/" + num + " back");
	}

	//Control menu for selecting straws..Do this by moving glasses bar into the screen..Condition for switching is inside
	public void StrawsClicked () {

		if (!isMenuButtonEnabled) {
			return;
		}

		sfx.PlayButtonSound ();

		//Switch glassess menu
		if (isGlassesBarVisible) {
			// Same switch as in GlassesClicked with the bars swapped.
			GlassesClicked ();
			barShowDelay = .4f;
		}

		isMenuButtonEnabled = false;

		//Start sequence moving straws menu according to its visibility
		if (!isStrawsBarVisible) {

			sfx.PlaySoundEffect (barComingSound);
			isStrawsBarVisible = true;
			iTween.MoveTo (strawsBar, iTween.Hash ("delay", barShowDelay, "time", 1.0f, "y", barTargetPosition, "easetype", iTween.EaseType.easeOutElastic, "oncomplete", "EnableMenuButtons", "oncompletetarget", this.gameObject));

		} else {
			
			sfx.PlaySoundEffect (barGoingSound, .2f);
			isStrawsBarVisible = false;
			iTween.MoveTo (strawsBar, iTween.Hash ("time", .35f, "y", barHidePosition, "easetype", iTween.EaseType.easeInBack, "oncomplete", "EnableMenuButtons", "oncompletetarget", this.gameObject));
		}
	}

	//Change strow according to number of clicked strow
	public void StrawThumbClicked (int num) {
		sfx.PlaySoundEffect (itemSound);

		strawImage.sprite = Resources.Load<Sprite>("GameImages/DrinkScene/Straws/" + num);
		// The next button is shown only when the first straw is picked.
		if (!isNextButtonShowed) {
			settingsButton.ShowNextButton ("SelectionScene", true);
		}
		isNextButtonShowed = true;
	}

	public void EnableMenuButtons () {
		isMenuButtonEnabled = true;
	}

	/* Hide glasses menu if visible */
	public void HideGlassesBar () {
		if (isGlassesBarVisible) {
			GlassesClicked ();
		}
	}

	public void DonePouringDrink () {

		donePouring = true;
		StopPouring ();
		// Called by iTween when the fill ends; stopping first ends the sound and stream before the
		// lid goes on.
		StartCoroutine(ResetGlass ());
	}
		
	private IEnumerator ResetGlass () {

		yield return new WaitForSeconds(0.25f);

		//Move front to original parent
		glassFront.SetParent (glass.transform);
		glass.transform.SetAsLastSibling ();

		//Show lid
		glassFront.Find ("Lid").gameObject.SetActive (true);
		sfx.PlaySoundEffect (glassLidSound, .68f);

		yield return new WaitForSeconds (1.2f);


		straws.SetActive (true);
		StrawsClicked ();
	}

	public void OnNextClick () {
		// Detached from the canvas and kept across the scene load so the next scene can find it by
		// its "Final Drink" name.
		glass.transform.SetParent (null);
		glass.name = "Final Drink";

		DontDestroyOnLoad (glass);
	}
}
