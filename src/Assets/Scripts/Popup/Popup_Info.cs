using UnityEngine;

public class Popup_Info : MonoBehaviour {

	public UILabel all_Play_count;
	public UILabel all_Kill_count;
	public UILabel all_Kill_Boss_count;
	public UILabel all_DMG;
	public UILabel all_GetCoin;
	public UILabel all_UsedCoin_ToUp;
	public UILabel all_UsedCoin_ToItem;
	public UILabel InApp_count;

	public void OnEnable () {
		//전체 플레이 횟수
		all_Play_count.text = string.Format("{0}",PlayerData.All_Play_Count);
		//전체 몬스터 죽인 횟수
		all_Kill_count.text = string.Format("{0}",PlayerData.All_Kill);
		//전체 보스 몬스터 죽인 횟수
		all_Kill_Boss_count.text = string.Format("{0}",PlayerData.All_Boss_Kill);
		//전체 자신이 준 데미지 누적량
		all_DMG.text = string.Format("{0:N0}",PlayerData.All_DMG);
		//전체 자신이 얻은 오브 누적량
		all_GetCoin.text = string.Format("{0}",PlayerData.All_Get_Gold);
		//전체 업그레이드에 사용한 오브 총량
		all_UsedCoin_ToUp.text = string.Format("{0}",PlayerData.All_Spend_Gold_ToUpgrade);
		//전체 아이템 구매에 사용한 오브 총량
		all_UsedCoin_ToItem.text = string.Format("{0}",PlayerData.All_Spend_Gold_ToItem);
		//인앱결제 total
		InApp_count.text = string.Format("{0:000}",PlayerData.InApp_count);
	}
}
