/*
 * Runs a scripted dialogue event one step at a time. Enabling the component resets to step 0,
 * opens the shared Event_Talk_Window and starts PositionSetting. For each step, Event_Next and
 * Event_Before set the speaker, action and localized message, swap the step's panel and may call a
 * named method on this object through SendMessage. The movement and cure coroutines raise Waiting,
 * and the navigation methods ignore input until it clears. Event_End records completion and hands
 * control back to PlayManager.
 */
using UnityEngine;
using System.Collections;

public class Popup_Event : MonoBehaviour {

	//이벤트별로 고유번호를 가지고 있어야함.
	public int event_Number;

	//이벤트 종류는 2가지로 나뉨
	public bool After_Event;

	//현재 이벤트 스텝.
	int event_step;

	/// <summary>
	/// All four arrays are indexed by step. event_Speaker.Length sets the number of steps, so the
	/// other three arrays must be at least that long.
	/// </summary>
	public Speaker[] event_Speaker;
	public Event_Action[] event_Action;
	public GameObject[] event_Panel;
	/// <summary>
	/// Each entry names a method on this GameObject that SendMessage calls when its step is shown;
	/// an empty string means no call.
	/// </summary>
	public string[] event_Method;

	//연출제어
	public bool Waiting;

	/// <summary>
	/// These are the walk-in targets for PositionSetting.
	/// </summary>
	public Vector3 Basic_PlayerPosition = new Vector3 (1.5f, 0F, 0F);
	public Vector3 Basic_WizardPosition = new Vector3 (-1.5F, 0F, 0F);

	public void OnEnable()
	{
		//이벤트 사운드 나옴

		SoundManager.me.Click ();


		//변수들 초기화
		event_step = 0;

		//이벤트를 시작.

		Event_Talk_Window.me.EventStart ();
		
		//부모 창은 비활성화 시키고 이벤트 창을 띄움.
		Event_Talk_Window.me.Main_Window.SetActive (false);

		// The back button is hidden on the first page.
		Event_Talk_Window.me.button_before.SetActive (false);
		
		//현 이벤트의 첫번째 페이지를 셋팅함.
		Event_Talk_Window.me.Message_Setting (event_Speaker [event_step],string.Format("Event_{0:000}_{1:000}",event_Number,event_step),event_Action[event_step],After_Event);
		
		//이벤트 패널이 있다면 활성화함.
		if(event_Panel[event_step] != null)
		{
			event_Panel[event_step].SetActive (true);

		}



	
		// The coroutine is started by name and sets Waiting, so navigation stays blocked until
		// both characters reach their spots.
		StartCoroutine("PositionSetting");
	}






	public void Event_Before()
	{
		// All navigation is ignored while a staging coroutine has Waiting set.
		if(!Waiting)
		{
			SoundManager.me.Click ();
			event_step --;
			
			//이전 이벤트의 스텝을 셋팅함.
			if(event_step < 0)
			{
				// The step is clamped at 0, so pressing back on the first page shows page 0 again.
				event_step = 0;
			}
			if(event_step >= 0)
			{
				if(event_step == 0)
				{
					Event_Talk_Window.me.button_before.SetActive (false);
				}
				Event_Talk_Window.me.Main_Window.SetActive (false);
				// The message key pads both numbers to three digits; for example, event 5 step 2
				// gives "Event_005_002".
				Event_Talk_Window.me.Message_Setting (event_Speaker [event_step],string.Format("Event_{0:000}_{1:000}",event_Number,event_step),event_Action[event_step], After_Event);
				
				//이전 이벤트 패널이 있다면 제거함.
				if(event_Panel[event_step+1] != null)
				{
					// Hides the panel of the page just left.
					event_Panel[event_step+1].SetActive (false);
				}
				
				//이벤트 패널이 있다면 활성화함.
				if(event_Panel[event_step] != null)
				{
					event_Panel[event_step].SetActive (true);

				}
				
				//이벤트에 사용될 메소드라면 실행.
				if(event_Method[event_step] != string.Empty)
				{
					// The method is called by name, so a mismatched name only shows up at runtime.
					gameObject.SendMessage(event_Method[event_step]);
				}
			}
		}

	}

	public void Event_Next()
	{
		if(!Waiting)
		{
			//이벤트 스텝을 넘김.
			event_step ++;

			// Any forward step shows the back button, though step methods such as BeforeRemove can
			// hide it again.
			Event_Talk_Window.me.button_before.SetActive (true);

			SoundManager.me.Click ();
			//앞으로 넘길 이벤트가 남았으면 새로운 이벤트의 스텝을 셋팅함.
			if(event_step >= event_Speaker.Length)
			{
				//이전 이벤트 패널이 있다면 제거함.
				if(event_Panel[event_step-1] != null)
				{
					event_Panel[event_step-1].SetActive (false);
				}
				
				// Past the last page, the final panel is hidden and the event closes.
				Event_End ();
			}
			else
			{
				Event_Talk_Window.me.Main_Window.SetActive (false);
				Event_Talk_Window.me.Message_Setting (event_Speaker [event_step],string.Format("Event_{0:000}_{1:000}",event_Number,event_step),event_Action[event_step], After_Event);
				
				//이전 이벤트 패널이 있다면 제거함.
				if(event_Panel[event_step-1] != null && event_Panel[event_step-1].name != "Crazy_Player_111" &&  event_Panel[event_step-1].name != "Crazy_Player_666" &&  event_Panel[event_step-1].name != "Crazy_Player_999")
				{
					// Panels named Crazy_Player_111, _666 and _999 stay active when moving
					// forward, so they remain on screen over later pages.
					event_Panel[event_step-1].SetActive (false);
				}
				
				//이벤트 패널이 있다면 활성화함.
				if(event_Panel[event_step] != null)
				{
					event_Panel[event_step].SetActive (true);
				}
				
				//이벤트에 사용될 메소드라면 실행.
				if(event_Method[event_step] != string.Empty)
				{
					gameObject.SendMessage(event_Method[event_step]);
				}
			}
		}

	}

	public void Event_End()
	{
		// Event_End also checks Waiting, so a call during staging does nothing and the event stays
		// open.
		if(!Waiting)
		{
			//이벤트를 끝냄.
			Event_Talk_Window.me.EventEnd ();
			// Completion is recorded before PlayManager continues.
			Event_Remove();
			
			// Non-after events return through Event_Clear. After-events run StageClear, or
			// LastStageClear when stage_LV is 999.
			if(!After_Event)
			{
				PlayManager.me.Event_Clear();
			}
			else if(Now_Data.me.stage_LV != 999)
			{
				PlayManager.me.StartCoroutine("StageClear");
			}
			else
			{
				PlayManager.me.StartCoroutine("LastStageClear");
			}
		}
	}

	public void LookAtEachOther()
	{
		Player.me.LookatTarget (Player_Magician.me.gameObject.transform);
		Player_Magician.me.LookatTarget (Player.me.gameObject.transform);
	}

	public void LookAtTarget()
	{
		// Uses the current step's panel as the look target; if the step has no panel, nothing
		// turns.
		if(event_Panel[event_step]!=null)
		{
			Player.me.LookatTarget (event_Panel[event_step].transform);
			Player_Magician.me.LookatTarget (event_Panel[event_step].transform);
		}
	}

	public IEnumerator PositionSetting()
	{
		Waiting = true;

		Player.me.animator.SetBool("Move",true);
		Player_Magician.me.animator.SetBool("Move",true);
		// MoveTowards lands exactly on the target once it is within one step, so the exact !=
		// comparison does end the loop.
		while(Player.me.transform.position != Basic_PlayerPosition
		      || Player_Magician.me.transform.position != Basic_WizardPosition)
		{
			// Moves at 10 units per second, which is about 0.17 units per frame at 60 fps.
			float step = 10f* Time.deltaTime;
			
			Player.me.transform.position = Vector3.MoveTowards (Player.me.transform.position,Basic_PlayerPosition ,step);
			Player_Magician.me.transform.position = Vector3.MoveTowards (Player_Magician.me.transform.position,Basic_WizardPosition ,step);
			
			yield return new WaitForEndOfFrame();
		}
		
		Waiting = false;

		Player.me.animator.SetBool("Move",false);
		Player_Magician.me.animator.SetBool("Move",false);

		LookAtEachOther ();
	}

	public IEnumerator MoveToTarget()
	{
		Waiting = true;
		Player.me.animator.SetBool("Move",true);
		// Walks only the player to the current step's panel, so that panel must be set.
		while(Player.me.transform.position != event_Panel[event_step].transform.position)
		{
			float step = 10f* Time.deltaTime;
			
			Player.me.transform.position = Vector3.MoveTowards (Player.me.transform.position,event_Panel[event_step].transform.position ,step);
			
			yield return new WaitForEndOfFrame();
		}
		Player.me.animator.SetBool("Move",false);
		Waiting = false;
	}
	public IEnumerator MoveToTarget_Wizard()
	{
		Waiting = true;
		Player_Magician.me.animator.SetBool("Move",true);
		// The same walk as MoveToTarget, for the magician.
		while(Player_Magician.me.transform.position != event_Panel[event_step].transform.position)
		{
			float step = 10f* Time.deltaTime;
			
			Player_Magician.me.transform.position = Vector3.MoveTowards (Player_Magician.me.transform.position,event_Panel[event_step].transform.position ,step);
			
			yield return new WaitForEndOfFrame();
		}
		Player_Magician.me.animator.SetBool("Move",false);
		Waiting = false;
	}



	public void CurePlayer()
	{
		// Serves as the SendMessage entry point for the Cure coroutine.
		StartCoroutine ("Cure");
	}

	public IEnumerator Cure()
	{
		// The back button is hidden so the cure cannot be stepped back over.
		Event_Talk_Window.me.button_before.SetActive(false);
		Waiting = true;
		Now_Data.Make_OBJ(Now_Data.me.effect_Blink,ref Now_Data.effect_Blink_Number,PlayManager.me.Player_OBJ.transform.position);

		// Hides only the first active crazy player found; the loop stops after one.
		for(int i=0; i<Now_Data.me.Crazy_Players.Length ; i++)
		{
			if(Now_Data.me.Crazy_Players[i].gameObject.active == true)
			{
				Now_Data.me.Crazy_Players[i].gameObject.SetActive (false);

				break;
			}
		}


		SoundManager.me.Skill (10);
		Player.me.Bless_EF.SetActive (true);
		// Waiting stays set for the 3-second effect, so the next page cannot be reached meanwhile.
		yield return new WaitForSeconds(3f);
		SoundManager.me.Congretu();
		Now_Data.Make_OBJ(Now_Data.me.effect_Blink,ref Now_Data.effect_Blink_Number,PlayManager.me.Player_OBJ.transform.position);
		// The negative x scale mirrors the player sprite at size 2.
		Player.me.animator.transform.localScale = new Vector3(-2f,2f,1f);
		
		
		Player.me.animator.SetTrigger("ShortJump");
		Player.me.Bless_EF.SetActive (false);

		Waiting = false;
	}

	public IEnumerator Cure_Fake()
	{
		Event_Talk_Window.me.button_before.SetActive(false);

		Waiting = true;
		// Opens with the same effect and sound as Cure, but leaves the crazy players as they are
		// and waits 2 seconds.
		Now_Data.Make_OBJ(Now_Data.me.effect_Blink,ref Now_Data.effect_Blink_Number,PlayManager.me.Player_OBJ.transform.position);

		SoundManager.me.Skill (10);
		Player.me.Bless_EF.SetActive (true);
		yield return new WaitForSeconds(2f);

		Waiting = false;
	}

	public void CameraShake()
	{
		// Shakes the main camera by up to 1 unit on x and y for 0.4 seconds.
		iTween.ShakePosition(Player_Magician.me.MainCamera.gameObject, iTween.Hash("x",1f,"y",1f,"time",0.4f));
		SoundManager.me.Meteo ();
	}

	public void Event_Remove()
	{
		// Events 16, 20 and 22 are never marked finished, either in memory or in PlayerPrefs.
		if (PlayManager.me.EventNumber != 16
		    &&PlayManager.me.EventNumber != 20
		    && PlayManager.me.EventNumber != 22) 
		{
			PlayerData.Event_Fin[PlayManager.me.EventNumber] = 1;
			// Completion is stored under keys like "Event_Fin_7", so it persists across sessions.
			PlayerPrefs.SetInt (string.Format ("Event_Fin_{0}", PlayManager.me.EventNumber), 1);
		}
	}

	public void Auto_Setting()
	{
		// Turns on auto play, stops joystick movement and hides the auto-play button.
		Now_Data.me.Auto_Possible = true;
		Now_Data.me.Auto = true;
		Joystick.me.MoveEnd ();
		SoundManager.me.Setting ();
		PlayManager.me.AutoPlayNoButton.SetActive (false);
		BeforeRemove ();

	}

	public void Gold_Get_300()
	{
		// Grants 33333 coins through PlayManager.CoinGet.
		PlayManager.me.CoinGet (33333);
		BeforeRemove();
	}

	public void BeforeRemove()
	{
		// Hides the back button so the current step cannot be undone.
		Event_Talk_Window.me.button_before.SetActive(false);
	}
}
