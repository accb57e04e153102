/*
 * Controls the wizard character: it keeps the character inside a fixed area each frame, takes
 * damage from projectiles, tracks death and invisibility, and casts twelve skills chosen by
 * number. Other scripts reach it through the static me field, and it reads and writes shared state
 * on Now_Data.me: hp, mp, skill values, pooled effect arrays and their rotating index counters.
 * Casting spends mana and then dispatches, either by a direct call or by starting a coroutine by
 * its name, so the coroutine names must match those strings. Death and healing also reach
 * Player.me and PlayManager.me. FireBall only picks a target and sets an animator trigger; the
 * projectile launch lives in FireShot, which uses the same Target_Slime.
 */
using UnityEngine;
using System.Collections;

public class Player_Magician : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; if more than one instance wakes, the last one replaces the reference.
	/// </summary>
	public static Player_Magician me;

	/// <summary>
	/// Death gates most methods: once set, the per-frame loop stops and Hurt, Heal, Casting,
	/// Invisible and Fight_End do nothing.
	/// </summary>
	public PlayerState PS;
	public bool Charging;
	public CH_Direction direction;
	public Animator animator;
	public bool invincibility;
	public bool invisibility;
	public float move_Speed;
	public GameObject Clear_Particle;
	public GameObject Charging_Particle;
	public GameObject Shield_Particle;
	public GameObject Shield_Messege;
	public GameObject Revival_Set_EF;
	public GameObject Revival_EF;
	public UILabel GetScore_Label;
	public UILabel GetDMG_Label;
	public Transform Skill_Position;
	public Transform mp_Target;
	public Transform Target_Slime;
	public Camera MainCamera;
	public Camera UI_Camera;
	public GameObject Firewall_EF;
	public GameObject FrostNova_EF;
	public GameObject Meteoswarm_EF;
	public GameObject MeteoBall_EF;
	public GameObject MeteoEnd_EF;
	public GameObject IceField_EF;
	public GameObject[] Blizzard_EF;
	public GameObject Confuse_EF;
	public GameObject Cure_EF;
	public GameObject Bless_EF;
	public GameObject Malpung;
	public GameObject Malpung_Exmark;

	/// <summary>
	/// Counts missed random picks in FindTargetSlime. It is reset only after more than 30 misses,
	/// so misses carry over between calls.
	/// </summary>
	private int Random_Rotation;

	/// <summary>
	/// Casting writes indexes 0 to 3, so this needs at least four entries.
	/// </summary>
	public Skill_Button_Play[] skill_Buttons;

	// Use this for initialization
	void Awake(){
		me = this;
		// Copied once at wake, so later changes to the Now_Data value are not picked up. Die sets
		// it to 0.
		move_Speed = Now_Data.me.Player_move_Speed;
		StartCoroutine("update");
	}
	
	// Update is called once per frame
	public IEnumerator update(){
		Z_Update ();
		yield return new WaitForEndOfFrame ();
		if (PS != PlayerState.Death) {
			StartCoroutine("update");
		}
	}


	public void Z_Update(){
		// The z value uses the unclamped y. For example, at y = 4 the result is y = 3 and z = 2. A
		// smaller y always gives a smaller z.
		transform.position = new Vector3 (
			Mathf.Clamp (transform.position.x, -4f, 4f),
			Mathf.Clamp (transform.position.y, -2f, 3f),
			transform.position.y * 0.5f
			);
	}

	/// <summary>
	/// Demo mode zeroes the damage, but the shake, sound, label and animation still play. Charging
	/// is cleared and the camera shakes even after death, because both happen before the Death
	/// check.
	/// </summary>
	public void Hurt(float DMG){
		if (PlayManager.me.Demo) {
			DMG = 0;
		}
		Charging = false;

		iTween.ShakePosition(MainCamera.gameObject, iTween.Hash("x", 0.1f,"y", 0.1f,"time", 0.05f));

		if (PS != PlayerState.Death) {
			Charging_Particle.SetActive(false);

			PS = PlayerState.Fighting;
			Now_Data.Make_OBJ(Now_Data.me.effect_Hitted,ref Now_Data.effect_Hitted_Number,animator.transform.position);
			SoundManager.me.Hurt();
			animator.SetTrigger("Hurt");

			// Turning the label off and back on re-enables it on every hit, even if it is still
			// showing from the previous one.
			GetDMG_Label.gameObject.SetActive(false);
			// N0 rounds to a whole number with group separators. In an English culture, a damage
			// of 1234.6 shows as "-1,235".
			GetDMG_Label.text = string.Format("-{0:N0}",DMG);
			GetDMG_Label.gameObject.SetActive(true);
			
			Now_Data.me.Wizard_hp -= DMG;
			PlayManager.me.Hp_Update ();

			// Zero counts as dead. Die runs only once, because it sets PS to Death and later calls
			// to Hurt skip this block.
			if (Now_Data.me.Wizard_hp <= 0) {
				Die();
			}
		}
	}

	/// <summary>
	/// Plays the shield sound and restarts both shield visuals by toggling them off and on, without
	/// changing hp.
	/// </summary>
	public void Defense(){
		SoundManager.me.Shield();
		Shield_Particle.SetActive(false);
		Shield_Particle.SetActive(true);
		Shield_Messege.SetActive(false);
		Shield_Messege.SetActive(true);
	}


	/// <summary>
	/// A Misile is consumed through Exit on contact. Bomb and Lazer objects are not, so they stay
	/// and can hit again. The hit effect spawns whether or not the player is invincible.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D Target){
		if (PS != PlayerState.Death) {
			if( Target.gameObject.tag == "Misile"){
				Misile M = Target.gameObject.GetComponent<Misile>();

				M.Exit();

				Now_Data.Make_OBJ(Now_Data.me.effect_Hitted,ref Now_Data.effect_Hitted_Number,animator.transform.position);

				// This check reads Now_Data.me.Invinsible, not the invincibility field on this
				// class.
				if(!Now_Data.me.Invinsible){
					Hurt(M.DMG);
				}else{
					Defense();
				}
			}
			if( Target.gameObject.tag == "Bomb" || Target.gameObject.tag == "Lazer" ){
				Misile M = Target.gameObject.GetComponent<Misile>();
				
				Now_Data.Make_OBJ(Now_Data.me.effect_Hitted,ref Now_Data.effect_Hitted_Number,animator.transform.position);
				
				if(!Now_Data.me.Invinsible){
					Hurt(M.DMG);
				}else{
					Defense();
				}
			}
		}
	}

	/// <summary>
	/// The sign of the x difference picks the side. An equal x leaves direction and every offset
	/// unchanged. A scale of -2 mirrors the sprite, and the charge particle and skill origin are
	/// mirrored to match.
	/// </summary>
	public void LookatTarget(Transform Target){
		if ((transform.position - Target.position).x > 0) {
			direction = CH_Direction.Left;
			animator.gameObject.transform.localScale = new Vector3(-2f, 2f, 0);
			Charging_Particle.transform.localPosition = new Vector3 (-0.25f, 1.5f, 0);
			Skill_Position.localPosition = new Vector3 (-0.19f, 1.45f, 0);
		} else if((transform.position - Target.position).x < 0){
			direction = CH_Direction.Right;
			animator.gameObject.transform.localScale = new Vector3(2f, 2f, 0);
			Charging_Particle.transform.localPosition = new Vector3 (0.25f, 1.5f, 0);
			Skill_Position.localPosition = new Vector3 (0.19f, 1.45f, 0);
		}
	}

	public void Fight_End(){
		if (PS != PlayerState.Death) {
			PS = PlayerState.Normal;
		}
	}

	/// <summary>
	/// Also kills Player.me, starts the game-over coroutine on PlayManager by name and moves this
	/// object to layer 13.
	/// </summary>
	public void Die(){
		move_Speed = 0;
		PS = PlayerState.Death;
		animator.SetTrigger("Die");

		Player.me.PS = PlayerState.Death;
		Player.me.animator.SetTrigger ("Die");

		PlayManager.me.StartCoroutine ("GameOver");

		gameObject.layer = 13;
	}

	/// <summary>
	/// Moves the object to layer 12 and fades the sprite to half alpha over one second.
	/// Invidible_End reverses both, restoring layer 0 and full alpha.
	/// </summary>
	public void Invisible(){
		if (PS != PlayerState.Death) {
			invisibility = true;
			gameObject.layer = 12;
			iTween.FadeTo(animator.gameObject,iTween.Hash("a",0.5f,"time",1f));
		}
	}

	public void Invidible_End(){
		if (PS != PlayerState.Death) {
			animator.SetTrigger("Move");
			gameObject.layer = 0;
			invisibility = false;
			iTween.FadeTo(animator.gameObject,iTween.Hash("a",1f,"time",0.4f));
		}
	}

	/// <summary>
	/// The world position is converted to screen space with MainCamera, then back to world space
	/// with UI_Camera using a depth of -1, so the particle appears over the wizard in the UI. The
	/// pool index wraps: with 10 particles, index 9 is used and the counter then returns to 0.
	/// </summary>
	public void ManaPotion_Get(){		
		SoundManager.me.Make_Ball ();

		Vector3 newPos = MainCamera.WorldToScreenPoint(transform.position);
		newPos = new Vector3 (newPos.x, newPos.y, -1);
		Now_Data.me.mp_Particle [Now_Data.mp_Particle_Number].transform.position = UI_Camera.ScreenToWorldPoint (newPos);

		Now_Data.me.mp_Particle [Now_Data.mp_Particle_Number].SetActive (true);
		// The flight takes a random 1 to 1.7 seconds. Exit is called on the particle when the
		// tween completes.
		iTween.MoveTo(Now_Data.me.mp_Particle [Now_Data.mp_Particle_Number], iTween.Hash("x",mp_Target.position.x,"y",mp_Target.position.y,"z",-1f,"time",1 + Random.Range(0f,0.7f),"easetype","easeInOutBack","oncomplete","Exit"));
		
		Now_Data.mp_Particle_Number++;
		if (Now_Data.mp_Particle_Number >= Now_Data.me.mp_Particle.Length) {
			Now_Data.mp_Particle_Number = 0;
		}

	}

	public void CancelCharge(){
		Charging_Particle.SetActive(false);
		
		Charging = false;
	}

	/// <summary>
	/// Mana is spent before dispatch. A skill number outside 0 to 11 still spends mana and plays
	/// the sound, and FireBall keeps the cost spent even when it finds no target.
	/// </summary>
	public void Casting(int Skill_Number,float MPcost){
		if (PS != PlayerState.Death) {
			Now_Data.me.mp -= MPcost;
			skill_Buttons [0].ManaEnough = false;
			skill_Buttons [1].ManaEnough = false;
			skill_Buttons [2].ManaEnough = false;
			skill_Buttons [3].ManaEnough = false;

			SoundManager.me.Skill (Skill_Number);

			// Case 0 is a plain call because FireBall is not a coroutine. Every other case starts
			// a coroutine by name, so renaming any of those methods stops that skill silently.
			switch(Skill_Number){
			case 0:
				FireBall ();
				break;
			case 1:
				StartCoroutine("FireWall");
				break;
			case 2:
				StartCoroutine("Meteoswarm");
				break;
			case 3:
				StartCoroutine("FrostNova");
				break;
			case 4:
				StartCoroutine("IceField");
				break;
			case 5:
				StartCoroutine("Blizzard");
				break;
			case 6:
				StartCoroutine("Blink");
				break;
			case 7:
				StartCoroutine("Haste");
				break;
			case 8:
				StartCoroutine("Confusion");
				break;
			case 9:
				StartCoroutine("Heal");
				break;
			case 10:
				StartCoroutine("Bless");
				break;
			case 11:
				StartCoroutine("Protection");
				break;
			}
		}
	}

	/// <summary>
	/// Target priority is a random live slime, then the first live boss slime, then the first live
	/// crazy swordman. Only when a target is found are the state, charge and animation trigger
	/// changed.
	/// </summary>
	public void FireBall(){
		FindTargetSlime ();
		if (Target_Slime == null) {
			FindTargetBossSlime();
		}
		if (Target_Slime == null) {
			FindTargetCrazySwordman();
		}

		if (Target_Slime != null) {
			PS = PlayerState.Fighting;
			
			CancelCharge ();
			animator.SetTrigger ("FireBall");
		}
	}

	/// <summary>
	/// The projectile flies to the target's position as it was when the tween started, taking 0.3
	/// seconds. After 0.4 seconds, the FireBall_Get effect just before the current counter is
	/// hidden. When the counter is 0, this wraps to the last element.
	/// </summary>
	public IEnumerator FireShot(){
		LookatTarget (Target_Slime);
		Now_Data.me.effect_FireBall [Now_Data.effect_FireBall_Number].transform.position = transform.position;
		Now_Data.me.effect_FireBall [Now_Data.effect_FireBall_Number].SetActive (true);
		iTween.MoveTo(Now_Data.me.effect_FireBall [Now_Data.effect_FireBall_Number], iTween.Hash("x",Target_Slime.position.x,"y",Target_Slime.position.y,"z",Target_Slime.position.z,"time",0.3f,"easetype","easeInOutSine","oncomplete","Exit"));
		
		Now_Data.effect_FireBall_Number ++;
		if (Now_Data.effect_FireBall_Number >= Now_Data.me.effect_FireBall.Length) {
			Now_Data.effect_FireBall_Number = 0;
		}

		yield return new WaitForSeconds (0.4f);

		int removeNumber = Now_Data.effect_FireBall_Get_Number - 1;

		if (removeNumber < 0) {
			removeNumber = Now_Data.me.effect_FireBall_Get.Length - 1;
		}

		Now_Data.me.effect_FireBall_Get[removeNumber].SetActive(false);
	}

	public void FindTargetSlime(){
		// The integer overload excludes the maximum, so with 8 slimes ran is 0 to 7.
		int ran = Random.RandomRange(0,Now_Data.me.Slimes.Length);
		if (!Now_Data.me.Slimes [ran].active || Now_Data.me.Slimes [ran].ES == EnemyState.Die) {
			Random_Rotation ++;
			// Each miss recurses. After more than 30 misses, a linear scan takes the first live
			// slime instead, or leaves null if none is found.
			if(Random_Rotation > 30){
				Random_Rotation = 0;
				Target_Slime = null;
				for (int i = 0; i < Now_Data.me.Slimes.Length; i ++) {
					if(Now_Data.me.Slimes[i].gameObject.active && Now_Data.me.Slimes[i].ES != EnemyState.Die){
						Target_Slime = Now_Data.me.Slimes[i].transform;
						break;
					}
				}
			}else{
				FindTargetSlime();
			}
		} else {
			Target_Slime = Now_Data.me.Slimes [ran].transform;
		}
	}

	public void FindTargetBossSlime(){
		
		// Picks the first live boss in array order. If none is found, Target_Slime keeps whatever
		// value it already had.
		for (int i = 0; i < Now_Data.me.Boss_Slimes.Length; i ++) {
			if(Now_Data.me.Boss_Slimes[i].gameObject.active && Now_Data.me.Boss_Slimes[i].ES != EnemyState.Die){
				Target_Slime = Now_Data.me.Boss_Slimes[i].transform;
				break;
			}
		}
	}

	public void FindTargetCrazySwordman(){
		for (int i = 0; i < Now_Data.me.Crazy_Players.Length; i ++) {
			if(Now_Data.me.Crazy_Players[i].gameObject.active && Now_Data.me.Crazy_Players[i].ES != EnemyState.Die){
				Target_Slime = Now_Data.me.Crazy_Players[i].transform;
				break;
			}
		}
	}

	/// <summary>
	/// Reuses the FrostNova animation. Toggling the wall off and on restarts it at the wizard's
	/// position.
	/// </summary>
	public IEnumerator FireWall(){

		PS = PlayerState.Fighting;
		CancelCharge ();
		animator.SetTrigger ("FrostNova");

		Firewall_EF.transform.position = transform.position;
		Firewall_EF.SetActive (false);
		Firewall_EF.SetActive (true);

		// Skill_Value_B[1] sets the wall's lifetime in seconds. The explosion then spawns at the
		// wizard's position at that moment, which may have changed.
		yield return new WaitForSeconds (Now_Data.me.Skill_Value_B[1]);

		Now_Data.Make_OBJ (Now_Data.me.effect_FireBall_Get, ref Now_Data.effect_FireBall_Get_Number, transform.position);
		SoundManager.me.Explosion ();
		Firewall_EF.SetActive (false);
	}

	/// <summary>
	/// FireBall picks a target and sets its trigger as part of the cast.
	/// </summary>
	public IEnumerator Meteoswarm(){
		PS = PlayerState.Fighting;
		CancelCharge ();
		FireBall ();

		Meteoswarm_EF.SetActive (false);
		Meteoswarm_EF.SetActive (true);
		
		MeteoBall_EF.SetActive (false);
		MeteoBall_EF.SetActive (true);

		// Damage lands 2 seconds after the cast, together with the impact effect, the shake and
		// the sound.
		yield return new WaitForSeconds (2f);
		
		MeteoBall_EF.SetActive (false);
		MeteoEnd_EF.SetActive (false);
		MeteoEnd_EF.SetActive (true);

		iTween.ShakePosition(MainCamera.gameObject, iTween.Hash("x", 0.5f,"y", 0.5f,"time", 0.4f));
		SoundManager.me.Meteo ();

		for (int i = 0; i < Now_Data.me.Slimes.Length; i ++) {
			if(Now_Data.me.Slimes[i].active){
				Now_Data.me.Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[2]);
				Now_Data.me.Slimes[i].StartCoroutine("Jump");
			}
		}

		for (int i = 0; i < Now_Data.me.Boss_Slimes.Length; i ++) {
			if(Now_Data.me.Boss_Slimes[i].active){
				// Boss slimes take triple damage: a Skill_Value_A[2] of 100 deals 300 to each
				// active boss.
				Now_Data.me.Boss_Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[2] * 3);
				Now_Data.me.Boss_Slimes[i].StartCoroutine("Jump");
				Now_Data.me.Boss_Slimes[i].Critical_Effect.SetActive(false);
				Now_Data.me.Boss_Slimes[i].Critical_Effect.SetActive(true);
			}
		}

		for (int i = 0; i < Now_Data.me.Crazy_Players.Length; i ++) {
			if(Now_Data.me.Crazy_Players[i].active){
				Now_Data.me.Crazy_Players[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[2]);
				Now_Data.me.Crazy_Players[i].StartCoroutine("Jump");
			}
		}

		// Waits one second after the 0.4 second shake, then resets Player.me's camera to a fixed
		// position.
		yield return new WaitForSeconds (1f);
		Player.me.MainCamera.gameObject.transform.position = new Vector3 (0, -1, -8);
	}

	/// <summary>
	/// Unlike most skills, this does not set PS to Fighting.
	/// </summary>
	public IEnumerator FrostNova(){

		CancelCharge ();
		animator.SetTrigger ("FrostNova");

		FrostNova_EF.transform.position = transform.position;
		FrostNova_EF.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		FrostNova_EF.SetActive (true);
		// The effect grows from 0.1 to Skill_Value_B[3] in x and y, and to 10 in z, over 0.5
		// seconds. It is hidden at 0.7 seconds.
		iTween.ScaleTo (FrostNova_EF, iTween.Hash ("x", Now_Data.me.Skill_Value_B [3], "y", Now_Data.me.Skill_Value_B [3], "z", 10f, "time", 0.5f));

		yield return new WaitForSeconds (0.7f);
		FrostNova_EF.SetActive (false);
	}

	public IEnumerator IceField(){
		PS = PlayerState.Fighting;
		CancelCharge ();
		animator.SetTrigger ("FrostNova");

		IceField_EF.SetActive (false);
		IceField_EF.SetActive (true);

		// Enemies that are already frozen, or have no hp, are skipped entirely. Fire-flagged
		// enemies take double damage. Enemies with iceSkill take damage but show the immune effect
		// instead of being frozen for Skill_Value_B[4] seconds.
		for (int i = 0; i < Now_Data.me.Slimes.Length; i ++) {
			if(Now_Data.me.Slimes[i].active && !Now_Data.me.Slimes[i].Ice && Now_Data.me.Slimes[i].hp > 0){
				if(Now_Data.me.Slimes[i].fire){
					Now_Data.me.Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[4] * 2);
				}else{
					Now_Data.me.Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[4]);
				}
				if(!Now_Data.me.Slimes[i].iceSkill){
					Now_Data.me.Slimes[i].StartCoroutine("Iced",Now_Data.me.Skill_Value_B[4]);
				}else{
					Now_Data.me.Slimes[i].Immune_Effect.SetActive(false);
					Now_Data.me.Slimes[i].Immune_Effect.SetActive(true);
				}
				// Waits 0.03 seconds after each enemy hit, so the effect ripples across enemies.
				// Later enemies are checked only when their turn comes. Ten eligible enemies add
				// about 0.3 seconds.
				yield return new WaitForSeconds(0.03f);
			}
		}

		for (int i = 0; i < Now_Data.me.Boss_Slimes.Length; i ++) {
			if(Now_Data.me.Boss_Slimes[i].active && !Now_Data.me.Boss_Slimes[i].Ice && Now_Data.me.Boss_Slimes[i].hp > 0){
				if(Now_Data.me.Boss_Slimes[i].fire){
					Now_Data.me.Boss_Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[4]*2);
				}else{
					Now_Data.me.Boss_Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[4]);
				}
				if(!Now_Data.me.Boss_Slimes[i].iceSkill){
					Now_Data.me.Boss_Slimes[i].StartCoroutine("Iced",Now_Data.me.Skill_Value_B[4]);
				}else{
					Now_Data.me.Boss_Slimes[i].Immune_Effect.SetActive(false);
					Now_Data.me.Boss_Slimes[i].Immune_Effect.SetActive(true);
				}
				yield return new WaitForSeconds(0.03f);
			}
		}

		for (int i = 0; i < Now_Data.me.Crazy_Players.Length; i ++) {
			if(Now_Data.me.Crazy_Players[i].active && !Now_Data.me.Crazy_Players[i].Ice && Now_Data.me.Crazy_Players[i].hp > 0){
				if(Now_Data.me.Crazy_Players[i].fire){
					Now_Data.me.Crazy_Players[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[4] * 2);
				}else{
					Now_Data.me.Crazy_Players[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[4]);
				}
				if(!Now_Data.me.Crazy_Players[i].iceSkill){
					Now_Data.me.Crazy_Players[i].StartCoroutine("Iced",Now_Data.me.Skill_Value_B[4]);
				}else{
					Now_Data.me.Crazy_Players[i].Immune_Effect.SetActive(false);
					Now_Data.me.Crazy_Players[i].Immune_Effect.SetActive(true);
				}
				yield return new WaitForSeconds(0.03f);
			}
		}

		yield return new WaitForSeconds (0.8f);
		IceField_EF.SetActive (false);
	}

	


	/// <summary>
	/// Follows the IceField pattern with values at index 5. Slimes are staggered by 0.01 seconds
	/// and the other groups by 0.03 seconds.
	/// </summary>
	public IEnumerator Blizzard(){
		PS = PlayerState.Fighting;
		CancelCharge ();
		animator.SetTrigger ("FrostNova");

		for (int i = 0; i < Blizzard_EF.Length; i ++) {
			Blizzard_EF[i].SetActive(true);
		}

		for (int i = 0; i < Now_Data.me.Slimes.Length; i ++) {
			if(Now_Data.me.Slimes[i].active && !Now_Data.me.Slimes[i].Ice && Now_Data.me.Slimes[i].hp > 0){
				if(Now_Data.me.Slimes[i].fire){
					Now_Data.me.Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[5] * 2);
				}else{
					Now_Data.me.Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[5]);
				}
				if(!Now_Data.me.Slimes[i].iceSkill){
					Now_Data.me.Slimes[i].StartCoroutine("Iced",Now_Data.me.Skill_Value_B[5]);
				}else{
					Now_Data.me.Slimes[i].Immune_Effect.SetActive(false);
					Now_Data.me.Slimes[i].Immune_Effect.SetActive(true);
				}
				yield return new WaitForSeconds(0.01f);
			}
		}

		for (int i = 0; i < Now_Data.me.Boss_Slimes.Length; i ++) {
			if(Now_Data.me.Boss_Slimes[i].active && !Now_Data.me.Boss_Slimes[i].Ice && Now_Data.me.Boss_Slimes[i].hp > 0){
				if(Now_Data.me.Boss_Slimes[i].fire){
					Now_Data.me.Boss_Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[5]*2);
				}else{
					Now_Data.me.Boss_Slimes[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[5]);
				}
				if(!Now_Data.me.Boss_Slimes[i].iceSkill){
					Now_Data.me.Boss_Slimes[i].StartCoroutine("Iced",Now_Data.me.Skill_Value_B[5]);
				}else{
					Now_Data.me.Boss_Slimes[i].Immune_Effect.SetActive(false);
					Now_Data.me.Boss_Slimes[i].Immune_Effect.SetActive(true);
				}
				yield return new WaitForSeconds(0.03f);
			}
		}

		for (int i = 0; i < Now_Data.me.Crazy_Players.Length; i ++) {
			if(Now_Data.me.Crazy_Players[i].active && !Now_Data.me.Crazy_Players[i].Ice && Now_Data.me.Crazy_Players[i].hp > 0){
				if(Now_Data.me.Crazy_Players[i].fire){
					Now_Data.me.Crazy_Players[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[5] * 2);
				}else{
					Now_Data.me.Crazy_Players[i].StartCoroutine("Hurt",Now_Data.me.Skill_Value_A[5]);
				}
				if(!Now_Data.me.Crazy_Players[i].iceSkill){
					Now_Data.me.Crazy_Players[i].StartCoroutine("Iced",Now_Data.me.Skill_Value_B[5]);
				}else{
					Now_Data.me.Crazy_Players[i].Immune_Effect.SetActive(false);
					Now_Data.me.Crazy_Players[i].Immune_Effect.SetActive(true);
				}
				yield return new WaitForSeconds(0.03f);
			}
		}

		// The visuals stay for 1.5 seconds after the last enemy is processed, so their total time
		// grows with the number of enemies.
		yield return new WaitForSeconds (1.5f);

		for (int i = 0; i < Blizzard_EF.Length; i ++) {
			Blizzard_EF[i].SetActive(false);
		}
	}

	public IEnumerator Blink(){
		CancelCharge ();
		animator.SetTrigger("Jump");

		Now_Data.Make_OBJ (Now_Data.me.effect_Blink, ref Now_Data.effect_Blink_Number, new Vector3 (transform.position.x, transform.position.y + 0.708f, transform.position.z));
		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, new Vector3 (transform.position.x, transform.position.y + 0.708f, transform.position.z));
		
		// The disappear effects play, then the jump lands 0.3 seconds later.
		yield return new WaitForSeconds (0.3f);

		// The new spot lies in the opposite half on each axis. For example, from (-2, 1), x is
		// drawn from 0 to 3.2 and y from -1.8 to 0. Both ranges stay inside the Z_Update clamp.
		float X = 0;
		
		if (transform.position.x < 0) {
			X = Random.Range (0f, 3.2f);
		} else {
			X = Random.Range (-3.2f, 0f);
		}

		float Y = 0;
		if (transform.position.y < 0) {
			Y = Random.Range (0f, 2f);
		} else {
			Y = Random.Range (-1.8f, 0f);
		}
		
		// z follows the same y * 0.5 rule as Z_Update.
		transform.position = new Vector3 (
			X,
			Y,
			Y * 0.5f
			);
		Now_Data.Make_OBJ (Now_Data.me.effect_Blink, ref Now_Data.effect_Blink_Number, new Vector3 (transform.position.x, transform.position.y + 0.708f, transform.position.z));
		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, new Vector3 (transform.position.x, transform.position.y + 0.708f, transform.position.z));
		
		animator.SetTrigger ("Falling");
	}

	public IEnumerator Haste(){
		CancelCharge ();
		animator.SetTrigger ("Haste");

		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, Skill_Position.position);
		yield return new WaitForSeconds (0.1f);
		// Haste, Bless and Protection hand their Skill_Value_A amount to Player.me.Skill_Get,
		// using indexes 0, 1 and 2.
		Player.me.Skill_Get (0, Now_Data.me.Skill_Value_A[7]);
	}

	/// <summary>
	/// Affects only regular slimes, not bosses or crazy swordmen.
	/// </summary>
	public IEnumerator Confusion(){
		CancelCharge ();
		PS = PlayerState.Fighting;
		animator.SetTrigger ("FrostNova");

		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, Skill_Position.position);
		yield return new WaitForSeconds (0.1f);

		Confuse_EF.SetActive (false);
		Confuse_EF.SetActive (true);

		for(int i = 0; i < Now_Data.me.Slimes.Length; i ++){
			if(Now_Data.me.Slimes[i].active  && !Now_Data.me.Slimes[i].Ice && Now_Data.me.Slimes[i].hp > 0){
				// Waits 0.05 seconds before each eligible slime, so how long the effect shows
				// grows with the number of eligible slimes.
				yield return new WaitForSeconds(0.05f);
				Now_Data.me.Slimes[i].StartCoroutine("Confusion",Now_Data.me.Skill_Value_A[8]);
			}
		}

		Confuse_EF.SetActive (false);
	}

	public IEnumerator Heal(){
		CancelCharge ();
		animator.SetTrigger ("FrostNova");

		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, Skill_Position.position);
		yield return new WaitForSeconds (0.1f);

		// Heals Player.me first, then the wizard 0.1 seconds later, by the same Skill_Value_A[9]
		// amount.
		Player.me.Heal (Now_Data.me.Skill_Value_A[9]);

		yield return new WaitForSeconds (0.1f);
		Heal (Now_Data.me.Skill_Value_A[9]);
	}

	public void Heal(float DMG){
		if (PS != PlayerState.Death) {
			Cure_EF.SetActive (false);
			Cure_EF.SetActive (true);

			SoundManager.me.HP_Get ();

			GetDMG_Label.gameObject.SetActive (false);
			GetDMG_Label.text = string.Format ("+{0:N0}",DMG);
			GetDMG_Label.gameObject.SetActive (true);
			
			// hp is capped at the maximum: with hp 80, a maximum of 100 and a heal of 50, hp ends
			// at 100.
			Now_Data.me.Wizard_hp += DMG;
			if(Now_Data.me.Wizard_hp > Now_Data.me.Wizard_max_hp){
				Now_Data.me.Wizard_hp = Now_Data.me.Wizard_max_hp;
			}
		}

	}

	public IEnumerator Bless(){
		CancelCharge ();
		Debug.Log("블레스!");
		animator.SetTrigger ("FrostNova");

		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, Skill_Position.position);
		yield return new WaitForSeconds (0.1f);

		Player.me.Skill_Get (1, Now_Data.me.Skill_Value_A[10]);
	}

	public IEnumerator Protection(){
		CancelCharge ();
		Debug.Log("Protection!");
		animator.SetTrigger ("ShortCasting");
		
		Now_Data.Make_OBJ (Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, Skill_Position.position);
		yield return new WaitForSeconds (0.1f);
		
		Player.me.Skill_Get (2, Now_Data.me.Skill_Value_A[11]);
	}

}
