/*
 * Runs one stage map. Map_Setting picks the background and slime cap from stage_Lv, and
 * Making_Start begins a chain of spawn coroutines. Choose_Pattern picks a coroutine by
 * Now_Data.me.Monster_Lv. Each coroutine spawns slimes at Monster_Regen points until slime_count
 * reaches max_Slime, waits, then calls Choose_Pattern again while NowWorking holds. End clears the
 * flags and stops the coroutines by name, and TimeOver switches to the Making_Crazy loop. Deactive
 * and Deactive_Up move the map four stages on or back and register it again in
 * PlayManager.me.Stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ground : MonoBehaviour
{
	//////////////////////////// 변수 설정 ////////////////////////////

	public int slime_count;

	public int max_Slime;
	public int stage_Lv;

	public int generate_count;

	public float regen_Time;

	public int[] SlimeType;

	public Transform[] Monster_Regen;

	public GameObject[] BG_Type;

	public bool NowWorking;
	public bool CrazyWorking;
	private int Pattern_Turn;

	public GameObject LastStone;

	public void Map_Setting()
	{
		int Stage_GetBG;
		// Maps the stage's place within each block of 100 to a background: 1–10 gives 0, 11–20
		// gives 1, 91–100 gives 9. Stage 100 computes (1-1)/10 = 0 and is then forced to 9 below;
		// stage 250 gives 49/10 = 4.
		Stage_GetBG = ((stage_Lv % 100 <= 0 ? 1 : stage_Lv % 100) - 1) / 10;
		if (stage_Lv % 100 == 0)
			Stage_GetBG = 9;

		for (int I = 0; I < BG_Type.Length; I++)
		{
			BG_Type[I].SetActive(false);
		}
		// BG_Type needs at least ten entries, because index 9 is reachable.
		BG_Type[Stage_GetBG].SetActive(true);
		if (stage_Lv == 999)
			LastStone.SetActive(true);
		else
			LastStone.SetActive(false);
		// One extra slime for every 10 stages on top of 8, capped at 30; for example, stage 45
		// gives 12, and stage 220 or higher gives 30.
		max_Slime = 8 + (stage_Lv / 10);
		if (max_Slime > 30)
			max_Slime = 30;
	}

	public void Making_Start()
	{
		NowWorking = true;
		// slime_count is reset only here, and every spawn loop stops once it reaches max_Slime.
		slime_count = 0;
		generate_count = 0;
		Choose_Pattern();
	}

	public void End()
	{
		NowWorking = false;
		CrazyWorking = false;
		// The names must match the coroutine methods, because Unity's string-based StopCoroutine
		// only stops coroutines that were started by name.
		StopCoroutine("Making_Slime_A");
		StopCoroutine("Making_Slime_B");
		StopCoroutine("Making_Slime_C");
		StopCoroutine("Making_Slime_D");
		StopCoroutine("Making_Slime_E");
		StopCoroutine("Making_Crazy");
	}

	public void Deactive()
	{
		// Moves the map out of view below and advances stage_Lv by 4, so this object now serves
		// the stage four ahead; that index must exist in Stages.
		transform.position = new Vector3(0, -12, 4);
		stage_Lv += 4;
		PlayManager.me.Stages[stage_Lv] = this;
		Map_Setting();
	}

	public void Deactive_Up()
	{
		transform.position = new Vector3(0, 12, -4);
		stage_Lv -= 4;
		PlayManager.me.Stages[stage_Lv] = this;
		Map_Setting();
	}

	public void TimeOver()
	{
		End();
		// End clears CrazyWorking, so it is set again after the call and before Making_Crazy
		// starts.
		CrazyWorking = true;
		StartCoroutine("Making_Crazy");
	}

	/// <summary>
	/// Does nothing outside the Play state, and starts no normal pattern on boss stages. Below
	/// Monster_Lv 1, Pattern_Turn alternates B and A; levels 1–4 use C, 5–9 use E, and 10 or more
	/// use A. In the crazy state it restarts Making_Crazy instead.
	/// </summary>
	public void Choose_Pattern()
	{
		if (PlayManager.me.GS == GameState.Play)
		{
			if (!CrazyWorking)
			{
				if (!PlayManager.me.BossStage)
				{
					if (Now_Data.me.Monster_Lv < 1)
					{
						if (Pattern_Turn == 0)
						{
							Pattern_Turn = 1;
							StartCoroutine("Making_Slime_B");
						}
						else
						{
							Pattern_Turn = 0;
							StartCoroutine("Making_Slime_A");
						}
					}
					else if (Now_Data.me.Monster_Lv < 5)
					{
						StartCoroutine("Making_Slime_C");
					}
					else if (Now_Data.me.Monster_Lv < 10)
					{
						StartCoroutine("Making_Slime_E");
					}
					else
					{
						StartCoroutine("Making_Slime_A");
					}

				}
			}
			else
			{
				StartCoroutine("Making_Crazy");
			}
		}
	}

	public IEnumerator Making_Slime_A()
	{
		for (int i = 0; i < Monster_Regen.Length && slime_count < max_Slime; i++)
		{
			// (i + 1) % 4 == 1 picks indices 0, 4, 8 and so on, one spawn point in every four.
			if ((i + 1) % 4 == 1)
			{
				// The pooled slime at the current Slimes_Number is given the next point's index
				// before it spawns, wrapping to 0 past the end; with 8 points, i = 7 gives 0.
				Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = i + 1;

				if (Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number >= Monster_Regen.Length)
					Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = 0;


				int Slime_N = SlimeType[Random.Range(0, SlimeType.Length)];
				Generate_Slime(Slime_N, i);
				SoundManager.me.CreateMonster();
				yield return new WaitForSeconds(0.3f);
			}
		}
		// Waits half of regen_Time before the next pattern; the restart is skipped once End has
		// cleared NowWorking.
		yield return new WaitForSeconds(regen_Time * 0.5f);
		if (NowWorking)
		{
			StopCoroutine("Making_Slime_A");
			Choose_Pattern();
		}
	}

	public IEnumerator Making_Slime_B()
	{
		for (int i = 0; i < Monster_Regen.Length && slime_count < max_Slime; i++)
		{
			// (i + 1) % 4 == 3 picks indices 2, 6, 10 and so on.
			if ((i + 1) % 4 == 3)
			{
				Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = i + 1;

				if (Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number >= Monster_Regen.Length)
					Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = 0;


				int Slime_N = SlimeType[Random.Range(0, SlimeType.Length)];
				Generate_Slime(Slime_N, i);
				SoundManager.me.CreateMonster();
				yield return new WaitForSeconds(0.3f);
			}
		}
		yield return new WaitForSeconds(regen_Time * 0.5f);
		if (NowWorking)
		{
			StopCoroutine("Making_Slime_B");
			Choose_Pattern();
		}
	}

	public IEnumerator Making_Slime_C()
	{
		for (int i = 0; i < Monster_Regen.Length && slime_count < max_Slime; i++)
		{
			// (i + 1) % 2 == 0 picks the odd indices 1, 3, 5, so half the points are used, with a
			// longer 0.7 × regen_Time pause.
			if ((i + 1) % 2 == 0)
			{
				Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = i + 1;

				if (Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number >= Monster_Regen.Length)
					Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = 0;


				int Slime_N = SlimeType[Random.Range(0, SlimeType.Length)];
				Generate_Slime(Slime_N, i);
				SoundManager.me.CreateMonster();
				yield return new WaitForSeconds(0.3f);
			}
		}
		yield return new WaitForSeconds(regen_Time * 0.7f);
		if (NowWorking)
		{
			StopCoroutine("Making_Slime_C");
			Choose_Pattern();
		}
	}

	/// <summary>
	/// Spawns at four consecutive points from Start_Point, and Generate_Slime indexes Monster_Regen
	/// directly, so Start_Point + 3 must stay below its length.
	/// </summary>
	public IEnumerator Making_Slime_D(int Start_Point)
	{
		for (int i = Start_Point; i < Start_Point + 4 && slime_count < max_Slime; i++)
		{
			Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = i + 1;

			if (Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number >= Monster_Regen.Length)
				Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = 0;


			int Slime_N = SlimeType[Random.Range(0, SlimeType.Length)];
			Generate_Slime(Slime_N, i);
			SoundManager.me.CreateMonster();
			yield return new WaitForSeconds(0.4f);
		}
		yield return new WaitForSeconds(regen_Time);
		if (NowWorking)
		{
			StopCoroutine("Making_Slime_D");
			Choose_Pattern();
		}
	}

	/// <summary>
	/// Uses every spawn point, 0.4 s apart, then pauses for the full regen_Time.
	/// </summary>
	public IEnumerator Making_Slime_E()
	{
		for (int i = 0; i < Monster_Regen.Length && slime_count < max_Slime; i++)
		{
			Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = i + 1;

			if (Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number >= Monster_Regen.Length)
				Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = 0;


			int Slime_N = SlimeType[Random.Range(0, SlimeType.Length)];
			Generate_Slime(Slime_N, i);
			SoundManager.me.CreateMonster();
			yield return new WaitForSeconds(0.4f);
		}
		yield return new WaitForSeconds(regen_Time);
		if (NowWorking)
		{
			StopCoroutine("Making_Slime_E");
			Choose_Pattern();
		}
	}

	/// <summary>
	/// Does nothing outside Play. The type is written to the slime at the current Slimes_Number
	/// before Make_OBJ takes that counter by ref, and a hit effect is spawned at the same point
	/// first.
	/// </summary>
	public void Generate_Slime(int Slime_Number, int Waypoint_Number)
	{
		if (PlayManager.me.GS == GameState.Play)
		{
			Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = Slime_Number;
			Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Monster_Regen[Waypoint_Number].position);
			Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, Monster_Regen[Waypoint_Number].position);
			slime_count++;
		}
	}

	/// <summary>
	/// Draws each spawn point as a red sphere of radius 0.1 in the editor.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (Monster_Regen.Length != 0)
			for (int i = 0; i < Monster_Regen.Length; i++)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(Monster_Regen[i].position, 0.1f);
			}
	}

	/// <summary>
	/// Spawns at every point with the type from GameData.Change_SlimeNumber(stage_Lv) rather than
	/// SlimeType. After 0.5 s, while CrazyWorking holds, it calls Choose_Pattern, which starts this
	/// loop again.
	/// </summary>
	public IEnumerator Making_Crazy()
	{
		for (int i = 0; i < Monster_Regen.Length && slime_count < max_Slime; i++)
		{
			Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = i + 1;

			if (Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number >= Monster_Regen.Length)
				Now_Data.me.Slimes[Now_Data.me.Slimes_Number].waypoint_Number = 0;


			int Slime_N = SlimeType[Random.Range(0, SlimeType.Length)];
			Generate_Slime(GameData.Change_SlimeNumber(stage_Lv), i);
			SoundManager.me.CreateMonster();
			yield return new WaitForSeconds(0.3f);
		}
		yield return new WaitForSeconds(0.5f);
		if (CrazyWorking)
		{
			Choose_Pattern();
		}
	}

	/// <summary>
	/// Spawns the boss at a random point (Random.Range excludes the upper bound) with
	/// waypoint_Number one above that index, then plays the hit effect there one second later.
	/// </summary>
	public IEnumerator Boss_Making()
	{
		int Waypoint_Number = Random.Range(0, Monster_Regen.Length);
		Now_Data.me.Boss_Slimes[Now_Data.me.Boss_Slimes_Number].Slime_Number = Now_Data.me.boss_Number;
		Now_Data.me.Boss_Slimes[Now_Data.me.Boss_Slimes_Number].waypoint_Number = Waypoint_Number + 1;
		Now_Data.Make_OBJ(Now_Data.me.Boss_Slimes, ref Now_Data.me.Boss_Slimes_Number, Monster_Regen[Waypoint_Number].position);
		yield return new WaitForSeconds(1);
		Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, Monster_Regen[Waypoint_Number].position);
	}
}
