/*
 * Exit spawns the FireBall_Get effect at this position through Now_Data.Make_OBJ, plays an
 * explosion sound and deactivates the object.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
	public void Exit()
	{
		Now_Data.Make_OBJ(Now_Data.me.effect_FireBall_Get, ref Now_Data.effect_FireBall_Get_Number, transform.position);
		SoundManager.me.Explosion();
		gameObject.SetActive(false);
	}
}
