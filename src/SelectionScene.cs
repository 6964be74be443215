using UnityEngine;

/// <summary>
/// Chooses the burger, fries or drink line, and shows each finished food kept from its line at its slot.
/// </summary>
public class SelectionScene : MonoBehaviour
{
	public Transform burgerSlot;
	public Transform friesSlot;
	public Transform drinkSlot;

	private Sfx sfx;

	void Start()
	{
		sfx = GameObject.Find("Sfx").GetComponent<Sfx>();
		PlaceFood("Final Burger", burgerSlot);
		PlaceFood("Final Fries", friesSlot);
		PlaceFood("Final Drink", drinkSlot);
	}

	void PlaceFood(string foodName, Transform slot)
	{
		GameObject food = GameObject.Find(foodName);
		if(food)
		{
			food.transform.SetParent(slot, false);
			food.transform.localPosition = Vector3.zero;
		}
	}

	public void BurgerClicked()
	{
		sfx.PlayButtonSound();
		Application.LoadLevel("MinceMakingScene");
	}

	public void FriesClicked()
	{
		sfx.PlayButtonSound();
		Application.LoadLevel("FriesCuttingScene");
	}

	public void DrinkClicked()
	{
		sfx.PlayButtonSound();
		Application.LoadLevel("DrinkScene");
	}
}
