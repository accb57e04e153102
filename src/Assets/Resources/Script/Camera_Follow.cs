/*
 * Copies FollowObj's position into this object's transform on the axes enabled by X, Y and Z, but
 * only while Stabilize is on and only once the timer passes FindDelay seconds.
 */
using UnityEngine;

public class Camera_Follow : MonoBehaviour {
	public bool Stabilize; //안정화

	public GameObject FollowObj;
	public bool X = false;
	public bool Y = false;
	public bool Z = false;

	public static Camera_Follow me;

	public float FindDelay = 0.01f;	
	
	float findDelay = 0f;
	
	void Awake()
	{
		me = this;
	}
	
	void Update () {
		if(Stabilize)
			if(FollowObj){
				findDelay += Time.deltaTime;
				if(X && findDelay>FindDelay)
				{
					this.transform.position = new Vector3(FollowObj.transform.position.x, this.transform.position.y, this.transform.position.z);					
				}
				if(Y && findDelay>FindDelay)
				{
					this.transform.position = new Vector3(this.transform.position.x, FollowObj.transform.position.y, this.transform.position.z);
				}
				if(Z && findDelay>FindDelay)
				{
					this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, FollowObj.transform.position.z);
				}
				
				// The timer restarts only after a snap, so with FindDelay 0.01 and a 60 fps frame
				// of about 0.0167 s, every frame snaps.
				if(findDelay >FindDelay)
					findDelay = 0f;
			}			
	}
}
