using UnityEngine;

public class Skill_Select_Button : MonoBehaviour {


	//몇번 슬롯.
	public int slot_Number;
	public UISprite skill_Icon_image;
	public UILabel skill_lv_text;    
	public UILabel need_mp_text; 
	public GameObject Empty;

	
	//최초 오브젝트 생성시 호출될 업데이트
	public void ImageUpdate()
	{
		//스킬 아이콘 업데이트
		skill_Icon_image.spriteName = string.Format ("Skill_{0:000}",PlayerData.Selected_Skill [slot_Number]);
		Lobby_Manager.me.UI_Number = 10;
		if(PlayerData.Selected_Skill [slot_Number] != 999)
		{
			int select_Number = PlayerData.Selected_Skill [slot_Number];
			int skill_Lv = PlayerData.Skill_LV[1, select_Number];
			//버튼의 빈문구는 삭제함.
			Empty.SetActive(false);
			//버튼의 문구 수정
			need_mp_text.GetComponent<UILocalize>().key = string.Empty;
			need_mp_text.text = string.Format ("MP-{0:N0}", GameData.Skill_Mpcost(select_Number, skill_Lv));
			
			skill_lv_text.text = string.Format ("LV.{0:N0}", skill_Lv);
		}
		else
		{
			//빈 버튼이면 빈 문자열 출력.
			
			Empty.SetActive(true);
			need_mp_text.GetComponent<UILocalize>().key = "Empty";
			need_mp_text.gameObject.SetActive(false);
			need_mp_text.gameObject.SetActive(true);
			skill_lv_text.text = string.Empty;
		}


	}
	
	//클릭시 스킬 셀렉팅 팝업 출력함.
	public void OnClick()
	{
		//스킬 팝업 오픈
		Open_Skill_Select_Pop();
	}

	public void Open_Skill_Select_Pop()
	{
		SoundManager.me.Click();
		Lobby_Manager.me.select_skill_number = PlayerData.Selected_Skill[slot_Number];
		PlayerData.Selected_Skill [slot_Number] = 999;
		Lobby_Manager.me.Select_Slot = slot_Number;
		//팝업 오픈
		Lobby_Manager.me.Skill_select_Popup.SetActive (true);
		//현재 UI_Number 번호는 이것.
		Lobby_Manager.me.UI_Number = 14;
	}


}
