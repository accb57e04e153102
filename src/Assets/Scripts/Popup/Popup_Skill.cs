/*
 * Shows one skill's upgrade panel from row 1 of PlayerData.Skill_LV. Each enable calls
 * Update_Unlock. The locked view shows the unlock price. The unlocked view shows level, price, and
 * current-versus-next MP cost, cooldown and two effect values. The unlock and upgrade buttons only
 * pass SkillNumber on to Lobby_Manager.
 */
using UnityEngine;

public class Popup_Skill : MonoBehaviour {

	public int SkillNumber;

	//해금시스템
	//해금에 필요한 골드 양
	public UILabel Skill_UnlockPrice;
	//LV MAX 인지 스킬 업그레이드 가능한지 필요한 골드 양
	public UILabel Skill_Price;

	//잠겨 있을 때 표시
	public GameObject Lock_Condition;
	/// <summary>
	/// Unlock and Lock_Condition are always toggled as opposites.
	/// </summary>
	public GameObject Unlock;

	//스킬 설명창
	public UILabel MpCost_Text;
	public UILabel CoolTime_Text;
	public UILabel Value_A;
	public UILabel Value_B;
	//강화 레벨
	public UILabel Skill_Lv;

	/// <summary>
	/// The panel refreshes on every enable, so reopening the popup shows current levels.
	/// </summary>
	public void OnEnable () {
		Update_Unlock ();
	}

	public void Close()
	{
		// Closing is handed to a Lobby_Manager coroutine started by name.
		Lobby_Manager.me.StartCoroutine("Close_Popup");
	}

	//언락을 업데이트함.
	public void Update_Unlock()
	{
		// A level above 0 means unlocked; 0 or less shows the locked view.
		if(PlayerData.Skill_LV[1, SkillNumber]>0)
		{
			// A sound plays on every refresh: a click when unlocked, a warning when locked.
			SoundManager.me.Click();
			//언락이되어있으면 가격을 써줌.
			//업그레이드의 경우 최대 레블인지 체크.
			if(PlayerData.Skill_LV [1,SkillNumber] < 50)
			{
				// Clearing the localize key lets the plain level text stand instead of a localized
				// string.
				Skill_Lv.GetComponent<UILocalize>().key = string.Empty;
				Skill_Lv.text = string.Format("LV.{0}",PlayerData.Skill_LV[1, SkillNumber]);

				Skill_Price.text = string.Format("{0:N0}",GameData.Skill_Price(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]));
				// Each line shows current >> next level; for example, level 4 shows the level-4
				// value, then the level-5 value. [FFFFFF] and [-] are NGUI color tags, and the
				// effect values also use character 1's Power_Lv.
				MpCost_Text.text = string.Format ("{0:N2} [FFFFFF]>>[-] {1:N2}", GameData.Skill_Mpcost(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]),
				                                  GameData.Skill_Mpcost(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]+1));
				CoolTime_Text.text = string.Format ("{0:N2} [FFFFFF]>>[-] {1:N2}", GameData.Skill_Cooltime(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]),
				                                  GameData.Skill_Cooltime(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]+1));
				Value_A.text = string.Format ("{0:N2} [FFFFFF]>>[-] {1:N2}", GameData.Skill_A_value(SkillNumber, PlayerData.Skill_LV [1,SkillNumber],PlayerData.character_Data[1].Power_Lv),
				                                  GameData.Skill_A_value(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]+1,PlayerData.character_Data[1].Power_Lv));
				Value_B.text = string.Format ("{0:N2} [FFFFFF]>>[-] {1:N2}", GameData.Skill_B_value(SkillNumber, PlayerData.Skill_LV [1,SkillNumber],PlayerData.character_Data[1].Power_Lv),
				                                  GameData.Skill_B_value(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]+1,PlayerData.character_Data[1].Power_Lv));
			}
			else
			{
				// A level of 50 or more is max: only current values are shown and the price reads
				// "LV.MAX".
				Skill_Lv.GetComponent<UILocalize>().key = string.Empty;
				Skill_Lv.text = "LV.MAX";
				Skill_Price.text = "LV.MAX";
				MpCost_Text.text = string.Format ("{0:N2}", GameData.Skill_Mpcost(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]));
				CoolTime_Text.text = string.Format ("{0:N2}", GameData.Skill_Cooltime(SkillNumber, PlayerData.Skill_LV [1,SkillNumber]));
				Value_A.text = string.Format ("{0:N2}", GameData.Skill_A_value(SkillNumber, PlayerData.Skill_LV [1,SkillNumber],PlayerData.character_Data[1].Power_Lv));
				Value_B.text = string.Format ("{0:N2}", GameData.Skill_B_value(SkillNumber, PlayerData.Skill_LV [1,SkillNumber],PlayerData.character_Data[1].Power_Lv));
			
			}
			Unlock.SetActive(true);
			Lock_Condition.SetActive(false);
		}
		else
		{
			SoundManager.me.Warning();
			//안 열려있으면 해금 필요 코인 표시.
			Skill_Lv.GetComponent<UILocalize>().key = "UnMaster";
			// The unlock price is read from row 1 of Skill_UnlockPrice for this skill.
			Skill_UnlockPrice.text = string.Format("{0:N0}",GameData.Skill_UnlockPrice[1, SkillNumber]);
			Unlock.SetActive(false);
			Lock_Condition.SetActive(true);
		}
	}


	//해금버튼을 누르면 해당 스킬을 해금해줌.
	public void SkillUnlock()
	{
		Lobby_Manager.me.Skill_Unlock (SkillNumber);
	}
	//강화버튼을 누르면 해당 스킬을 강화해줌.
	public void SkillUpgrade()
	{
		// Uses the same cap of 50 as the display, so a press at max level is ignored.
		if(PlayerData.Skill_LV [1,SkillNumber] < 50)
		{
			Lobby_Manager.me.Skill_Upgrade (SkillNumber);
		}
	}
}
