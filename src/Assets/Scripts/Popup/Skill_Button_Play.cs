using UnityEngine;

public class Skill_Button_Play : MonoBehaviour {
	//슬롯순서
	public int slot_Number;
	public UISprite skill_Icon_image;    //스킬 아이콘 이미지
	public UISprite skill_Icon_image_BG; //스킬 아이콘 이미지 뒷면
	public UILabel mpcost_text; //스킬 한번 사용시 소모 MP
	public UISlider MP_Slider; //스킬 Mp게이지

	private int skill_Number; //스킬 번호
	private int skill_Lv;   //스킬 현재 Lv
	private float mpCost;   //스킬 사용시 소모 MP량
	private float cooltime; //스킬 쿨타임
	private float cooltime_Max; //스킬쿨타임 MAX

	public bool CanCasting; //캐스팅 가능 true is can, false is not can
	public bool ManaEnough; //마나 충분 여부 true is enough, false is not anough


	private void OnEnable()
	{
		CanCasting = false; //캐스팅 가능 true is can, false is not can
		ManaEnough = false;
		//슬롯에 장착한 스킬 번호
		skill_Number = PlayerData.Selected_Skill [slot_Number];
		skill_Icon_image.spriteName = string.Format("Skill_{0:000}",skill_Number);
		skill_Icon_image_BG.spriteName = string.Format("Skill_{0:000}",skill_Number);

		skill_Icon_image.fillAmount = 0;

		// 999 marks an empty slot, so its MP label is hidden and Update and OnClick do nothing for
		// it.
		if(PlayerData.Selected_Skill [slot_Number] != 999)
		{
			//해당 스킬의 Lv
			skill_Lv = Now_Data.me.Set_Skill_Lv[slot_Number];
			//해당 스킬의 쿨타임 최대시간
			cooltime_Max = GameData.Skill_Cooltime(skill_Number, skill_Lv);
			//해당 스킬의 MP_Cost
			mpCost = GameData.Skill_Mpcost(skill_Number, skill_Lv);

			if(Now_Data.me.MPcost_Buff)
			{
				// Buffs cut cost or cooldown by 20%, for example 50 MP becomes 40.
				mpCost *= 0.8f;
			}
			if(Now_Data.me.Cooltime_Buff)
			{
				cooltime_Max *= 0.8f;
			}

			mpcost_text.text = string.Format ("MP-{0:N0}", mpCost);



			if(skill_Number == 0 || skill_Number == 1 || skill_Number == 2)
			{
				MP_Slider.foreground.GetComponent<UISprite>().color = new Color32(255,120,80, 255);
			}
			else if(skill_Number == 3 || skill_Number == 4 || skill_Number == 5)
			{
				MP_Slider.foreground.GetComponent<UISprite>().color = new Color32(81,197,255, 255);
			}
			else if(skill_Number == 6 || skill_Number == 7 || skill_Number == 8)
			{
				MP_Slider.foreground.GetComponent<UISprite>().color = new Color32(145,208,0, 255);
			}
			else if(skill_Number == 9 || skill_Number == 10 || skill_Number == 11)
			{
				MP_Slider.foreground.GetComponent<UISprite>().color = new Color32(255,206,0, 255);
			}
		}
		else
		{
			mpcost_text.transform.parent.gameObject.SetActive (false);
		}
	}


	public void CoolTimeUpdate()
	{
		// Cooldown runs at twice real time, or twelve times in Infinity_mode, so a 6-second
		// cooldown takes 3 or 0.5 real seconds.
		cooltime += Time.deltaTime * 2;
		if(Now_Data.me.Infinity_mode)
		{
			cooltime += Time.deltaTime * 10;
		}
		skill_Icon_image.fillAmount = cooltime/cooltime_Max;
		if(cooltime >= cooltime_Max)
		{
			skill_Icon_image.fillAmount = 1f;
			CanCasting = true;
		}
	}

	public void ManaUpdate()
	{
		// Once mp reaches the cost the slider snaps to full and updates stop until SkillUse resets
		// them.
		float value_= Now_Data.me.mp /mpCost;
		
		MP_Slider.sliderValue =  Mathf.Lerp (MP_Slider.sliderValue, value_,0.05f);


		if(Now_Data.me.mp >= mpCost)
		{
			MP_Slider.sliderValue = 1f;
			ManaEnough = true;
		}
	}

	//버튼을 누르면 스킬을 날림.
	public void OnClick()
	{
		if(PlayerData.Selected_Skill [slot_Number] != 999)
		{
			if(!CanCasting)
			{
				SoundManager.me.Warning();
				// Turning the warning off and back on makes it show again even while it is already
				// active.
				PlayManager.me.Need_CoolTime.SetActive(false);
				PlayManager.me.Need_CoolTime.SetActive(true);
			}
			else if(ManaEnough)
			{
				SkillUse ();
			}
			else
			{
				SoundManager.me.Warning();
				PlayManager.me.Need_Mana.SetActive(false);
				PlayManager.me.Need_Mana.SetActive(true);
			}
		}
	}

	public void SkillUse()
	{
		//스킬을 쓰고 상태 초기화
		CanCasting = false;
		ManaEnough = false;
		// Clearing both flags makes Update resume the cooldown and mana refill.
		cooltime = 0;
		skill_Icon_image.fillAmount = 0f;
		MP_Slider.sliderValue = 0f;
		Now_Data.Make_OBJ (Now_Data.me.effect_Hitted,ref Now_Data.effect_Hitted_Number,gameObject.transform.position);
		Player_Magician.me.Casting(skill_Number, mpCost);
	}



	private void Update()
	{
		if(PlayerData.Selected_Skill [slot_Number] != 999)
		{
			if(!CanCasting)
			{
				CoolTimeUpdate ();
			}

			if(!ManaEnough)
			{
				//mp update
				ManaUpdate ();
			}
		}
	}


}
