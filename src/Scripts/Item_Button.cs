/*
 * Item shop button. Update_Data fills the price and buy count from GameData and PlayerData and
 * marks items already owned. In the Play state, OnClick either opens the item popup and highlights
 * this button, or buys the item directly.
 */
using UnityEngine;

public class Item_Button : MonoBehaviour
{
	public int Item_Number;
	public bool Popup_OR_Buy;

	public UILabel Price;
	public UILabel Count;
	public GameObject Buy_Fin;
	public GameObject Selected;

	public void OnEnable()
	{
		Update_Data();
	}

	public void OnClick()
	{
		if (Lobby_Manager.me.GS == GameState.Play)
		{
			if (Popup_OR_Buy)
			{
				Lobby_Manager.me.Item_Popup_Open(Item_Number);
				Selected.SetActive(true);
			}
			else
			{
				Lobby_Manager.me.Item_Buy(Item_Number);
			}
		}
	}

	public void Update_Data()
	{
		if (Price != null)
		{
			Price.text = string.Format("{0:N0}", GameData.Item_Price(Item_Number));
			// The buy count is written only when a Price label exists.
			if (Count != null)
			{
				Count.text = string.Format("{0:N0}", PlayerData.Item_Buy_count[Item_Number]);
			}
		}
		// An owned item, where Item_Having is 1, shows Buy_Fin with a blank price; a direct-buy
		// button hides itself, while a popup button stays visible.
		if (PlayerData.Item_Having[Item_Number] == 1)
		{
			Buy_Fin.SetActive(true);
			if (Price != null)
				Price.text = string.Empty;
			if (!Popup_OR_Buy)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
