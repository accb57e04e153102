using UnityEngine;

public class Popup_Status : MonoBehaviour {

	public GameObject word;
	public GameObject max_Word;
	public UILabel price_Text; //업그레이드 가격
	public UILabel value_Text; //스탯수치
	public UILabel value_name; //수치 이름
	public UILabel skill_LV;	//스킬 현재 레벨
}
