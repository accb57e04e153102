/*
 * On enable, if the linked item is already owned, it hides that item's button and shows Buy_Fin.
 */
using UnityEngine;

public class Item_Popup : MonoBehaviour
{
	public Item_Button item_Button;
	public GameObject Buy_Fin;

	public void OnEnable()
	{
		if (PlayerData.Item_Having[item_Button.Item_Number] == 1)
		{
			item_Button.gameObject.SetActive(false);
			Buy_Fin.SetActive(true);
		}
	}
}
