/*
 * Exit spawns the upgrade effect. In the Play or Event state it adds Wizard_mp_Cure_Value to mp,
 * caps mp at Target_mp and fills the slider. It clears the stage unless it is a boss stage.
 */
using UnityEngine;

public class GettingEffect : MonoBehaviour
{
	public void Exit()
	{
		Now_Data.Make_OBJ(Now_Data.me.effect_Upgrade, ref Now_Data.effect_Upgrade_Number, transform.position);

		if (PlayManager.me.GS == GameState.Play || PlayManager.me.GS == GameState.Event)
		{
			Now_Data.me.mp += Now_Data.me.Wizard_mp_Cure_Value;
			// Example: mp 90 plus a cure of 15 gives 105, which is clamped to a target of 100 and
			// ends a non-boss stage.
			if (Now_Data.me.mp >= Now_Data.me.Target_mp)
			{
				Now_Data.me.mp = Now_Data.me.Target_mp;
				PlayManager.me.mp_Slider.sliderValue = 1;
				if (!PlayManager.me.BossStage)
					PlayManager.me.Clear();
			}
		}
		gameObject.SetActive(false);
	}
}
