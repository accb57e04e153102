/*
 * Drives the player character: each frame it keeps the character inside a fixed play box, and in
 * auto mode it walks toward a chosen slime or boss slime. Touching a monster starts a three-step
 * attack cycle through animator triggers, and Attack later deals damage to the stored target after
 * hard-skin, fire, critical and double-damage adjustments. Missiles, bombs and lasers lower the
 * shared hp in Now_Data unless invincibility is on, and Die hands off to PlayManager's GameOver
 * coroutine and to Player_Magician. Skill_Get and Skill_Finish switch buff flags in Now_Data and
 * start or end PlayManager's skill timers. The code relies on the static instances Now_Data.me,
 * PlayManager.me, SoundManager.me and Player_Magician.me being set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;

[System.Serializable]
public class Player : MonoBehaviour
{
    /// <summary>
    /// Static instance assigned in Awake, so if several Player objects exist, the one that runs
    /// Awake last is used.
    /// </summary>
    public static Player me;
    /// <summary>
    /// Gates behaviour: Normal allows auto movement and collision attacks, Fighting blocks the
    /// parameterless Attack_Setting, and Death blocks damage, healing and attacks.
    /// </summary>
    public PlayerState PS;
    public CH_Direction direction;
    /// <summary>
    /// Reset from Now_Data in Awake and after fights; Attack_Setting drops it to 0.5 while
    /// fighting.
    /// </summary>
    public float move_Speed = 0.0f;
    public float Z_order = 0.5f;

    public GameObject[] Skill_Get_Effect;
    public GameObject[] Skill_Fin_Effect;
    public GameObject Revival_Set_EF;
    public GameObject Revival_EF;
    public UILabel GetScore_Label;
    public UILabel GetDMG_Label;
    public GameObject Shield_Messege;
    public GameObject Shield_Particle;
    public GameObject Charge_Particle;
    public GameObject Clear_Particle;
    public GameObject Critical;
    public GameObject Haste_EF;
    public GameObject Malpung;
    public GameObject Malpung_Exmark;
    public GameObject Cure_EF;
    public GameObject Bless_EF;
    public Transform mp_Target;
    public Camera MainCamera;
    public Camera UI_Camera;

    /// <summary>
    /// Cycles 0, 1, 2 and picks the next attack animation; after a trigger fires it already holds
    /// the index of the following step.
    /// </summary>
    private int attack_count;
    public float Sensetive = 1f;
    private bool Max_Charge;

    public Animator animator;
    public GameObject target_Slime;
    /// <summary>
    /// Damage multiplier set by Attack_Setting, raised by critical bonuses and cut by hard skin
    /// inside Attack.
    /// </summary>
    public float attack_Per;

    /// <summary>
    /// Set when auto mode finds no target, which makes AutoFighting do nothing; only Finding clears
    /// it once a target exists.
    /// </summary>
    public bool Wait = false;
    public Transform Follow_Target_Slime;
    /// <summary>
    /// Counts failed random picks in FindTargetSlime; it is reset only when it passes 10, so
    /// failures carry over between calls.
    /// </summary>
    private int Random_Rotation = 0;

    void Awake()
    {
        me = this;
        // Now_Data.me must already be assigned when this Awake runs.
        move_Speed = Now_Data.me.Player_move_Speed;
    }


    void Update()
    {
        Z_Update();
        // Auto movement runs only in the Normal state, so it pauses while fighting and after
        // death.
        if (Now_Data.me.Auto && PlayManager.me != null && PS == PlayerState.Normal && PlayManager.me.GS == GameState.Play)
        {
            AutoFighting();
        }
    }
    public void Z_Update()
    {
        // Clamps x to [-4, 4] and y to [-2, 3], then sets z to half of y, so depth follows height;
        // for example y = -2 gives z = -1.
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4.0f, 4.0f), Mathf.Clamp(transform.position.y, -2.0f, 3.0f), transform.position.y * 0.5f);
    }
    public void Finding()
    {
        // 공격할 타겟이 없을때
        if (Follow_Target_Slime == null)
        {
            // Ordinary slimes are searched first; a boss slime is chosen only if no ordinary slime
            // was found.
            FindTargetSlime();
        }
        if (Follow_Target_Slime == null)
        {
            FindTargetBossSlime();
        }

        if (Follow_Target_Slime != null)
        {
            // Clearing Wait lets AutoFighting resume moving toward the new target.
            Wait = false;
        }
    }

    public void AutoFighting()
    {
        if (!Wait)
        {
            // 공격할 타겟이 있을때
            if (Follow_Target_Slime != null)
            {
                LookatTarget(Follow_Target_Slime);
                if (Now_Data.me.Fast)
                {
                    // Haste doubles the step; with move_Speed 2 and a 0.016 s frame, the player
                    // moves 0.064 units instead of 0.032.
                    transform.position = Vector3.MoveTowards(transform.position, Follow_Target_Slime.position, move_Speed * 2.0f * Time.deltaTime);
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, Follow_Target_Slime.position, move_Speed * Time.deltaTime);
                }
                animator.SetBool("Move", true);
                // Restores the normal speed, undoing the 0.5 that Attack_Setting sets during a
                // fight.
                move_Speed = Now_Data.me.Player_move_Speed;
            }
            else
            {
                animator.SetBool("Move", false);
                move_Speed = Now_Data.me.Player_move_Speed;
                // With no target, movement stops until Finding clears Wait.
                Wait = true;
            }
        }
    }
    //슬라임 모드 일때 타겟을 찾아줌.
    public void FindTargetSlime()
    {
        // The int overload excludes the upper bound, so Num is a valid index; Slimes must not be
        // empty.
        int Num = Random.RandomRange(0, Now_Data.me.Slimes.Length);
        // An inactive or dead pick counts as a failure and leads to another attempt.
        if (!Now_Data.me.Slimes[Num].gameObject.active || Now_Data.me.Slimes[Num].ES == EnemyState.Die)
        {
            Random_Rotation++;
            // After more than 10 failures the random search gives up and scans in array order,
            // also requiring hp > 0; if nothing qualifies, the target stays null.
            if (Random_Rotation > 10)
            {
                Random_Rotation = 0;
                Follow_Target_Slime = null;
                for (int i = 0; i < Now_Data.me.Slimes.Length; i++)
                {
                    if (Now_Data.me.Slimes[i].gameObject.active && Now_Data.me.Slimes[i].hp > 0 && Now_Data.me.Slimes[i].ES != EnemyState.Die)
                    {
                        Follow_Target_Slime = Now_Data.me.Slimes[i].transform;
                        break;
                    }
                }
            }
            else
            {
                // This recursion is bounded because every failure raises Random_Rotation toward
                // the fallback scan.
                FindTargetSlime();
            }
        }
        else
        {
            // Random_Rotation is not reset here, so a later call can reach the fallback scan after
            // fewer failures.
            Follow_Target_Slime = Now_Data.me.Slimes[Num].transform;
        }

    }
    public void FindTargetBossSlime()
    {
        // Picks the first boss in array order that is active and not dead.
        for (int i = 0; i < Now_Data.me.Boss_Slimes.Length; i++)
        {
            if (Now_Data.me.Boss_Slimes[i].gameObject.active && Now_Data.me.Boss_Slimes[i].ES != EnemyState.Die)
            {
                Follow_Target_Slime = Now_Data.me.Boss_Slimes[i].transform;
                break;
            }
        }
    }


    public IEnumerator DestroyAfterFrame(GameObject go)
    {
        yield return new WaitForEndOfFrame();
        go.SetActive(false);
    }


    /// <summary>
    /// A missile is consumed through Exit, while bombs and lasers are left in place; a hit that
    /// deals damage spawns the hit effect here and again inside Hurt.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D Target)
    {
        if (PS != PlayerState.Death)
        {
            //탄수에 닿았을때
            if (Target.gameObject.tag == "Misile")
            {
                Misile Msl = Target.gameObject.GetComponent<Misile>();
                Msl.Exit();
                Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, animator.transform.position);
                if (!Now_Data.me.Invinsible)
                {
                    Hurt(Msl.DMG);
                }
                else
                {
                    Defense();
                }
            }
            if (Target.gameObject.tag == "Bomb" || Target.gameObject.tag == "Lazer")
            {
                Misile Msl = Target.gameObject.GetComponent<Misile>();
                Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, animator.transform.position);
                if (!Now_Data.me.Invinsible)
                {
                    Hurt(Msl.DMG);
                }
                else
                {
                    Defense();
                }
            }

        } 
    }

    /// <summary>
    /// Called on every physics step while in contact; the state checks mean only the first step in
    /// the Normal state starts an attack, because Attack_Setting switches to Fighting.
    /// </summary>
    public void OnCollisionStay2D(Collision2D Target)
    {
        if (Target.gameObject.tag == "Monster" && PS == PlayerState.Normal && PlayManager.me.GS == GameState.Play)
        {
            // Horizontal offset: a positive value means the monster is to the right of the player.
            float Angle = Target.transform.position.x - transform.position.x;
            //좌측방향 일때.
            if (direction == CH_Direction.Left)
            {
                // The player turns only when the monster is behind the current facing; either way
                // it attacks.
                if (Angle > 0)
                {
                    LookatTarget(Target.transform);
                    Attack_Setting(Target.gameObject, 1.0f);
                }
                else
                {
                    Attack_Setting(Target.gameObject, 1.0f);
                }
            }
            //우측방향 일때.
            if (direction == CH_Direction.Right)
            {
                if (Angle < 0)
                {
                    LookatTarget(Target.transform);
                    Attack_Setting(Target.gameObject, 1.0f);
                }
                else
                {
                    Attack_Setting(Target.gameObject, 1.0f);
                }
            }
        }
    }


    /// <summary>
    /// Unlike the parameterless overload, this does not refuse while already Fighting, and it also
    /// stores the target and the multiplier that Attack uses.
    /// </summary>
    public void Attack_Setting(GameObject Target, float Attack_Per)
    {
        if (PS != PlayerState.Death)
        {
            PS = PlayerState.Fighting;
            move_Speed = 0.5f;

            target_Slime = Target;
            this.attack_Per = Attack_Per;

            // Advances A to B to C and back to A across successive calls.
            switch (attack_count)
            {
                case 0:
                    animator.SetTrigger("Attack_A");
                    attack_count++;
                    break;
                case 1:
                    animator.SetTrigger("Attack_B");
                    attack_count++;
                    break;
                case 2:
                    animator.SetTrigger("Attack_C");
                    attack_count = 0;
                    break;
            }
            // Adds a flat bonus, for example 1.0 becomes 1.5.
            if (Now_Data.me.CriticCritical)
            {
                this.attack_Per += 0.5f;
            }
        }
    }
    /// <summary>
    /// Overload that only advances the animation cycle; it leaves target_Slime, attack_Per and
    /// move_Speed unchanged.
    /// </summary>
    public void Attack_Setting()
    {
        if (PS != PlayerState.Death && PS != PlayerState.Fighting)
        {
            PS = PlayerState.Fighting;

            switch (attack_count)
            {
                case 0:
                    animator.SetTrigger("Attack_A");
                    attack_count = 1;
                    break;
                case 1:
                    animator.SetTrigger("Attack_B");
                    attack_count = 2;
                    break;
                case 2:
                    animator.SetTrigger("Attack_C");
                    attack_count = 0;
                    break;
            }
        }
    }
    public void Attack()
    {
        PS = PlayerState.Fighting;
        // attack_count already points one step ahead, so 1 means Attack_A just played and 0 means
        // Attack_C.
        switch (attack_count)
        {
            case 1:
                SoundManager.me.Attack_A();
                break;
            case 2:
                SoundManager.me.Attack_B();
                break;
            case 0:
                SoundManager.me.Attack_C();
                break;
        }
        //타겟이 아직 날라가지 않은 있을때 공격가능.
        if (target_Slime != null && target_Slime.active)
        {
            Enemy Target_ES = target_Slime.GetComponent<Enemy>();
            if (Target_ES != null)
            {
                if (Target_ES.ES != EnemyState.Die)
                {
                    // Hard skin cuts the multiplier to a fifth before any critical bonus, for
                    // example 1.0 × 0.2 = 0.2, and then 0.7 after a critical hit; attack_Per is
                    // not reset here, so the change stays until the next Attack_Setting call that
                    // passes a multiplier.
                    if (Target_ES.hardSkin)
                    {
                        Target_ES.Immune_Effect.SetActive(false);
                        Target_ES.Immune_Effect.SetActive(true);
                        attack_Per *= 0.2f;
                    }
                    // Striking a fire enemy costs the player half of that enemy's DMG, unless
                    // invincibility turns the hit into a shield effect.
                    if (Target_ES.fire)
                    {
                        if (!Now_Data.me.Invinsible)
                        {
                            Hurt(Target_ES.DMG * 0.5f);
                        }
                        else
                        {
                            Defense();
                        }
                    }
                    // Chance in percent, base plus skill bonus; with 10 and 5, a roll of 15 or
                    // less in [0, 100] is a critical hit.
                    if (UnityEngine.Random.Range(0.0f, 100.0f) <= Now_Data.me.Player_Critic_Per + Now_Data.me.Skill_Value_B[10])
                    {
                        Target_ES.Critical_Effect.SetActive(false);
                        Target_ES.Critical_Effect.SetActive(true);
                        attack_Per += 0.5f;
                    }
                    if (Now_Data.me.Attack_Double)
                    {
                        // Starts the enemy's Hurt coroutine by name; for example 100 damage × 0.7
                        // × 2 = 140.
                        Target_ES.StartCoroutine("Hurt", Now_Data.me.Player_attack_DMG * attack_Per * 2.0f);
                    }
                    else
                    {
                        Target_ES.StartCoroutine("Hurt", Now_Data.me.Player_attack_DMG * attack_Per);
                    }
                }
                else
                {
                    // A target that is already dead ends the fight instead.
                    Fight_End();
                }
            }
        }
    }
    public void Fight_End()
    {
        if (PS != PlayerState.Death)
        {
            PS = PlayerState.Normal;
            move_Speed = Now_Data.me.Player_move_Speed;
            // Also stops any remaining physics motion so the player does not drift after fighting.
            rigidbody2D.velocity = new Vector2(0, 0);
        }
    }

    /// <summary>
    /// In Demo mode the damage becomes 0, but the effects, knockback and label still play.
    /// </summary>
    public void Hurt(float DMG)
    {
        if (PlayManager.me.Demo)
        {
            DMG = 0.0f;
        }
        if (PS != PlayerState.Death)
        {
            // Being hit ends any Fighting state, so the next collision can start a new attack.
            PS = PlayerState.Normal;
            Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, animator.transform.position);
            SoundManager.me.Hurt();
            animator.SetTrigger("Hurt");
            // Knockback of 0.2 units away from the facing direction.
            if (direction == CH_Direction.Right)
            {
                transform.Translate(Vector3.left * 0.2f);
            }
            if (direction == CH_Direction.Left)
            {
                transform.Translate(Vector3.right * 0.2f);
            }
            GetDMG_Label.gameObject.SetActive(false);
            GetDMG_Label.text = "-" + DMG.ToString("N0");
            GetDMG_Label.gameObject.SetActive(true);
            Now_Data.me.Player_hp -= DMG;
            PlayManager.me.Hp_Update();
            // Uses exact equality, so Die runs only when the subtraction leaves hp at exactly 0.
            if (Now_Data.me.Player_hp == 0)
            {
                Die();
            }
        }
    }
    /// <summary>
    /// Caps hp at the maximum, for example hp 80 + 30 with max 100 gives 100, while the label still
    /// shows +30; unlike Hurt, this does not call Hp_Update.
    /// </summary>
    public void Heal(float DMG)
    {
        if (PS != PlayerState.Death)
        {
            Cure_EF.SetActive(false);
            Cure_EF.SetActive(true);
            SoundManager.me.HP_Get();
            GetDMG_Label.gameObject.SetActive(false);
            GetDMG_Label.text = "+" + DMG.ToString("N0");
            GetDMG_Label.gameObject.SetActive(true);
            Now_Data.me.Player_hp += DMG;
            if (Now_Data.me.Player_hp > Now_Data.me.Player_max_hp)
            {
                Now_Data.me.Player_hp = Now_Data.me.Player_max_hp;
            }
        }
    }
    /// <summary>
    /// Turning each object off and on again restarts its effect even if it was already showing.
    /// </summary>
    public void Defense()
    {
        SoundManager.me.Shield();
        Shield_Particle.SetActive(false);
        Shield_Particle.SetActive(true);
        Shield_Messege.SetActive(false);
        Shield_Messege.SetActive(true);
    }

    /// <summary>
    /// Marks both the player and Player_Magician as dead and starts GameOver in PlayManager.
    /// </summary>
    public void Die()
    {
        move_Speed = 0.0f;
        PS = PlayerState.Death;
        animator.SetTrigger("Die");
        PlayManager.me.StartCoroutine("GameOver");


        gameObject.layer = 13; Player_Magician.me.PS = PlayerState.Death;
        Player_Magician.me.animator.SetTrigger("Die");
    }

    /// <summary>
    /// Converts the player's world position to screen space with MainCamera, then into UI_Camera's
    /// space at z = -1, and flies the next pooled mana particle to mp_Target over 1 to 1.5 seconds,
    /// calling Exit when the move ends.
    /// </summary>
    public void ManaPotion_Get()
    {
        SoundManager.me.Make_Ball();

        Vector3 newPos = MainCamera.WorldToScreenPoint(transform.position);
        newPos = new Vector3(newPos.x, newPos.y, -1.0f);
        Now_Data.me.mp_Particle[Now_Data.mp_Particle_Number].transform.position = UI_Camera.ScreenToWorldPoint(newPos);
        Now_Data.me.mp_Particle[Now_Data.mp_Particle_Number].SetActive(true);

        iTween.MoveTo(Now_Data.me.mp_Particle[Now_Data.mp_Particle_Number], iTween.Hash("x", mp_Target.position.x,
                                                                                        "y", mp_Target.position.y,
                                                                                        "z", -1.0f, "time", 1.0f + Random.Range(0.0f, 0.5f), "easetype", "easeInOutBack",
                                                                                        "oncomplete", "Exit"));

        // Ring-buffer index into the pooled particles, wrapping to 0 after the last one.
        Now_Data.mp_Particle_Number++;

        if (Now_Data.mp_Particle_Number >= Now_Data.me.mp_Particle.Length)
        {
            Now_Data.mp_Particle_Number = 0;
        }
    }

    /// <summary>
    /// Number 0 is haste, 1 is bless and 2 is shield; Buff_time goes into PlayManager's timer, and
    /// Skill_Finish with the same number reverses the buff.
    /// </summary>
    public void Skill_Get(int Number, float Buff_time)
    {
        Now_Data.Make_OBJ(Now_Data.me.effect_Casting, ref Now_Data.effect_Casting_Number, transform.position);
        Skill_Get_Effect[Number].SetActive(false);
        Skill_Get_Effect[Number].SetActive(true);
        PlayManager.me.Skill_Checker[Number] = true;
        PlayManager.me.Skill_Time[Number] = Buff_time;
        switch (Number)
        {
            case 0:
                Haste_EF.SetActive(false);
                Haste_EF.SetActive(true);
                Now_Data.me.Fast = true;
                move_Speed = Now_Data.me.Player_move_Speed;
                break;
            case 1:
                Bless_EF.SetActive(false);
                Bless_EF.SetActive(true);

                Player_Magician.me.Bless_EF.SetActive(false);
                Player_Magician.me.Bless_EF.SetActive(true);

                Now_Data.me.Bless = true;
                break;
            case 2:
                Shield_Particle.SetActive(true);

                Player_Magician.me.Shield_Particle.SetActive(true);
                Now_Data.me.Invinsible = true;
                break;
        }
    }
    /// <summary>
    /// Undoes what Skill_Get set for the same number, and also plays the end effects; for bless and
    /// shield it does this on both characters.
    /// </summary>
    public void Skill_Finish(int Number)
    {
        Skill_Get_Effect[Number].SetActive(false);

        Skill_Fin_Effect[Number].SetActive(false);
        Skill_Fin_Effect[Number].SetActive(true);
        SoundManager.me.Buff_End();

        switch (Number)
        {
            case 0:
                Haste_EF.SetActive(false);
                Now_Data.me.Fast = false;
                move_Speed = Now_Data.me.Player_move_Speed;
                Now_Data.Make_OBJ(Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, transform.position);
                break;
            case 1:
                Bless_EF.SetActive(false);
                Player_Magician.me.Bless_EF.SetActive(false);
                Now_Data.me.Bless = false;
                Now_Data.Make_OBJ(Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, transform.position);
                Now_Data.Make_OBJ(Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.transform.position);
                break;
            case 2:
                Shield_Particle.SetActive(false);
                Player_Magician.me.Shield_Particle.SetActive(false);
                Now_Data.me.Invinsible = false;
                Now_Data.Make_OBJ(Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, transform.position);
                Now_Data.Make_OBJ(Now_Data.me.effect_Buff_End, ref Now_Data.effect_Buff_End_Number, Player_Magician.me.transform.position);
                break;
        }
    }

    /// <summary>
    /// Faces the target by flipping the sign of the sprite's x scale; if both x positions are
    /// equal, the direction stays as it was.
    /// </summary>
    public void LookatTarget(Transform Target)
    {
        if ((transform.position - Target.position).x > 0)
        {
            direction = CH_Direction.Left;
            animator.gameObject.transform.localScale = new Vector3(-2.0f, 2.0f, 0.0f);
        }
        else if ((transform.position - Target.position).x < 0)
        {
            direction = CH_Direction.Right;
            animator.gameObject.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
        }

    }
}
