/*
 * Drags a UI object with the pointer, keeping the offset between the grab point and the object's
 * position. It lifts the object to the scene root while held and snaps it back to its start parent
 * and position on release. The static itemBeingDragged holds whichever instance is held, or null.
 * Update logs p's bounds and its own renderer bounds every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Item1 : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler 
{
	public Image[] itemsToCollideWith;

	public static GameObject itemBeingDragged;
	private Vector2 offset;
	private Vector2 startPosition;
	private Transform startParent;
	private Sprite _sprite;

	public Renderer p;
	private Renderer renderer;

	

	void Start()
	{
		renderer = GetComponent<Renderer>();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		itemBeingDragged = gameObject;

		startPosition = transform.position;
		startParent = transform.parent;

		offset = startPosition - eventData.position;
		transform.SetParent(transform.root);

	}

	public void OnDrag(PointerEventData eventData)
	{
		transform.position = eventData.position + offset;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		itemBeingDragged = null;
		transform.SetParent(startParent);
		transform.position = startPosition;
	}

	void Update()
	{
		print(p.bounds +"    "+ renderer.bounds);
	}
}
