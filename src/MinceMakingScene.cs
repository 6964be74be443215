/*
 * Drives the mince-making step. The player drags a machine from a shelf onto the table, taps the
 * lid off, drags three meat pieces into the jug, taps the lid back on, and then runs the machine
 * until a progress bar fills. Item objects report to this class by SendMessage: SetSelectedItem on
 * pickup, ItemReleased on drop, and ItemOnTriggerEnter when a held item touches a named target.
 * The help pointer is moved and replayed to show each next action. selectedItem must be set by a
 * pickup before a trigger arrives, and selectedMachine is chosen when the machine is placed and
 * used by every later step.
 */
using UnityEngine;
using UnityEngine.UI;

public class MinceMakingScene : MonoBehaviour 
{
	public GameObject manualMachine;
	public GameObject automaticMachine;
	public Transform manualMachineShelf;
	public Transform automaticMachineShelf;

	public Transform handle;
	public Transform plate;

	public GameObject progressBar;
	public RectTransform progressBarFiller;

	public Help help;

	[Header("Sounds")]
	public AudioClip itemPickSound;
	public AudioClip itemDropSound;
	public AudioClip machinePlaceOnTableSound;
	public AudioClip lidPlaceOnTableSound;
	public AudioClip lidPlaceSound;
	public AudioClip meatPlaceSound;
	public AudioClip switchSound;
	public AudioClip blenderSound;

	private Item selectedItem;
	private Transform selectedMachine;

	private int helpHandAnimation;
	private bool showHelp = true;

	private Transform meatInJug;
	private int meatPcsCount = 0;

	private int frameCount = 0;
	private int mixtureFrameNum = 0;

	private Vector3 helpStartPos;
	private Vector3 helpEndPos;

	private Coroutine blinkAnimation;

	private bool meatReadyToGo = false;

	private GameObject handleHelp;
	private Image blendingMince;
	private GameObject mince;
	private bool showMince = false;
	private Sfx sfx;

	[Header("Others")]
	public SettingsButton settingsButton;
	private AdsManager adsManager;
	void Start()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();

		// The hint starts just below and left of the manual shelf and ends at the machine's
		// shadow.
		helpStartPos = manualMachineShelf.position - new Vector3(0.5f, 0.25f, 0);
		helpEndPos = manualMachine.transform.Find("Shadow").position;
		help.ShowHelp(helpStartPos, helpEndPos, 2f);

		if(GameObject.Find("AdsManager"))
		{
			adsManager = GameObject.Find("AdsManager").GetComponent<AdsManager>();
			adsManager.ShowAdmobInterstitial();
		}
	}

	public void SetSelectedItem(Item item)
	{
		selectedItem = item;
		help.StopHelp();

		sfx.PlaySoundEffect(itemPickSound);
	}

	public void ItemReleased(Item item)
	{
		// The drag hint replays after a drop only until a machine has been placed.
		if(showHelp)
		{
			help.ShowHelp(2f);
		}

		sfx.PlaySoundEffect(itemDropSound);
		
	}

	#region onTrigger

	public void ItemOnTriggerEnter(GameObject interactWith)
	{
		bool tempHelp = false;
		// Matches by object name: any dragged item whose name contains " Machine", dropped on
		// "Table".
		if(selectedItem.name.Contains(" Machine") && interactWith.name.Equals("Table")) //put machine on table
		{
			//disable machine drag
			manualMachineShelf.SendMessage("EnableDrag", false);
			// Both shelves are locked, so only one machine can be placed.
			automaticMachineShelf.SendMessage("EnableDrag", false);
			sfx.PlaySoundEffect(machinePlaceOnTableSound);

			if(selectedItem.name.Equals("Manual Machine"))
			{
				manualMachine.SetActive(true);
				selectedMachine = manualMachine.transform;
			}
			else
			{
				automaticMachine.SetActive(true);
				selectedMachine = automaticMachine.transform;
			}
			
			// "Meat" holds hidden pieces that are shown one per drop.
			meatInJug = selectedMachine.Find("Meat");
			Transform lidOnJug = selectedMachine.transform.Find("Lid on Jug");

			help.transform.position = lidOnJug.position - new Vector3(0.5f, 0.5f, 0);

			help.ShowBlinkHelp(1f);

			Destroy(selectedItem.gameObject);
			selectedItem = null;

			tempHelp = true;
		}
		else if(selectedItem.name.Equals("Meat") && interactWith.name.Equals("Jug Front")) // put meat in jug
		{
			Destroy(selectedItem.gameObject);
			selectedItem = null;

			sfx.PlaySoundEffect(meatPlaceSound);
			// meatPcsCount indexes the next hidden piece. It takes the values 0, 1 and 2 across
			// the three drops.
			meatInJug.GetChild(meatPcsCount).gameObject.SetActive(true);
			meatPcsCount++;
			if(meatPcsCount < 3)
			{
				// After the first or second piece, the hint start moves to the next plate piece
				// (child 1, then 2).
				helpStartPos = plate.GetChild(meatPcsCount).position;
			}
			else
			{
				help.transform.localPosition = new Vector3(-104f, -43f, 0f);

				help.ShowBlinkHelp(1f);

				Transform lidOnTable = selectedMachine.transform.Find("Lid on Table");
				// The table lid becomes clickable only after the third piece, which leads to the
				// closing branch of LidClicked.
				lidOnTable.GetComponent<Button>().enabled = true;
			}
			
			
		}

		if(tempHelp)
		{
			showHelp = false;
		}
	}

	public void ItemOnTriggerExit(GameObject interactWith)
	{

	}

	#endregion

	#region Lid
	public void LidClicked(GameObject lid)
	{
		help.StopHelp();

		// The "Lid on Jug" branch opens the jug and unlocks the plate items for dragging. Any
		// other lid closes it and readies the machine.
		if(lid.name.Equals("Lid on Jug"))
		{
			sfx.PlaySoundEffect(lidPlaceOnTableSound);
			lid.SetActive(false);
			Transform lidOnTable = selectedMachine.transform.Find("Lid on Table");
			lidOnTable.gameObject.SetActive(true);

			helpStartPos = plate.GetChild(0).position;
			helpEndPos = selectedMachine.transform.Find("Jug Front").position - new Vector3(0.5f, 0.5f, 0);

			help.ShowHelp(helpStartPos, helpEndPos, 2f);


			Item[] all = plate.GetComponentsInChildren<Item>();

			foreach(Item i in all)
			{
				i.EnableDrag(true);
			}
		}
		else
		{
			lid.SetActive(false);
			Transform lidOnJug = selectedMachine.transform.Find("Lid on Jug");
			lidOnJug.gameObject.SetActive(true);
			// The jug lid is disabled so the closed jug can't be reopened.
			lidOnJug.GetComponent<Button>().enabled = false;
			sfx.PlaySoundEffect(lidPlaceSound);
			SetupFinalMachine();
		}
	}

	private void SetupFinalMachine()
	{
		// MakeMince does nothing until this flag is set.
		meatReadyToGo = true;
		Transform itemsInJug = selectedMachine.transform.Find("Items In Jug");
		blendingMince = itemsInJug.Find("Blending Mince").GetComponent<Image>();
		mince = itemsInJug.Find("Mince").gameObject;


		progressBar.SetActive(true);

		if(selectedMachine.name.Equals("Manual Machine"))
		{
			handleHelp = selectedMachine.transform.Find("Help").gameObject;
			handleHelp.SetActive(true);
		}
		else
		{
			Transform button = selectedMachine.transform.Find("Button");
			button.GetComponent<Button>().enabled = true;
			help.transform.position = button.transform.position - new Vector3(0.25f, 0.25f, 0);
			help.ShowBlinkHelp(1f);
		}
	}
	#endregion

	#region For automatic machine
	public void MachineOnButtonClicked(Image buttonImage)
	{
		help.StopHelp();
		sfx.PlaySoundEffect(switchSound);
		sfx.PlaySoundEffect(blenderSound, true);
		buttonImage.sprite = Resources.Load<Sprite>("GameImages/MinceMakingScene/Automatic Machine/button on");
		// MakeMince runs every 0.0175 s, about 57 times per second.
		InvokeRepeating("MakeMince", 0.001f, 0.0175f);
	}

	public void MakeMince()
	{
		if(!meatReadyToGo)
		{
			return;
		}

		if(handleHelp)
		{
			handleHelp.SetActive(false);
		}

		if(!showMince)
		{
			// Alpha rises by 0.004 per call. From 0 that takes 250 calls, about 4.4 s at the
			// automatic rate, to reach 1, and 250 more to fade out. Meanwhile the filler moves 0.6
			// units per call, 300 units over 500 calls.
			blendingMince.color = new Color(1, 1, 1, blendingMince.color.a + 0.004f);
		}
		else
		{
			blendingMince.color = new Color(1, 1, 1, blendingMince.color.a - 0.004f);
		}


		progressBarFiller.anchoredPosition += new Vector2(0.6f, 0f);
	



		// Reaching full alpha reveals the finished mince and reverses the fade. Fading back to 0
		// ends the run.
		if(blendingMince.color.a >= 1)
		{
			showMince = true;
			mince.SetActive(true);
		}
		else if(showMince)
		{
			if(blendingMince.color.a <= 0)
			{
				progressBar.SetActive(false);
				CancelInvoke("MakeMince");
				DoneWithMince();
			}
		}

		Vector3 tempMousePos = Input.mousePosition;
		tempMousePos.z = 100;
		tempMousePos = Camera.main.ScreenToWorldPoint(tempMousePos);

		// Atan2 gives the angle from the handle to the pointer's world position, so the handle
		// turns to face the pointer on each call.
		float angle = Mathf.Atan2(tempMousePos.y - handle.position.y, tempMousePos.x - handle.position.x);

		handle.eulerAngles = new Vector3(0f,0f,Mathf.Rad2Deg*angle);
	}

	private void DoneWithMince()
	{
		sfx.StopSoundEffect();
		// Clearing the flag makes any later MakeMince call return at once.
		meatReadyToGo = false;
		if(selectedMachine.name.Contains("Automatic"))
		{
			
			Transform button = selectedMachine.transform.Find("Button");
			button.GetComponent<Button>().enabled = false;
			button.GetComponent<Image>().sprite = Resources.Load<Sprite>("GameImages/MinceMakingScene/Automatic Machine/button off");
		}

		LeanTween.delayedCall(0.15f, ()=>{
			settingsButton.ShowNextButton("MinceMixingScene", true);
		});
	}

	#endregion


	void ChangeMixtureTexture()
	{
		// Counts mixtureFrameNum up to 6. Once it is at 6, each call locks, stops and resets the
		// selected item.
		if(mixtureFrameNum <6)
		{
			mixtureFrameNum++;
		}
		else
		{
			selectedItem.EnableDrag(false);
			selectedItem.DoAnimate(false);
			selectedItem.Reset();
		}
	}

}
