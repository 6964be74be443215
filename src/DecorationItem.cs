using UnityEngine;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// Burger part with a grid of numbered sub-items; each sub-item's image is loaded from
/// resourcesPath + folderName + "/Images/" + its number.
/// </summary>
public class DecorationItem : MonoBehaviour {

	public string itemName;						//Item's name
	public int itemCode;						//Item's code
	public int subItemsCount;					//Sub-items' count
	public bool isReplaceable;					//Replaceable means the next item will replace the selected sub-item
	public bool canUndo;
	public string folderName;					//Folder to get items from
	public string resourcesPath;				//Path in resources
	public Transform subItemsGrid;
	public GameObject gridElement;
	public GameObject respectiveItem;
	public bool showOnStart;

	/* Sound */
	public AudioClip itemSound;
	public AudioClip subItemSound;
	public AudioClip undoSound;

	private Sfx sfx;

	[HideInInspector]
	public int selectedSubItemNum;
	public UnityEngine.Events.UnityEvent additionalEvent = new UnityEngine.Events.UnityEvent ();

	/* Sub items grid position */
	private Vector2 subItemsGridPos;
	/* First sub-item this item put in the grid */
	private GameObject firstSubItem;

	void Start (){
		sfx = GameObject.Find ("Sfx").GetComponent<Sfx> ();

		GetComponent<Button> ().onClick.AddListener (() => {
			ShowSubItems ();
		});

		subItemsGridPos = subItemsGrid.GetComponent<RectTransform> ().anchoredPosition;
		if (showOnStart) {
			ShowSubItems ();
		}
	}

	/* Apply selected item */
	public void ApplyItem (int num) {

		// Picking the same sub-item again is ignored only for replaceable items; stacking items
		// add a copy each time.
		if (selectedSubItemNum == num && isReplaceable) {
			return;
		}

		selectedSubItemNum = num;

		if (isReplaceable) {

			sfx.PlaySoundEffect (subItemSound);
			Sprite itemSprite = Resources.Load<Sprite>(resourcesPath + folderName + "/Images/" + num);
			respectiveItem.GetComponent<Image>().sprite = itemSprite;
			respectiveItem.SetActive (true);
		
		} else {

			Transform itemsGrid = respectiveItem.transform.parent;
			// With canUndo, sub-item 1 removes the newest stacked copy instead of adding one, and
			// it never removes the last child.
			if (num == 1 && canUndo) {

				sfx.PlaySoundEffect (undoSound);
				if (itemsGrid.childCount > 1) {
					Destroy (itemsGrid.GetChild (itemsGrid.childCount - 1).gameObject);
				}
			
			} else {

				sfx.PlaySoundEffect (subItemSound);
				// The hidden respectiveItem is the template; copies keep its world position and
				// only change their sprite.
				GameObject newItem = Instantiate (respectiveItem);
				newItem.transform.SetParent (itemsGrid, false);
				newItem.transform.position = respectiveItem.transform.position;
				newItem.SetActive (true);

				Sprite itemSprite = Resources.Load<Sprite>(resourcesPath + folderName + "/Images/" + num);
				newItem.GetComponent<Image>().sprite = itemSprite;
				newItem.GetComponent<Image>().SetNativeSize ();
			}
		}

		// Runs after every pick, including undo, so listeners read the updated selectedSubItemNum.
		additionalEvent.Invoke ();
	}

	/*  Show sub items grid of the selected item, and get ready to select another item  */
	private void ShowSubItems () {

		// Grid children are named by sub-item number for every item, so the grid already holds this
		// item only when its first child is the first sub-item made here.
		if (subItemsGrid.childCount > 0 && subItemsGrid.GetChild (0).gameObject == firstSubItem) {
			return;
		}

		sfx.PlaySoundEffect(itemSound);

		// Restores the starting scroll offset so a new list never opens scrolled down.
		subItemsGrid.GetComponent<RectTransform>().anchoredPosition = subItemsGridPos;

		/*  Destoy all sub items from grid  */
		foreach (Transform item in subItemsGrid) {
			// Destroy is deferred to the end of the frame, so the old children still exist while
			// the new ones are added.
			Destroy (item.gameObject);
		}

		for (int i = 1; i <= subItemsCount; i++) {

			GameObject item = Instantiate (gridElement);
			item.transform.SetParent (subItemsGrid, false);
			item.SetActive (true);
			item.name = i.ToString();
			if (i == 1) {
				firstSubItem = item;
			}

			Sprite itemSprite = Resources.Load<Sprite>(resourcesPath + folderName + "/Thumbs/" + i);
			item.GetComponent<Image>().sprite = itemSprite;
			item.GetComponent<Image>().SetNativeSize ();

			// Copies the loop counter so each button calls ApplyItem with its own number, not the
			// final value of i.
			int subItemNum = i;
			item.GetComponent<Button>().onClick.AddListener (() => {
				ApplyItem(subItemNum);
				});
		}
	}
}
