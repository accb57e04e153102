/*
 * Holds the icon, name and description widgets of a new-skill popup; it has no behavior.
 */
using UnityEngine;

public class Popup_NewSkill : MonoBehaviour {
	
	public UISprite skill_Image;
	public UILocalize skill_Name;
	public UILocalize skill_Word;

}
