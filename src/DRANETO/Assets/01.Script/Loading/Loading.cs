/*
 * Loads player data, then after a 0.1-second delay additively loads the prologue or SceneName.
 * Loading_End, reachable through the static me, fades the loading sprite and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

	public static Loading me;

	public string SceneName;

	public TweenAlpha Loading_Images;

	public GameObject Loading_Sprite;

	void Start () {
		me = this;

		PlayerData.Load ();
		StartCoroutine ("Starting");
	}
   public IEnumerator Starting()
	{
		yield return new WaitForSeconds (0.1f);

		// A FirstPlay of zero sends the player to the prologue instead of SceneName.
		if (PlayerData.FirstPlay == 0) {
			
			Application.LoadLevelAdditiveAsync ("Prolouge");
		
		} else {
			
			Application.LoadLevelAdditiveAsync (SceneName);

		}
	}

   public IEnumerator Loading_End()
   {
     Loading_Images.enabled=true;
	 iTween.FadeTo (Loading_Sprite, iTween.Hash("alpha",0,"time",1f));

	 yield return new WaitForSeconds(3f);
	  
	  Destroy (gameObject);


   }

}
