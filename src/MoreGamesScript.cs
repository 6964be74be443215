/*
 * Drives a more-games panel: it opens store or per-game links with a button sound, slides the
 * panel away on close, and cycles the button's icon once a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGamesScript : MonoBehaviour 
{
	public GameObject moreGamesUI;
	public RectTransform scroll;
	public Image moregamesImage;
	public Sprite[] icons;
	private Vector2 scrollRectPos;
	private int iconSprNum = 0;
	private Sfx sfx;
	// Use this for initialization
	void Start () 
	{
		scrollRectPos = scroll.anchoredPosition;
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
		InvokeRepeating("ChangeButtonIcon", 1f, 1f);
	}

	public void MoreGamesClicked ()
	{
		sfx.PlayButtonSound();
		Application.OpenURL("https://play.google.com/store/search?q=pub:Example%20Publisher");
	}

	public void GameClicked(string link)
	{
		sfx.PlayButtonSound();
		Application.OpenURL(link);
	}

	public void CloseClicked ()
	{
		sfx.PlayButtonSound();
		// The panel slides to y -950, and only then is it hidden and the scroll reset to the
		// position saved in Start.
		LeanTween.moveLocalY(moreGamesUI, -950, 0.5f).setEaseOutExpo().setOnComplete(()=>
		{
			moreGamesUI.SetActive(false);
			scroll.anchoredPosition = scrollRectPos;
		});
	}

	void ChangeButtonIcon ()
	{
		// The index wraps around: with three icons it goes 1, 2, 0, 1. At least one sprite is
		// needed, because index 0 is read even when the array is empty.
		if (iconSprNum < icons.Length - 1) {
			iconSprNum++;
		} else {
			iconSprNum = 0;
		}
		moregamesImage.sprite = icons[iconSprNum];
	}

}
