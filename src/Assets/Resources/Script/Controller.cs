/*
 * Forwards input actions to the player singletons, acting only in game states PlayManager allows.
 * Controller_A_B decides whether Attack reaches Player and which player gets the extra Fight_End
 * call. Charge sets Player_Magician charging and, outside demo mode, flies pooled particles from
 * the skill position toward the mp target.
 */
using UnityEngine;

public class Controller : MonoBehaviour
{
	public bool Controller_A_B;
	public iTween.EaseType easeType;
	
	public void Attack()
	{
		if(PlayManager.me.GS == GameState.Play)
		{
			if(Controller_A_B)
			{
				Player.me.Attack();				
			}
		}
	}
	
	public void Charge(){
		// Charge does nothing while a lobby manager exists.
		if(Lobby_Manager.me == null)
		{
			if(PlayManager.me.GS == GameState.Play || PlayManager.me.GS == GameState.Tutorial)
			{
				
				if(Player_Magician.me.Charging == false)
				{
					if(PlayManager.me.GS != GameState.End){
						Player_Magician.me.Charging = true;
						Player_Magician.me.Charging_Particle.SetActive(true);
						SoundManager.me.Charge();
				
					}
				}
				// Checked after the block above, so the first call both starts charging and
				// launches a particle.
				if(Player_Magician.me.Charging)
				{		
					if(PlayManager.me.Demo == false)
					{
						SoundManager.me.Make_Ball();
					
						Vector3 newPos;
						// The skill position is projected to screen space, then into UI camera
						// world space at depth -1.
						newPos = Player_Magician.me.MainCamera.WorldToScreenPoint (Player_Magician.me.Skill_Position.position);
						newPos = new Vector3(newPos.x, newPos.y, -1);
				
						Now_Data.me.mp_Particle[Now_Data.mp_Particle_Number].transform.position = Player_Magician.me.UI_Camera.ScreenToWorldPoint(newPos);
						
						Now_Data.me.mp_Particle[Now_Data.mp_Particle_Number].SetActive(true);				
						// Each flight lasts 1 to 1.7 seconds; iTween then sends Exit to the
						// particle.
						iTween.MoveTo(Now_Data.me.mp_Particle[Now_Data.mp_Particle_Number],iTween.Hash(
							"x",Player_Magician.me.mp_Target.position.x + 1, 
							"y", Player_Magician.me.mp_Target.position.y,
							"z", -1, 
							"time", 1 + Random.Range(0,0.7f), "easetype", easeType, "oncomplete", "Exit"));
						// Round-robin pool index: with five particles it runs 0 to 4, then wraps
						// to 0.
						Now_Data.mp_Particle_Number ++;
						if(Now_Data.mp_Particle_Number >= Now_Data.me.mp_Particle.Length)
						{
							Now_Data.mp_Particle_Number = 0;
						}
					}
				}
			}
		}
	}
	
	public void Fight_End(){
		
		if(PlayManager.me != null)
		{
			if(PlayManager.me.GS == GameState.Play)
			{
				
				Player.me.Fight_End();
				
				if(Controller_A_B)
				{
					Player.me.Fight_End();
				}else
				{
					Player_Magician.me.Fight_End();
				}
			}
		}
	}
	
	public void FireBall()
	{
		if(PlayManager.me.GS == GameState.Play)
		{
			// The coroutine is started by name on Player_Magician.
			Player_Magician.me.StartCoroutine("FireShot");		
		}
	}
	
	
}
