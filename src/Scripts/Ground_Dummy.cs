/*
 * A platform that resets when enabled and drops away when the player touches it. Awake records the
 * local position, and OnEnable restores it and fades alpha back to 1. A Player-tagged trigger
 * starts a rocking rotation, then a delayed fall and fade, and the platform deactivates itself
 * through Exit.
 */
using UnityEngine;

public class Ground_Dummy : MonoBehaviour
{
	private Vector3 BasicPosition;

	public void Awake()
	{
		BasicPosition = transform.localPosition;
	}

	public void OnEnable()
	{
		transform.localPosition = BasicPosition;
		// iTween.Stop with no arguments stops every tween in the scene, not only this object's.
		iTween.Stop();
		iTween.ColorTo(gameObject, iTween.Hash("a", 1f, "time", 0.1f, "easetype", "easeInBack"));
	}

	private void OnTriggerEnter2D(Collider2D Target)
	{
		if(Target.gameObject.tag == "Player")
		{
			iTween.RotateTo(gameObject, iTween.Hash("z", -3f, "delay", 0f, "time", 0.1f, "looptype", "pingPong" ));
			// After a 1 s delay the platform moves down 5 units over 1.5 s, and oncomplete then
			// calls Exit on this object by name.
			iTween.MoveBy(gameObject, iTween.Hash("y", -5f, "delay", 1f, "time", 1.5f, "oncomplete", "Exit"));
			iTween.ColorTo(gameObject, iTween.Hash("a", 0f, "delay", 1f,  "time", 0.5f, "easetype", "easeInBack"));
		}
	}

	private void Exit()
	{
		gameObject.SetActive(false);
	}
}
