/*
 * Lobby skill icon that mirrors row 1 of PlayerData.Skill_LV. Icon_Update shows the plus sign and
 * level when the skill is unlocked, or both lock overlays and the "UnMaster" key when it is not. A
 * click opens the skill popup.
 */
using UnityEngine;

public class Skill_Button : MonoBehaviour {

	public int SkillNumber;
	public GameObject Plus;
	public GameObject Lock;
	public GameObject Lock_Second;
	public UILabel Skill_Lv;

	public void OnEnable () {
		Icon_Update ();
	}

	public void OnClick()
	{
		Lobby_Manager.me.Skill_Popup_Open (SkillNumber);
		SoundManager.me.Click();
	}

	public void Icon_Update()
	{
		// A level above 0 counts as unlocked, the same test Popup_Skill uses.
		if(PlayerData.Skill_LV[1, SkillNumber]>0)
		{
			Plus.SetActive(true);
			Lock.SetActive(false);
			Lock_Second.SetActive(false);
			Skill_Lv.GetComponent<UILocalize>().key = string.Empty;
			Skill_Lv.text = string.Format("LV.{0}",PlayerData.Skill_LV[1, SkillNumber]);
		}
		else
		{
			Plus.SetActive(false);
			Lock.SetActive(true);
			Lock_Second.SetActive(true);
			Skill_Lv.GetComponent<UILocalize>().key = "UnMaster";
		}
	}

}
