/*
 * Stacks copies of the patty under burger while keeping the bun top image as the burger's last
 * child and raising it above the newest patty. Each add puts one entry on lastItemPos and one on
 * bunTopPos, and each undo removes one from both, so the two stay in step. Finishing detaches the
 * burger, hides its plate and keeps it alive across the next scene load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BurgerDecorationScene : MonoBehaviour {

	public Transform burger;
	public GameObject patty;
	public DecorationItem bunsItem;
	public Image bunTop;
	public GameObject buttonsBlocker;

	[Header ("Sounds")]
	public AudioClip pattySound;
	public AudioClip undoSound;

	private Sfx sfx;

	private DecorationItem selectedItem;
	private int lastItemIndex = 1;
	private List<Vector2> lastItemPos = new List<Vector2>();
	private Stack<Vector2> bunTopPos = new Stack<Vector2>();

	[Header ("Others")]
	public SettingsButton settingsButton;

	private AdsManager adsManager;

	void Start () {
		Vector2 bunTopStartPos = new Vector3 (0, 104, 0);
		// Seeds the first stacking base, so the first patty added through SetPosition(50) lands at
		// y 154.
		lastItemPos.Add (bunTopStartPos);

		sfx = GameObject.Find ("Sfx").GetComponent<Sfx> ();
		settingsButton.ShowNextButton ("SelectionScene", false);
		settingsButton.nextButton.SetActive (false);

		// Picking a bun sub-item also swaps the top half to the matching "N Top" sprite.
		bunsItem.additionalEvent.AddListener (() => {
			ApplySubItem (bunsItem.selectedSubItemNum);
		});

		if (GameObject.Find ("AdsManager")) {
			adsManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();
			adsManager.ShowAdmobInterstitial ();
		}
	}

	public void ApplySubItem (int num) {

		Sprite subItemSprite = Resources.Load<Sprite>("GameImages/BurgerDecorationScene/Buns/Images/" + num + " Top");
		bunTop.sprite = subItemSprite;
	}

	public void SetPosition (float yOffset) {

		int burgerChildCount = burger.childCount;
		// Called right after a new patty is parented, so the last child is that patty and not the
		// bun top.
		Transform burgerChild = burger.GetChild(burgerChildCount - 1);

		Vector2 currPos = lastItemPos [lastItemPos.Count - 1];
		currPos.x = burgerChild.localPosition.x;
		currPos.y += yOffset;
		burgerChild.localPosition = currPos;

		bunTop.transform.SetAsLastSibling ();
		lastItemIndex = burgerChild.GetSiblingIndex ();

		lastItemPos.Add (burgerChild.localPosition);
		bunTopPos.Push (bunTop.transform.localPosition);

		Vector2 bunTopTargetPos = bunTop.transform.localPosition;
		// Example: a patty at y 154 with height 80 gives a target of 134; the bun top only ever
		// moves up, never down.
		bunTopTargetPos.y = burgerChild.localPosition.y - (burgerChild.GetComponent<RectTransform> ().sizeDelta.y / 4);
		if (bunTopTargetPos.y > bunTop.transform.localPosition.y) {
			bunTop.transform.localPosition = bunTopTargetPos;
		}

		// Past y 438 the blocker shows, and AddPattyClicked then refuses more patties until an
		// undo hides it again.
		if (bunTopTargetPos.y > 438) {
			buttonsBlocker.SetActive (true);
		}

		bunTopTargetPos = burger.TransformPoint (bunTopTargetPos);
	}

	public void AddPattyClicked () {
		if (buttonsBlocker.activeSelf) {
			return;
		}

		sfx.PlaySoundEffect (pattySound);

		GameObject newPatty = Instantiate(patty);

		newPatty.transform.SetParent(burger, false);
		newPatty.transform.position = patty.transform.position;

		newPatty.SetActive (true);
		SetPosition (50);
	}

	public void UndoClicked () {
		if (burger.childCount == 7) {
			return;
		}

		sfx.PlaySoundEffect (undoSound);

		lastItemPos.RemoveAt (lastItemPos.Count - 1);

		int burgerChildCount = burger.childCount;
		int lastItemIndexToRemove = 1;
		if (burgerChildCount > 8) {
			lastItemIndexToRemove = burgerChildCount - 2;
		}

		// The bun top is kept as the last child, so the second-to-last child is the newest patty.
		Destroy (burger.GetChild (burger.childCount - 2).gameObject);
		lastItemIndex = lastItemIndexToRemove;

		Vector2 newBunPos = bunTopPos.Pop ();
		bunTop.transform.localPosition = newBunPos;

		buttonsBlocker.SetActive (false);
	}

	public void DoneClicked () {
		burger.transform.SetParent (null);
		burger.name = "Final Burger";

		burger.transform.Find ("Plate").gameObject.SetActive (false);

		DontDestroyOnLoad (burger.gameObject);

		settingsButton.NextClicked ();
	}
}
