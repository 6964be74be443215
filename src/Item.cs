/*
 * Makes a UI image draggable and able to react to other objects while it is held. On pointer down
 * it swaps to a hold pose and sprite, lifts itself to the scene root so it draws above its old
 * siblings, adds a kinematic Rigidbody2D so trigger callbacks fire, and stops its idle animation.
 * Triggers against names in itemsToInteractWith are forwarded to the object named "SceneManager"
 * by SendMessage. On release it goes back to the parent, position, rotation and sprite recorded in
 * Awake, and restarts the idle animation. Awake must run before any drag, because it records the
 * pose that OnPointerUp and Reset restore.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Item : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{

	public enum AnimationType{Scale, Bounce, Wave, None};


	public Vector3 holdRotation;
	public bool useDefaultRotation;
	public Sprite holdSprite = null;

	private Vector3 offset;

	[HideInInspector]
	public Vector3 startPosition;

	[HideInInspector]
	public Vector3 startRotation;

	[HideInInspector]
	public Vector3 startScale;

	[HideInInspector]
	public Sprite origionalSprite;

	public bool canAnimate;
	public AnimationType animType;

	/// <summary>
	/// Saved at pointer down, together with siblingIndex, so release can put the item back in the
	/// same place in the hierarchy.
	/// </summary>
	private Transform startParent = null;
	private int siblingIndex;
	private Rigidbody2D rigidBody;

	private GameObject shadow;
	private GameObject frontImage;

	private bool isHoldingItem = false;
	private GameObject sceneManager;

	public List<string> itemsToInteractWith = new List<string>();
	public bool canDrag = true;

	void Awake()
	{
		sceneManager = GameObject.Find("SceneManager");
		if(transform.Find("Shadow"))
		{
			shadow = transform.Find("Shadow").gameObject;
		}

		// Position, rotation, scale and sprite are captured once here and act as the home pose
		// from then on.
		startPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;
		startRotation = gameObject.transform.localEulerAngles;

		startScale = gameObject.transform.localScale;
		origionalSprite = GetComponent<Image>().sprite;
		if(canAnimate) 
		{
			// Animate reschedules itself with Invoke, so this one call starts an attention loop that
			// runs until DoAnimate(false).
			Animate();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if(!canDrag)
		{
			return;
		}
		isHoldingItem = true;

		if(!useDefaultRotation)
		{
			transform.localEulerAngles = holdRotation;
		}

		// The idle animation may have left the item squashed, so the scale is restored before the
		// item is shown as held.
		transform.localScale = startScale;
		

		if(holdSprite != null)
		{
			GetComponent<Image>().sprite = holdSprite;
			GetComponent<Image>().SetNativeSize();

			if(shadow)
			{
				// Assumes a shadowed item has at least two children and that child 1 should show
				// the same hold sprite.
				Transform trans = transform.GetChild(1);
				trans.GetComponent<Image>().sprite = holdSprite;
				trans.GetComponent<Image>().SetNativeSize();
			}
		}

		

		startParent = transform.parent;
		siblingIndex = transform.GetSiblingIndex();

		transform.SetParent(transform.root);
		// childCount-2 places the item just below the last root child, above everything else.
		transform.SetSiblingIndex(transform.root.childCount-2);

		offset = new Vector3(startPosition.x, startPosition.y, 0) - Camera.main.ScreenToWorldPoint(Input.mousePosition);

		// Unity sends trigger messages only if one of the colliders has a Rigidbody2D. Kinematic
		// keeps physics from moving the item while it is dragged.
		rigidBody = gameObject.AddComponent<Rigidbody2D>();
		rigidBody.isKinematic = true;

		if(shadow)
		{
			LeanTween.cancel(shadow);
			shadow.SetActive(false);
		}
		// The scene manager needs the held item before any trigger message arrives, because it
		// checks what is held on enter.
		sceneManager.SendMessage("SetSelectedItem", this);

		LeanTween.cancel(gameObject.GetComponent<RectTransform>());
		// Cancelling the tweens and the pending Invoke together stops both the current cycle and
		// the next scheduled one.
		CancelInvoke("Animate");
	}

	public void OnDrag(PointerEventData eventData)
	{
		if(canDrag && isHoldingItem)
		{
			Vector3 tmpPos = Input.mousePosition;
			// Setting z to 100 places the world point 100 units in front of the camera. The item
			// tracks the pointer directly, so the grab point is not kept.
			tmpPos.z = 100f;
			transform.position = Camera.main.ScreenToWorldPoint(tmpPos);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		// The temporary body is removed on every pointer up, so triggers stop once the item is let
		// go.
		Destroy(rigidBody);
		if(canDrag && isHoldingItem)
		{
			isHoldingItem = false;
			// The parent is restored before anchoredPosition, because that position is relative to
			// the parent.
			transform.SetParent(startParent);
			GetComponent<RectTransform>().anchoredPosition = startPosition;
			transform.localEulerAngles = startRotation;
			transform.SetSiblingIndex(siblingIndex);

			if(shadow)
			{
				shadow.SetActive(true);
			}
			
			GetComponent<Image>().sprite = origionalSprite;
			GetComponent<Image>().SetNativeSize();

			if(shadow)
			{
				Transform trans = transform.GetChild(1);
				trans.GetComponent<Image>().sprite = origionalSprite;
				trans.GetComponent<Image>().SetNativeSize();
			}

			sceneManager.SendMessage("ItemReleased", this);

			if(canAnimate) 
			{
				Animate();
			}
		}
	}

	public void EnableDrag(bool flag)
	{
		canDrag = flag;
	}

	public void DoAnimate(bool flag)
	{
		canAnimate = flag;
		// Ends the running loop first, so turning it off stops it and turning it on starts only one.
		CancelInvoke("Animate");
		if(canAnimate) 
		{
			Animate();
		}
	}

	/// <summary>
	/// Restores the home pose and sprite the same way OnPointerUp does, but sends no message,
	/// leaves isHoldingItem alone and does not restart the animation.
	/// </summary>
	public void Reset()
	{
		Destroy(rigidBody);
		transform.SetParent(startParent);
		transform.SetSiblingIndex(siblingIndex);
		GetComponent<RectTransform>().anchoredPosition = startPosition;
		transform.localEulerAngles = startRotation;

		if(shadow)
		{
			shadow.SetActive(true);
		}

		GetComponent<Image>().sprite = origionalSprite;
		GetComponent<Image>().SetNativeSize();

		if(shadow)
		{
			Transform trans = transform.GetChild(1);
			trans.GetComponent<Image>().sprite = origionalSprite;
			trans.GetComponent<Image>().SetNativeSize();
		}
	}

	/// <summary>
	/// Plays one attention cycle, then schedules itself again after totalDelay. Type None returns
	/// before scheduling, so the loop ends there. Each variant waits about 2 s and then squashes
	/// the item. With tempScale 1 it goes to (1.1, 0.9), then (0.9, 1.1), each over 0.125 s, and
	/// back to (1, 1) over 0.15 s.
	/// </summary>
	void Animate()
	{
		if(animType == AnimationType.None)
		{
			return;
		}
		float tempTime = 0.125f;
		float amount = 0.1f;
		// The x scale is read on each call and used as the rest size for both axes.
		float tempScale = transform.localScale.x;

		float totalDelay = 0f;

		if(animType == AnimationType.Scale)
		{
			LTSeq seq = LeanTween.sequence();
			seq.append(2f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale + amount, tempScale - amount), tempTime));
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale - amount, tempScale + amount), tempTime));
			seq.append(0.1f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale, tempScale), 0.15f));

			totalDelay = seq.totalDelay;
		}
		else if(animType == AnimationType.Bounce)
		{
			LTSeq seq = LeanTween.sequence();
			seq.append(2f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale + amount, tempScale - amount), tempTime));
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale - amount, tempScale + amount), tempTime));
			seq.append(0.1f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale, tempScale), 0.15f));
			seq.append(0f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale + amount, tempScale - amount), tempTime));
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale - amount, tempScale + amount), tempTime));
			seq.append(0.1f);
			seq.append( LeanTween.scale(gameObject, new Vector2(tempScale, tempScale), 0.15f));

			totalDelay = seq.totalDelay;

			// Runs alongside the squashes. At 2.1 s it lifts the item 60 local units while the
			// shadow drops 40 and shrinks to 0.8, then both return. Target heights are fixed when
			// Animate runs.
			LTSeq bounceSeq = LeanTween.sequence();
			bounceSeq.append(2.1f);
			bounceSeq.append(()=>{
				if(shadow)
				{
					LeanTween.moveLocalY(shadow, shadow.transform.localPosition.y-40f, 0.1f);
					LeanTween.scale(shadow, new Vector2(0.8f, 0.8f), 0.1f);
				}
			});
			bounceSeq.append(LeanTween.moveLocalY(gameObject, transform.localPosition.y+60f, 0.1f));
			bounceSeq.append(0.1f);
			bounceSeq.append(()=>{
				if(shadow)
				{
					LeanTween.moveLocalY(shadow, shadow.transform.localPosition.y+40f, 0.1f);
					LeanTween.scale(shadow, Vector2.one, 0.1f);
				}
			});
			bounceSeq.append(LeanTween.moveLocalY(gameObject, transform.localPosition.y, 0.1f));
			bounceSeq.append(0.2f);

		}
		else if(animType == AnimationType.Wave)
		{
			LTSeq seq = LeanTween.sequence();
			seq.append(2f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale + amount, tempScale - amount), tempTime));
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale - amount, tempScale + amount), tempTime));
			seq.append(0.1f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale, tempScale), 0.15f));
			seq.append(1.2f);
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale - amount, tempScale + amount), tempTime));
			seq.append(LeanTween.scale(gameObject, new Vector2(tempScale + amount, tempScale - amount), tempTime));
			seq.append(0.1f);
			seq.append( LeanTween.scale(gameObject, new Vector2(tempScale, tempScale), 0.15f));

			// Hides the shadow and raises the item 60 units for 1.6 s, then lowers it and shows
			// the shadow again.
			LTSeq waveSeq = LeanTween.sequence();
			waveSeq.append(2.1f);
			waveSeq.append(()=>{
				
				if(shadow)
				{
					shadow.SetActive(false);
				}
				
			});
			waveSeq.append(LeanTween.moveLocalY(gameObject, transform.localPosition.y+60f, 0.1f));
			waveSeq.append(1.6f);
			waveSeq.append(LeanTween.moveLocalY(gameObject, transform.localPosition.y, 0.1f));
			waveSeq.append(()=>{
				if(shadow)
				{
					shadow.SetActive(true);
				}
			});




			LTSeq rotateSeq = LeanTween.sequence();
			// Starts at 2.25 + 0.125 = 2.375 s. It runs eight 0.15 s turns (15°, 0, -15°, 0,
			// twice), which is 1.2 s of wobble.
			rotateSeq.append(2.25f + tempTime);
			rotateSeq.append(()=>{
				LTSeq tempSeq = LeanTween.sequence();
				tempSeq.append(LeanTween.rotateZ(gameObject, 15f, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, 0, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, -15f, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, 0, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, 15f, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, 0, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, -15f, 0.15f));
				tempSeq.append(LeanTween.rotateZ(gameObject, 0, 0.15f));
			});

			// The wave loop waits for the wave sequence's accumulated delay plus a 2 s gap.
			totalDelay = waveSeq.totalDelay+2f;

		}
		Invoke("Animate", totalDelay);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		// Colliders are matched by object name. The other object, not this item, is passed to the
		// scene manager.
		if(itemsToInteractWith.Contains(collider.name))
		{
			sceneManager.SendMessage("ItemOnTriggerEnter", collider.gameObject);
		}
	}

	void OnTriggerExit2D(Collider2D collider)
	{
		if(itemsToInteractWith.Contains(collider.name))
		{
			sceneManager.SendMessage("ItemOnTriggerExit", collider.gameObject);
		}
	}

	void OnTriggerStay2D(Collider2D collider)
	{
		
	}
}
