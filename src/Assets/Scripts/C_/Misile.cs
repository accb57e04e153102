/*
 * Moves the shot against direction at Speed units a second; Exit deactivates it.
 */
using UnityEngine;

public class Misile : MonoBehaviour {

	public float Speed;
	public float DMG;
	public Vector3 direction;	// 쏜 몬스터 - 타겟 : 반대로 날아감

	void Update () {
		transform.position -= direction * Speed * Time.deltaTime;
	}

	public void Exit () {
		gameObject.SetActive(false);
	}
}
