/*
 * Runs the frying step for up to three patties as a fixed chain. The stove switch lights the flame
 * and slides the pan in, and oil dragged to the pan is poured. A raw patty dragged to the pan
 * cooks for pattyFryTime, the spatula flips it for a second timed side, and the cooked patty
 * dragged to the plate fills the next slot. Each stage ends by enabling drag on the next item and
 * pointing the help hand at its target. ItemOnTriggerEnter picks the stage from the selected item
 * and the object it touched.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PattyFryScene : MonoBehaviour 
{
	public Item oil;
	public Transform rawPattiesPlate;
	public Transform friedPattiesPlate;
	public Item spatula;
	public Transform stove;
	public Transform pan;
	public GameObject panPattyPrefab;
	private GameObject panPatty;
	public GameObject progressBar;
	public GameObject progressBarFiller;
	public Help help;

	[Header("Sounds")]
	public AudioClip itemPickSound;
	public AudioClip itemDropSound;
	public AudioClip switchSound;
	public AudioClip stoveSound;
	public AudioClip oilSound;
	public AudioClip pattyPutSound;
	public AudioClip frySound;
	private Item selectedItem;

	private bool showHelp = false;
	private int pattyCount = 0;
	private Sfx sfx;
	/// <summary>
	/// Seconds each side cooks; this value also times the progress bar, the oil fade and the
	/// uncooked fade.
	/// </summary>
	float pattyFryTime = 6f;

	[Header("Others")]
	public SettingsButton settingsButton;

	void Start ()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
		help.ShowBlinkHelp(0.25f);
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
		if (showHelp) 
		{
			help.ShowHelp(1);
		}
	}

	public void ItemOnTriggerEnter (GameObject interactWith)
	{
		// The oil and the spatula are matched by reference, the raw patty by name, and the cooked
		// patty by the Item on panPatty. panPatty is null until the first patty goes in.
		if (selectedItem == oil && interactWith.name.Equals("Pan")) 
		{
			PourOil ();
		} 
		else if(selectedItem.name.Equals("Patty") && interactWith.name.Equals("Pan"))
		{
			PutPattyInPan();
		}
		else if(selectedItem == spatula && interactWith.name.Equals("Patty In Pan"))
		{
			FlipPatty();
		}
		else if (panPatty != null && selectedItem == panPatty.GetComponent<Item>() && interactWith == friedPattiesPlate.gameObject) {
			PutFriedPattyInPlate();
		}
	}

	public void ItemOnTriggerExit (GameObject interactWith)
	{
		if (interactWith.name.Equals("Bowl")) 
		{
			selectedItem.GetComponent<Image>().sprite = selectedItem.origionalSprite;
		}
	}

	public void PowerButtonClicked (Button button)
	{
		sfx.PlaySoundEffect(switchSound);
		// The stove hum fades in and loops; PourOil later restarts it after the pour sound.
		sfx.PlaySoundEffectFade(stoveSound, 0,1,2,true);
		help.StopHelp();
		button.enabled = false;
		float time = 0.35f;
		LeanTween.rotateZ(button.gameObject, -90, time);
		// The knob turns for 0.35 s, the flame starts fading in at 0.35 s and the light appears at
		// 0.45 s. The pan slides in only after the 3 s flame fade, and then the oil becomes
		// draggable.
		LeanTween.delayedCall(time + 0.1f, ()=>
		{
			stove.Find("Light").gameObject.SetActive(true);
		});
		GameObject flame = stove.Find("Flame").gameObject;
		LeanTween.delayedCall(time, ()=>
		{
			LTSeq seq = LeanTween.sequence();
			seq.append(LeanTween.alpha(flame.GetComponent<RectTransform>(), 1f, 3f).setFrom(0));
			seq.append(LeanTween.moveLocalX(pan.gameObject, 51, 1f).setOnComplete(()=>
			{
				Vector3 itemPos = oil.transform.position - new Vector3(0.5f, 0.5f, 0);
				Vector3 targetPos = transform.TransformVector(new Vector3(-74, 150, 0));
				targetPos.z = oil.transform.position.z;
				help.ShowHelp(itemPos, targetPos, 1f);
				oil.EnableDrag(true);
			}));
		});
	}

	void PourOil ()
	{
		oil.EnableDrag(false);
		// Parenting the oil to the pan makes its fixed local position and tilt relative to the
		// pan.
		oil.transform.SetParent(pan);
		oil.transform.localPosition = new Vector2(166,250);
		LeanTween.rotateZ(oil.gameObject, 80, 0.65f).setDelay(0.1f).setOnComplete(()=>
		{
			ParticleSystem particles = oil.transform.GetChild(0).GetComponent<ParticleSystem>();
			particles.Play();
			GameObject oilImage = pan.Find("Oil").gameObject;
			// After a 0.4 s delay the oil image grows over 5 s and fades in over 6 s. The
			// completion of the longer fade ends the pour and hands over to the top raw patty,
			// which is the plate's last child.
			LeanTween.scale(oilImage, Vector3.one, 5).setDelay(0.4f).setOnStart(()=>
			{
				sfx.PlaySoundEffect(oilSound, true);
			});
			LeanTween.alpha(oilImage.GetComponent<RectTransform>(), 1f, 6f).setFrom(0).setDelay(0.4f).setOnComplete(()=>
			{
				oil.Reset();
				sfx.StopSoundEffect();
				sfx.PlaySoundEffect(stoveSound, true);
				Transform patty = rawPattiesPlate.GetChild(rawPattiesPlate.childCount - 1);
				patty.GetComponent<Item>().EnableDrag(true);
				Vector3 itemPos = patty.transform.position - new Vector3(0.5f, 0.5f, 0);
				Vector3 targetPos = transform.TransformVector(new Vector3(-74, 150, 0));
				targetPos.z = oil.transform.position.z;
				help.ShowHelp(itemPos, targetPos, 1f);
			});
		});
	}

	void PutPattyInPan ()
	{
		Destroy(selectedItem.gameObject);	
		selectedItem = null;
		sfx.StopSoundEffect();
		sfx.PlaySoundEffect(pattyPutSound);
		sfx.PlaySoundEffectFade(frySound, 0,1,1,true);
		// Instantiate adds a (Clone) suffix to the name, so the prefab's name is restored for the
		// name checks in ItemOnTriggerEnter. The clone also gets the prefab's parent and local
		// position.
		panPatty = Instantiate(panPattyPrefab, panPattyPrefab.transform.position, panPattyPrefab.transform.rotation);
		panPatty.transform.SetParent(panPattyPrefab.transform.parent, false);
		panPatty.name = panPattyPrefab.name;
		panPatty.transform.localPosition = panPattyPrefab.transform.localPosition;
		panPatty.SetActive(true);
		// The uncooked image, the first child of the first child, fades to full alpha over
		// pattyFryTime; when that fade completes the side is done and the spatula is unlocked.
		Transform unCooked = panPatty.transform.GetChild(0).GetChild(0);
		LeanTween.alpha(unCooked.GetComponent<RectTransform>(), 1f, pattyFryTime).setOnComplete(()=>
		{
			Vector3 itemPos = spatula.transform.position - new Vector3(0.5f,0.5f,0);
			Vector3 targetPos = panPatty.transform.position - new Vector3(0.5f,0.5f,0);
			help.ShowHelp(itemPos, targetPos, 1f);
			spatula.EnableDrag(true);
		});
		progressBar.SetActive(true);
		LeanTween.moveLocalX(progressBarFiller, 0, pattyFryTime);
	}

	void FlipPatty ()
	{
		spatula.EnableDrag(false);
		spatula.Reset();
		// Rotating to 90 on X turns the patty edge-on. Moving child 0 to the end draws it over the
		// other side, so after rotating back the other face shows and the new child 0 becomes the
		// side that cooks next.
		LeanTween.rotateX(panPatty, 90, 0.25f).setOnComplete(()=>
		{
			Transform patty = panPatty.transform.GetChild(0);
			patty.SetAsLastSibling();
			LeanTween.rotateX(panPatty, 0, 0.25f);

			Transform unCooked = panPatty.transform.GetChild(0).GetChild(0);
			LeanTween.alpha(unCooked.GetComponent<RectTransform>(), 1f, pattyFryTime).setOnComplete(()=>
			{
				Vector3 itemPos = panPatty.transform.position - new Vector3(0.5f, 0.5f, 0);
				Vector3 targetPos = friedPattiesPlate.transform.position - new Vector3(0.5f, 0.5f, 0);
				help.ShowHelp(itemPos, targetPos, 1f);
				// SendMessage calls EnableDrag(true) on the patty clone's components.
				panPatty.SendMessage("EnableDrag", true);
				Transform oilTr = pan.Find("Oil");
				oilTr.localScale = Vector3.zero;
				sfx.PlaySoundEffect(pattyPutSound);

			}).setDelay(0.25f);
		});
		// While the second side cooks the oil fades out, and the bar restarts from x -300 and
		// moves to 0 over the same time.
		GameObject oilImage = pan.Find("Oil").gameObject;
		LeanTween.alpha(oilImage.GetComponent<RectTransform>(), 0f, pattyFryTime);
		progressBarFiller.transform.localPosition = new Vector2(-300, 0);
		progressBar.SetActive(true);
		LeanTween.moveLocalX(progressBarFiller.gameObject, 0, pattyFryTime);
	}

	void PutFriedPattyInPlate ()
	{
		Destroy(panPatty);
		sfx.StopSoundEffect();
		sfx.PlaySoundEffect(pattyPutSound);
		// Reveals the next plate slot. Oil is unlocked again only after patties one and two, which
		// starts another round, while the next-scene button is offered after every patty.
		friedPattiesPlate.GetChild(pattyCount).gameObject.SetActive(true);
		pattyCount++;
		if (pattyCount < 3) 
		{
			oil.EnableDrag(true);
		}
		LeanTween.delayedCall(0.25f, ()=> settingsButton.ShowNextButton("BurgerDecorationScene", true));
		progressBarFiller.transform.localPosition = new Vector2(-300, 0);
		progressBar.SetActive(false);
	}

}
