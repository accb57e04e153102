/*
 * Shop button for one Item_Number. With Gold_OR_Cash set, it shows Gold_Option and Crystal_Option
 * and opens Lobby_Manager's purchase window. Otherwise it shows Crystal_Option_ByCash and
 * Cash_Price and starts the Buy_Crystal coroutine. Clicks act only in the Play state.
 */
using UnityEngine;

public class InApp_Button : MonoBehaviour
{
	public int Item_Number;
	public bool Gold_OR_Cash;

	public UILabel label_A;
	public UILabel label_B;

	public void OnEnable()
	{
		if (Gold_OR_Cash)
		{
			// {0:N0} adds group separators and drops decimals, so 12345 shows as 12,345 in an
			// English culture.
			label_A.text = string.Format("{0:N0}Gold", GameData.Gold_Option[Item_Number]);
			label_B.text = string.Format("{0:N0}", GameData.Crystal_Option[Item_Number]);
		}
		else
		{
			label_A.text = string.Format("{0:N0}Crystal", GameData.Crystal_Option_ByCash[Item_Number]);
			label_B.text = string.Format("{0:N0}", GameData.Cash_Price[Item_Number]);
		}
	}

	public void OnClick()
	{
		if (Lobby_Manager.me.GS == GameState.Play)
		{
			if (Gold_OR_Cash)
			{
				Lobby_Manager.me.Open_RealBuy(Item_Number);
			}
			else
			{
				// The coroutine is started by name on Lobby_Manager, so it runs there and can only
				// be stopped there by the same name.
				Lobby_Manager.me.StartCoroutine("Buy_Crystal", Item_Number);
			}
		}
	}
}
