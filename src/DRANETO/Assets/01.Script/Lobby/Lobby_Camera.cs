/*
 * Waits three seconds, then eases the camera each frame toward Target offset by Distance.
 */
using UnityEngine;
using System.Collections;

public class Lobby_Camera : MonoBehaviour {
	public Transform Target;
	public Vector3 Distance;
	bool Starting;
	public void Start () {
		StartCoroutine ("Follow");
	}

	IEnumerator Follow()
	{
		yield return new WaitForSeconds(3);
		Starting = true;
	}
	
	void Update () {

		// Each frame closes about 2*deltaTime of the remaining gap.
		if (Starting)
			transform.position =
				Vector3.Lerp (gameObject.transform.position, Target.position + Distance, 2 * Time.deltaTime);
	
	}
}
