/*
 * Plays the pre-game countdown. Enabling the component hides every countdown object and starts
 * Count. Count sets the game speed and ready state, reveals four objects in turn and calls
 * PlayManager.RealStart on the last one. It then hides them and deactivates its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class Popup_Start : MonoBehaviour {

	//카운드다운이 되는 오브젝트들 총 4개.
	public GameObject[] CountDown;

	public void OnEnable () {
		// Clears any countdown objects left visible from a previous run.
		for(int i = 0;i<CountDown.Length ;i++)
		{
			CountDown[i].SetActive(false);
		}

		StartCoroutine("Count");
	}

	public IEnumerator Count()
	{
		// The WaitForSeconds below use scaled time, so at GameSpeed 2 each 0.8-second gap lasts
		// 0.4 real seconds.
		Time.timeScale = PlayerData.GameSpeed;
		PlayManager.me.GS = GameState.Ready;
		
		Player_Magician.me.animator.SetBool("Idle",false);
		//visible을 체크한다.
		PlayManager.me.Player_hp_Slider.gameObject.SetActive (true);
		PlayManager.me.Magician_hp_Slider.gameObject.SetActive (true);

		// Indexes 0 to 3 are used directly, so CountDown needs at least four entries.
		CountDown[0].SetActive(true);
		SoundManager.me.Click_2();
		yield return new WaitForSeconds(0.8f);
		CountDown[1].SetActive(true);
		SoundManager.me.Click_2();
		yield return new WaitForSeconds(0.8f);
		CountDown[2].SetActive(true);
		SoundManager.me.Click_2();
		yield return new WaitForSeconds(0.8f);
		CountDown[3].SetActive(true);
		SoundManager.me.Starting ();
		

		//게임 시작함.
		PlayManager.me.RealStart ();


		// RealStart runs first; the countdown objects are hidden 0.5 scaled seconds later.
		yield return new WaitForSeconds(0.5f);

		for(int i = 0;i<CountDown.Length ;i++)
		{
			CountDown[i].SetActive(false);
		}
		
		//카운트다운 창을 끔.
		gameObject.SetActive (false);
	}
}
