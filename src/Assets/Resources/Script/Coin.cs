/*
 * Handles a collectible pickup whose effect depends on its own tag. Touching a Player, Magician or
 * Die_Ground object awards it through PlayManager during play, or through Lobby_Manager when there
 * is no PlayManager, and then deactivates it. When Now_Data reports Magnetic, any pickup not
 * tagged Coin becomes a trigger and is pulled toward Target.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {
	
	public int Gold = 1;
	public Transform Target;

	float y_position;
	 
	public int Item_Number;
	
	bool follow;
	
	float speed;
	
	void OnEnable()
	{
		follow = false;
		if(Now_Data.me.Magnetic)
			if(this.gameObject.tag != "Coin")
			{
				this.collider2D.isTrigger = true;
				StartCoroutine("Follow_Player");
				
			}
	}
	
	IEnumerator Follow_Player()
	{
		// Waits 0.1 to 0.3 seconds before pulling, then deactivates the object 0.5 seconds later
		// whether or not it reached Target.
		yield return new WaitForSeconds(0.1f + Random.Range(0, 0.2f));
		follow = true;		
		yield return new WaitForSeconds(0.5f);
		this.gameObject.SetActive(false);
	}
	
	void OnTriggerEnter2D(Collider2D Target)
	{
		// Target here is the collider parameter, not the field; Die_Ground awards only Coin and
		// Crystal tags.
		if(Target.gameObject.tag == "Die_Ground")
		{
			if (gameObject.tag == "Coin") {
				SoundManager.me.GetCoin ();
				Get_Gold ();
			} 
			if (gameObject.tag == "Crystal")
			{
				Get_crystal();
			}
			
			this.gameObject.SetActive(false);
		}
		if(Target.gameObject.tag == "Player" || Target.gameObject.tag == "Magician")
		{
			if(gameObject.tag == "Coin")
			{
				Get_Gold();
				SoundManager.me.GetCoin();
			}
			if(gameObject.tag == "Jam")
			{
				SoundManager.me.GetJam();
				Get_Gold();
			}
			if(gameObject.tag == "Crystal")
			{
				Get_crystal();
			}
			if(gameObject.tag == "Potion"){
				
				PlayManager.me.Potion_Get();
			}
			if(gameObject.tag == "M_Potion"){
				
				Player.me.ManaPotion_Get();
			}
			if(gameObject.tag == "Item")
			{
				SoundManager.me.ItemGet();
				PlayManager.me.ItemGet(Item_Number);
			}
			
			this.gameObject.SetActive(false);
		}
	}
	public void Get_Gold()
	{
		if(PlayManager.me != null)
		{
			PlayManager.me.CoinGet(Gold);
		}
		else
		{
			Lobby_Manager.me.CoinGet(Gold);
		}
	}
	public void Get_crystal()
	{
		SoundManager.me.GetCrystal();
		if(PlayManager.me != null)
		{
			PlayManager.me.StartCoroutine("CrystalGet");
		}else{
			Lobby_Manager.me.CrystalGet(1);
		}

	}
	
	void Update()
	{
		if(follow)
		{
			// The MoveTowards step equals the accumulated time, so the pull accelerates, e.g. a
			// step of 0.5 units per frame after half a second.
			speed+=Time.deltaTime;
			this.transform.position = Vector3.MoveTowards(this.transform.position, Target.position, speed);
		}
	}
}
