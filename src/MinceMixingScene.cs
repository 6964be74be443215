/*
 * Runs the mince-mixing step as a drag-and-drop sequence. The dragged Item reports pick-up,
 * release and trigger contacts to this script. Each ingredient dropped on the Bowl plays its own
 * LeanTween animation and reveals its bowl image. After a delay matched to that animation, the
 * next entry in ingredients is unlocked, so ingredients are taken strictly in list order. Once the
 * spoon is in the bowl, repeated IsMixing calls advance a progress bar and swap the mixture sprite
 * through six frames, and then the next-scene button appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class MinceMixingScene : MonoBehaviour
{
	public GameObject mince;
	public Image minceWithSpices;
	public Image spoonImage;
	public Sprite spoonInBowl;
	public GameObject progressBar;
	public RectTransform progressBarFiller;
	public Help help;

	[Header("Sounds")]
	public AudioClip itemPickSound;
	public AudioClip itemDropSound;
	public AudioClip onionGarlicSound;
	public AudioClip saltPepperSound;
	public AudioClip sauceSound;
	public AudioClip mixingSound;
	private Item selectedItem;
	private int helpHandAnimation = 0;

	/// <summary>
	/// Counts IsMixing calls since the last mixture sprite change.
	/// </summary>
	private int frameCount = 0;
	/// <summary>
	/// Number of mixture sprites shown so far, from 0 to 6; reaching 6 ends the scene.
	/// </summary>
	private int mixtureFrameNum = 0;
	private bool isSpoonInBowl = false;
	/// <summary>
	/// Cleared by the first completed ingredient, so the release hint stops for the rest of the
	/// scene.
	/// </summary>
	private bool showHelp = true;

	private Transform ingrediet;
	/// <summary>
	/// How many ingredients have been completed; it is also the index in ingredients of the one to
	/// unlock next.
	/// </summary>
	private int ingredietCount = 0;
	private Sfx sfx;

	[Header("Others")]
	public SettingsButton settingsButton;
	public List<GameObject> ingredients = new List<GameObject>();
	/// <summary>
	/// Read from the front: onion, garlic, salt and pepper each take element 0 and remove it, so
	/// its order must match the order of ingredients.
	/// </summary>
	public List<GameObject> inBowlIgredients = new List<GameObject>();

	 void Start()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
		// The hint hand starts at the first ingredient's position shifted by (35,24) in that
		// object's local space. TransformVector applies the object's rotation and scale, so the
		// offset follows its on-screen size.
		ingrediet = ingredients[0].transform;
		Vector3 pos = ingrediet.position;
		Vector3 dis = new Vector3(35,24,0);
		dis = ingrediet.TransformVector(dis);
		pos-=dis;
		Vector3 targetPos = mince.transform.position;
		help.ShowHelp(pos ,targetPos, 2f);
	}

	public void SetSelectedItem (Item item)
	{
		sfx.PlaySoundEffect(itemPickSound);
		selectedItem = item;
		help.StopHelp();
	}
		
	public void ItemReleased (Item item)
	{
		// While in the bowl the spoon plays a looping mixing sound, so releasing it stops that
		// loop before the drop sound plays.
		if (selectedItem.name.Equals("Spoon")) 
		{
			sfx.StopSoundEffect();
		}
		sfx.PlaySoundEffect(itemDropSound);

		if (showHelp) {
			help.ShowHelp(2);
		}
	}

	public void ItemOnTriggerEnter (GameObject interactWith)
	{
		help.StopHelp();
		bool done = false;
		// Only the Bowl counts as a target; each branch checks the selected item's name, and
		// dropping anywhere else changes nothing.
		if (selectedItem.name.Equals("Onion") || selectedItem.name.Equals("Garlic"))
		{
			if (interactWith.name.Equals("Bowl")) 
			{
				sfx.PlaySoundEffect(onionGarlicSound);
				selectedItem.gameObject.SetActive(false);
				// Element 0 is the bowl image for this ingredient; removing it moves the next one
				// to the front.
				GameObject inBowlIng = inBowlIgredients[0];
				inBowlIng.SetActive(true);
				inBowlIgredients.Remove(inBowlIng);
				done = true;
			}
		} 
		else if (selectedItem.name.Equals("Salt") || selectedItem.name.Equals("Pepper"))
		{
			if (interactWith.name.Equals("Bowl")) 
			{
				
				float rotation = 123;
				float time = 0.45f;
				ParticleSystem particles = selectedItem.transform.Find("Particles").GetComponent<ParticleSystem>();
				GameObject inBowlIng = inBowlIgredients[0];
				inBowlIgredients.Remove(inBowlIng);
				// These are local positions for the shaker: it moves over the bowl, tilts, and
				// then shakes to (36,-23) further and back twice through the ping-pong loop.
				Vector2 targetPos =new Vector2(-197,63.5f);
				LTSeq sequence = LeanTween.sequence();
				sequence.append(LeanTween.moveLocal(selectedItem.gameObject,targetPos,0.25f));
				sequence.append(0.1f);
				sequence.append(LeanTween.rotateZ(selectedItem.gameObject,-rotation,time));
				sequence.append(0.1f);
				sequence.append(LeanTween.moveLocal(selectedItem.gameObject,targetPos + new Vector2(36,-23),0.25f).setLoopPingPong(2));
				// A second sequence runs in parallel and times the effects against the shaker. It
				// plays particles and sound at 1.1 s and again at 1.6 s, when the bowl image also
				// fades in over 0.55 s after a 0.3 s delay; the shaker is reset one second later.
				LTSeq seq = LeanTween.sequence();
				seq.append(1.1f);
				seq.append(()=>{
					particles.Play();
					sfx.PlaySoundEffect(saltPepperSound);
				});
				seq.append(0.5f);
				seq.append(()=>{
					particles.Play();
					sfx.PlaySoundEffect(saltPepperSound);
					inBowlIng.SetActive(true);
					LeanTween.alpha(inBowlIng.GetComponent<RectTransform>(), 1f, 0.55f).setFrom(0).setDelay(0.3f);
				});
				seq.append(LeanTween.delayedCall(1f,selectedItem.Reset));
				done = true;
			}
		}
		else if (selectedItem.name.Equals("Soya sauce"))
		{
			if (interactWith.name.Equals("Bowl")) 
			{
				float rotation = 123;
				float time = 0.45f;
				ParticleSystem particles = selectedItem.transform.Find("Particles").GetComponent<ParticleSystem>();
				GameObject inBowlIng = inBowlIgredients[0];
				// Soya sauce tilts the other way (positive rotation) at a different spot, and its
				// bowl image grows from zero over 3.3 s instead of fading in.
				Vector2 targetPos = new Vector2(100,49);
				LTSeq sequence = LeanTween.sequence();
				sequence.append(LeanTween.moveLocal(selectedItem.gameObject,targetPos,0.25f));
				sequence.append(0.1f);
				sequence.append(LeanTween.rotateZ(selectedItem.gameObject,rotation,time));
				sequence.append(()=>{
					particles.Play();
					sfx.PlaySoundEffect(sauceSound);
				});
				sequence.append(0.65f);
				sequence.append(()=>{
					inBowlIng.SetActive(true);
					LeanTween.scale(inBowlIng, Vector3.one, 3.3f).setFrom(0f);
				});
				sequence.append(LeanTween.delayedCall(4f,selectedItem.Reset));
				// The mince object is hidden at the same moment the bottle is reset.
				sequence.append(LeanTween.delayedCall(4f, () => 
				{
					mince.SetActive(false);
				}));
				done = true;
			}
		}
		else if (selectedItem.name.Equals("Spoon"))
		{
			if (interactWith.name.Equals("Bowl")) 
			{
				// Passing true makes the mixing sound loop until ItemOnTriggerExit or ItemReleased
				// stops it. This branch never sets done, so the spoon is not counted as an
				// ingredient.
				sfx.PlaySoundEffect(mixingSound, true);
				isSpoonInBowl = true;
				spoonImage.sprite = spoonInBowl;
			}
		}
			
		if (done) 
		{
			ingredietCount++;
			if (selectedItem) 
			{
				selectedItem.EnableDrag(false);
				selectedItem.DoAnimate(false);
			}
			showHelp = false;
			// Unlocking waits for the animation to finish: 0 s for onion or garlic, 1.5 s for salt
			// or pepper, and 5.75 s for soya sauce.
			if (ingredietCount < ingredients.Count) 
			{
				float delayTime = 0;
				if (selectedItem.name.Equals("Salt") || selectedItem.name.Equals("Pepper")) 
				{
					delayTime = 1.5f;
				}
				else if (selectedItem.name.Equals("Soya sauce"))
				{
					delayTime = 5.75f;
				}
				// The lambda reads the selectedItem field when it fires, not when it is scheduled,
				// so the soya-sauce check sees whichever item is selected at that moment.
				LeanTween.delayedCall(delayTime, () => 
				{
					Item item = ingredients[ingredietCount].GetComponent<Item>();
					item.EnableDrag(true);
					item.DoAnimate(true);
					if (selectedItem.name.Equals("Soya sauce")) 
					{
						progressBar.SetActive(true);
					}

				});
			}
		}
	}
		
	/// <summary>
	/// Lifting the spoon out stops mixing progress, restores its held sprite at native size and
	/// stops the looping sound.
	/// </summary>
	public void ItemOnTriggerExit (GameObject interactWith)
	{
		if (selectedItem.name.Equals("Spoon")) {
			if (interactWith.name.Equals("Bowl")) 
			{
				isSpoonInBowl = false;
				spoonImage.sprite = selectedItem.holdSprite;
				spoonImage.SetNativeSize();
				sfx.StopSoundEffect();
			}
		}
	}

	/// <summary>
	/// Must be called repeatedly while the spoon moves. Each call made while the spoon is in the
	/// bowl moves the filler 1 unit right. The check runs before the increment, so the first sprite
	/// change comes on call 51, each later one 50 calls after it, and the sixth on call 301.
	/// </summary>
	public void IsMixing ()
	{
		if (!isSpoonInBowl) 
		{
			return;
		}

		if (frameCount == 50) 
		{
			ChangeMixtureTexture();
			frameCount = 0;
		}

		frameCount++;
		progressBarFiller.anchoredPosition += new Vector2(1,0);
	}

	/// <summary>
	/// Loads sprites named 1 to 6 in order from that Resources path. After frame 6 it hides the
	/// bar, locks and resets the spoon, stops the loop and schedules DoneMixing by name 0.75 s
	/// later.
	/// </summary>
	void ChangeMixtureTexture ()
	{
		if (mixtureFrameNum < 6) 
		{
			mixtureFrameNum++;
			minceWithSpices.sprite = Resources.Load<Sprite>("GameImages/MinceMixingScene/Mixing Animation/" + mixtureFrameNum);
		} 

		if (mixtureFrameNum == 6) 
		{
			progressBar.SetActive(false);
			selectedItem.EnableDrag(false);
			selectedItem.DoAnimate(false);
			selectedItem.Reset();
			sfx.StopSoundEffect();
			Invoke("DoneMixing", 0.75f);
		}
	}

	void DoneMixing ()
	{
		settingsButton.ShowNextButton("PattyMakingScene", true);
	}
}
