/*
 * Moves the camera vertically during play. It drifts at Up_Speed units per second and catches up
 * when Target is more than one unit above it; while Revival is set, it chases Target every frame
 * instead of drifting.
 */
using UnityEngine;

public class Camera_Move : MonoBehaviour {
	
	public Transform Target;
	float Follow_Speed = 8f;

	float Distance_value;
	
	public float Up_Speed = -0.5f; // 위로 올리기 
	
	public bool Revival;
	
	public static Camera_Move me;

	void Awake(){
		me = this;	
	}

	void Update () {
		
		if(PlayManager.me.GS == GameState.Play)
		{
			Distance_value = Target.position.y - this.transform.position.y;
			
			// A factor of 8 × deltaTime closes about 13% of the gap per frame at 60 fps, and also
			// forces x to 0 and z to -10.
			if(Distance_value >1)
		    	this.transform.position = Vector3.Lerp (this.gameObject.transform.position, new Vector3(0, Target.position.y, -10), Follow_Speed * Time.deltaTime);	    
			if(!Revival)		
			{
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + (Time.deltaTime *Up_Speed), this.transform.position.z);		
			}
			
			else
			{
		    	this.transform.position = Vector3.Lerp (this.gameObject.transform.position, new Vector3(0, Target.position.y, -10), Follow_Speed * Time.deltaTime);	    
			}
		}
	}
}
