/*
 * Holds an item number and a price label for an item popup; it has no behavior of its own.
 */
using UnityEngine;

public class Popup_Item : MonoBehaviour {
	public int Number;
	public UILabel Item_Price;
}
