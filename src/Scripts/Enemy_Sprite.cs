/*
 * Passes Attack and Attack_Fin calls made on this object to the Enemy in the enemy field, which
 * must be assigned or the calls throw.
 */
using UnityEngine;

public class Enemy_Sprite : MonoBehaviour
{
	///////////////////////////// Variable /////////////////////////////

	public Enemy enemy;

	/////////////////////////////// Main ///////////////////////////////

	public void Attack()
	{
		enemy.Attack();
	}

	public void Attack_Fin()
	{
		enemy.Attack_Fin();
	}
}
