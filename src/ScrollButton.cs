/*
 * Button that plays a press animation on click, and lets code trigger the same click and animation
 * through ItemClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ScrollButton : Button
{
	bool didScroll;
	public override void OnPointerClick(PointerEventData eventData)
	{
		Animate();
		base.OnPointerClick(eventData);
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		didScroll = eventData.dragging;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		didScroll = eventData.dragging;
	}

	/// <summary>
	/// Empty override, so the base exit handling does not run.
	/// </summary>
	public override void OnPointerExit(PointerEventData eventData)
	{
	}

	void Animate()
	{
		LTSeq sequence = LeanTween.sequence(true);

		// Shrinks to 0.85 over 0.1s, pauses 0.05s, then returns to full size with an overshoot
		// ease.
		sequence.append(LeanTween.scale(gameObject, new Vector3(0.85f, 0.85f, 0.85f), 0.1f));
		sequence.append(0.05f);
		sequence.append(LeanTween.scale(gameObject, Vector3.one, 0.1f).setEaseOutBack());
	}

	public void ItemClick()
	{
		Animate();
		gameObject.GetComponent<Button>().onClick.Invoke();
	}
}
