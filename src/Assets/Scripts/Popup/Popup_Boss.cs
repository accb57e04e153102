/*
 * Fills the boss-intro popup's labels, localization keys, animator and reward texts. Data_Update
 * builds them from the current boss number, stage and monster level. Data_Update_Crazy takes a
 * special boss number, stores it as the current boss and flags the boss stage before filling the
 * same widgets. Both methods overwrite every widget they touch, so the popup shows whatever was
 * called last.
 */
using UnityEngine;

public class Popup_Boss : MonoBehaviour {

	public UILabel Boss_title;
	public UILocalize Boss_Name;
	public UILocalize Boss_Word;
	public UILabel Boss_Status;
	public Animator Boss_Image;
	
	public UILabel Reward_Crystal;
	public UILabel Reward_Gem;
	public UILabel Reward_Gold;

	public void Data_Update()
	{
		// The stats below scale linearly as base plus Monster_Lv times the per-level value; for
		// example, HP 100 with HP_per 20 at level 5 shows 200.
		int Boss_Number = Now_Data.me.boss_Number;
		// The last digit picks the slime row and animator, so boss 23 uses entry 3, and Boss_slime
		// and Boss_Slime_animators need at least 10 entries.
		int Boss_Arm = Boss_Number%10;

		//슬라임 보스 이름,대사 수정
		Boss_title.text = string.Format("STAGE-{0} BOSS", Now_Data.me.stage_LV);
		// The {0:000} pad gives keys like "Boss_Name_023" for boss 23.
		Boss_Name.key = string.Format ("Boss_Name_{0:000}", Boss_Number);
		Boss_Word.key = string.Format ("Boss_Word_{0:000}", Boss_Number);

		//보스 스탯 일단 슬라임으로 고정해놓음.
		Boss_Status.text = string.Format ("HP : {0:N0} / ATK : {1:N0}",
		                                 GameData.Boss_slime[Boss_Arm].HP + Now_Data.me.Monster_Lv * GameData.Boss_slime[Boss_Arm].HP_per,
		                                 GameData.Boss_slime[Boss_Arm].DMG + Now_Data.me.Monster_Lv * GameData.Boss_slime[Boss_Arm].DMG_per);

		Boss_Image.runtimeAnimatorController = Now_Data.me.Boss_Slime_animators[Boss_Arm];
		// Boss numbers above 99 replace the last-digit animator with slot 10.
		if(Boss_Number > 99)
		{
			Boss_Image.runtimeAnimatorController = Now_Data.me.Boss_Slime_animators[10];
		}
		//보상 나오는거 표시.
		Reward_Crystal.text = string.Format ("{0:N0}",PlayManager.me.Reward_Crystal);
		Reward_Gem.text = string.Format("{0:N0}", Now_Data.me.boss_Number);
		// The gold reward comes from the same last-digit row and is not scaled by level.
		Reward_Gold.text = string.Format ("{0:N0}",GameData.Boss_slime[Boss_Arm].Gold);
	}

	public void Data_Update_Crazy(int boss_number)
	{
		// Stores the number so that later reads of Now_Data.me.boss_Number see this special boss.
		PlayManager.me.BossStage = true;
		Now_Data.me.boss_Number = boss_number;
		//크레이지 슬라임 보스 이름,대사 수정
		Boss_title.text = string.Format("SPECIAL BOSS");
		
		Boss_Name.key = string.Format ("Boss_Name_{0:000}", boss_number);
		Boss_Word.key = string.Format ("Boss_Word_{0:000}", boss_number);

		Boss_Status.text = string.Format ("HP : {0:N0} / ATK : {1:N0}",
		                                  Now_Data.me.Player_max_hp,
		                                  Now_Data.me.Player_attack_DMG);
		// The default stats mirror the player's own max HP and attack. Boss 101 doubles the HP and
		// 102 triples it, so 500 max HP shows 1,000 or 1,500.
		if(boss_number == 101)//HP
		{
			Boss_Status.text = string.Format ("HP : {0:N0} / ATK : {1:N0}",
			                                  Now_Data.me.Player_max_hp*2,
			                                  Now_Data.me.Player_attack_DMG);
		}
		if(boss_number == 102)//MP
		{
			Boss_Status.text = string.Format ("HP : {0:N0} / ATK : {1:N0}",
			                                  Now_Data.me.Player_max_hp*3,
			                                  Now_Data.me.Player_attack_DMG);
		}
		// Special bosses always use animator slot 10.
		Boss_Image.runtimeAnimatorController = Now_Data.me.Boss_Slime_animators[10];
		//보상 나오는거 표시.
		Reward_Crystal.text = string.Format ("{0:N0}",0);
		Reward_Gem.text = string.Format("{0:N0}", Now_Data.me.boss_Number);
		// Special bosses have fixed rewards of 0 crystals and 100 gold.
		Reward_Gold.text = string.Format ("{0:N0}",100);
	}
}
