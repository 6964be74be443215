/*
 * Runs the patty-shaping step. The spoon scoops mince from the Bowl and drops a meatball on the
 * Chopping Board. Repeated MeatballSqueezed calls flatten the meatball into a patty, and dragging
 * the patty to the Plate fills the next of three slots. Scooping lowers the mince image by 20
 * units, and dropping a loaded spoon elsewhere raises it back. An interstitial ad is requested at
 * Start if an AdsManager object exists.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PattyMakingScene : MonoBehaviour 
{
	public Item spoon;
	public GameObject bowl;
	public Transform mince;
	public GameObject meatBall;
	public GameObject meatBallSpoon;
	public GameObject choppingBoard;
	public GameObject patty;
	public Transform plate;
	public Help help;

	[Header("Sounds")]
	public AudioClip itemPickSound;
	public AudioClip itemDropSound;
	public AudioClip meatballSound;
	public AudioClip pattyTapSound;
	private Item selectedItem;

	private bool showHelp = false;
	private int pattyCount = 0;
	private Sfx sfx;

	[Header("Others")]
	public SettingsButton settingsButton;
	private AdsManager adsManager;

	void Start ()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
		if(GameObject.Find("AdsManager"))
		{
			adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
			adsManager.ShowFBInterstitial();
		}	
	}

	public void SetSelectedItem (Item item)
	{
		sfx.PlaySoundEffect(itemPickSound);
		selectedItem = item;
		help.StopHelp();
	}

	public void ItemReleased (Item item)
	{
		sfx.PlaySoundEffect(itemDropSound);
		// An active meatBallSpoon means the spoon still holds mince, so releasing it anywhere but
		// the board puts that mince back in the bowl.
		if (meatBallSpoon.activeSelf) 
		{
			meatBallSpoon.SetActive(false);
			Vector3 meatBallPos = mince.localPosition;
			meatBallPos.y += 20;
			mince.localPosition = meatBallPos;
		}
		if (showHelp) 
		{
			help.ShowHelp(1);
		}
	}

	public void ItemOnTriggerEnter (GameObject interactWith)
	{
		if (interactWith.name.Equals("Bowl") && !meatBallSpoon.activeSelf) 
		{
			meatBallSpoon.SetActive(true);
			Vector3 meatBallPos = mince.localPosition;
			meatBallPos.y -= 20;
			mince.localPosition = meatBallPos;
			sfx.PlaySoundEffect(meatballSound);
		} 
		else if(interactWith.name.Equals("Chopping Board") && !meatBall.activeSelf && meatBallSpoon.activeSelf)
		{
			spoon.EnableDrag(false);
			spoon.Reset();
			meatBallSpoon.SetActive(false);
			meatBall.SetActive(true);
			help.ShowBlinkHelp(0.5f);
			sfx.PlaySoundEffect(meatballSound);
		}
		else if(interactWith.name.Equals("Plate"))
		{
			selectedItem.gameObject.SetActive(false);
			selectedItem.Reset();
			plate.transform.GetChild(pattyCount).gameObject.SetActive(true);
			pattyCount++;
			// The spoon is unlocked again only after the first two patties; the next-scene button
			// is offered after each one.
			if (pattyCount < 3) 
			{
				spoon.EnableDrag(true);
			}
			showHelp = false;
			LeanTween.delayedCall(0.25f, ()=> settingsButton.ShowNextButton("PattyFryScene", true));
		}
	}

	public void ItemOnTriggerExit (GameObject interactWith)
	{
		if (interactWith.name.Equals("Bowl")) 
		{
			selectedItem.GetComponent<Image>().sprite = selectedItem.origionalSprite;
		}
	}

	public void MeatballSqueezed ()
	{
		help.StopHelp();
		Vector2 scale = meatBall.transform.localScale;
		scale.y -= 0.03f;
		scale.x += 0.02f;
		meatBall.transform.localScale = scale;
		sfx.PlaySoundEffect(pattyTapSound);

		// Each tap takes 0.03 from y and adds 0.02 to x. From the reset size of 0.93, 0.93 - 11 ×
		// 0.03 = 0.60, so about eleven taps make a patty, allowing for float rounding. The scale
		// is reset before the next meatball.
		if (scale.y <= 0.6f) 
		{
			meatBall.SetActive(false);
			meatBall.transform.localScale = new Vector2(0.93f, 0.93f);
			patty.SetActive(true);
			Vector3 itemPos = patty.transform.position - new Vector3(0.5f, 0.5f, 0);
			Vector3 targetPos = plate.position - new Vector3(0.5f, 0.5f, 0);
			help.ShowHelp(itemPos, targetPos, 1f);
			showHelp = true;
		} 
		else 
		{
			help.ShowBlinkHelp(2);
		}
	}
}
