/*
 * Drives one pooled slime enemy in a 2D arena: on enable it loads stats and behaviour flags from
 * the GameData tables by Slime_Number, then Update moves it toward a waypoint or its current
 * target and counts down ranged attacks. Attack_Ready starts the attack animation, Attack deals
 * melee damage or launches a missile from the shared Now_Data pools, and Attack_Fin returns ES to
 * Normal. Damage arrives through collision and trigger callbacks that start the Hurt coroutine,
 * and zero hp runs Die, which updates kill counters, spawns children and drops, then hands off to
 * RealRemove to reset and deactivate the object for reuse. ES is the shared gate, and most methods
 * do nothing once it is Die. A swordman-flagged instance swaps the player to the wizard while it
 * lives and restores the swordman when it goes away.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
		/// <summary>
		/// Index into GameData.slime for ordinary slimes. For bosses, Slime_Number % 10 indexes
		/// GameData.Boss_slime, values of 100 and up pick the smaller boss layout, and 101 and 102
		/// scale the swordman boss hp. A change takes effect only at the next Status_Setting.
		/// </summary>
		public int Slime_Number;
	
		/// <summary>
		/// Only an inspector default. Status_Setting overwrites it with a negative value, so
		/// translating along directToTarget, which points from the target to this slime, moves the
		/// slime toward the target.
		/// </summary>
		public float move_Speed = 2.0f;
		public float push_Power = 2.0f;
		public float DMG = 5.0f;
		/// <summary>
		/// Seconds between ranged shots. Warp also waits attack_delay + 0.5 s between blinks.
		/// </summary>
		public float attack_delay = 3;
		int score = 100;
		/// <summary>
		/// Number of coins Die drops. Ordinary slimes cap it at 10, and Demo mode drops half.
		/// </summary>
		int gold;
		/// <summary>
		/// Drop chance in points, compared against Random.Range(0, 100), which yields 0 to 99. A
		/// value of 10 passes 11 of the 100 possible rolls.
		/// </summary>
		float GemDrop;

        /// <summary>
        /// Set by Direction_Change and by Status_Setting. It decides the sign of the animator's x
        /// scale and of Shot_Point's local x.
        /// </summary>
        public CH_Direction direction;
        /// <summary>
        /// Gate read by nearly every method: Die stops damage, movement and attacks, Fight marks an
        /// attack in progress, and Normal allows movement.
        /// </summary>
        public EnemyState ES;

        /// <summary>
        /// Copied from Now_Data.me.Monster_Lv on each Status_Setting. Table stats grow linearly
        /// with it.
        /// </summary>
        public int LV; //몬스터의 레벨
        /// <summary>
        /// Attack_Ready and Hurt also zero it, so each hit restarts the wait before a ranged
        /// slime's next shot.
        /// </summary>
        public float delay; //딜레이 용
        public int Misiletype; //적의 타입 .. 딜레이용
        public bool patrol = false; //순찰형 몬스터
        public bool arrow = false; //원거리 공격형 몬스터
        public bool follow = false; //추격형 몬스터
        public bool warp = false; //블링크 몬스터
        public bool iceSkill = false; //얼음공격 몬스터
        public bool twin = false; //죽을때 2마리로 나누어짐
        public bool hardSkin = false; //단단한 몬스터..폭발이나 화염벽 한방에 못잡음..
        public bool fire = false; // 추가 피해를 입는 몬스터
        public bool bomb = false; //죽을때 폭발 함.
        public bool boss = false; // 보스 몬스터
        public bool swordman = false; // 특수보스용
        public bool ImsiBoss = false; // 가짜 보스
        /// <summary>
        /// True aims at the Wizard and Magician side, false at the Swordman and Player side.
        /// Confusion inverts it for its duration.
        /// </summary>
        public bool targetToWizard = true; // 타겟이 검사인지 여부..
        
        /// <summary>
        /// Index into the current stage's Monster_Regen. PatrolChange cycles it from 0 to 15; Warp
        /// sets it to 1 to 15 and teleports to the point one below.
        /// </summary>
        public int waypoint_Number; // 현재 향하고 있는 웨이포인트의 번호
        
        /// <summary>
        /// While true, Update skips all movement and ranged timing.
        /// </summary>
        public bool Ice = false; // 얼음상태인지?
	  	public bool Slow = false; // 느려짐 상태인지?
        public bool Confuse = false; // 혼돈 상태인지?

        //시스템쪽
        public Transform Swordman; //일반용에서 찾아서 거기서 검사 위치 가지고 옴..
        public Transform Wizard; //..마찬가지
        /// <summary>
        /// Attack acts only while this is true and ES is Fight. Iced and Confusion clear it to drop
        /// a pending attack.
        /// </summary>
        public bool attackReady = false; //공격이 준비가 되었는가?
        /// <summary>
        /// Vector from the current target to this slime (self minus target). Update's patrol branch
        /// and Attack_Lookat write it, and Lookat, the movement code and ChangeToCrazy read it.
        /// </summary>
        Vector3 directToTarget;
        public float follow_Delay; //타겟을 쳐다보는 딜레이s
        float follow_time;
        public Transform Shot_Point; //발사체가 날아가는 위치
        Vector3 Attack_direction; //공격시 날아가는 방향
        
		//UI/Animation
        public Animator animator;
        public UISlider hp_Slider;
        public UILabel hp_Label;
        /// <summary>
        /// hp_Slider shows hp / hp_Max; Status_Setting sets both values to full.
        /// </summary>
        public float hp_Max;
        public float hp;
      	public bool shield = false;
      	/// <summary>
      	/// While shield is set, FireWall damage drains this value instead of hp. Only the FireWall
      	/// path in OnTriggerStay2D reads shield, and Hurt does not.
      	/// </summary>
      	public float shield_hp;
        public GameObject Ice_Effect;
        public GameObject Die_Effect;
		public GameObject Shield_Effect;
		public GameObject Confusion_Effect;
        public GameObject Immune_Effect;
        public GameObject Critical_Effect;

        void OnEnable()
        {
            // Restores full alpha, because Die and Remove fade the sprite to zero before the
            // object goes back to the pool.
            iTween.FadeTo(animator.gameObject, iTween.Hash("alpha", 1, "time", 0.1f));
            // Puts the animator child back at its rest offset, undoing Remove's upward iTween
            // move.
            animator.transform.localPosition = new Vector3(0, 0.35f, 0);
            // Returns to layer 11, which Die and Remove swap for 13 and RealRemove also restores.
            gameObject.layer = 11;
            // Jump and Die raise gravity, so a spawned slime must start at zero to float.
            rigidbody2D.gravityScale = 0;
            Z_Update();
            // Must run before the patrol and warp checks below, since it rewrites those flags from
            // the data tables.
            Status_Setting();
            if (patrol)
            {
                // Advances the waypoint every 3 seconds. RealRemove cancels this, so repeated
                // reuse of the object does not stack invokes.
                InvokeRepeating("PatrolChange", 3f, 3f);
            }

            if (warp)
            {
                // Self-restarting blink loop. It ends when the object is disabled, because Unity
                // stops a behaviour's coroutines on deactivation.
                StartCoroutine("Warp");
            }

            if (swordman)
            {
                // A swordman boss takes the player's place: the player object is hidden,
                // ChangePlayerToWizard is called, and both stage flags stay set until OnDisable or
                // RealRemove undoes them.
                PlayManager.me.Player_OBJ.gameObject.SetActive(false);
                PlayManager.me.ChangePlayerToWizard();
                PlayManager.me.BossStage = true;
                PlayManager.me.SpecialStage = true;
            }

            // In auto mode, a fresh slime calls Player.me.Finding while the player is in its
            // Normal state and the game is in Play.
            if (Now_Data.me.Auto && Player.me.PS == PlayerState.Normal && PlayManager.me.GS == GameState.Play)
                Player.me.Finding();
        }

        void OnDisable()
        {
            // Undoes the swap made in OnEnable: Need_BossCount is cleared, the player object comes
            // back at scale 2 and plays Death, and both stage flags are cleared. PlayManager.me is
            // checked for null before any of this.
            if (swordman)
            {
                if (PlayManager.me != null)
                {
                    if (PlayManager.me.Need_BossCount > 0)
                        PlayManager.me.Need_BossCount = 0;

                    PlayManager.me.Player_OBJ.animator.transform.localScale = new Vector3(2, 2, 1);
                    PlayManager.me.Player_OBJ.gameObject.SetActive(true);
                    PlayManager.me.Player_OBJ.animator.SetTrigger("Death");
                    PlayManager.me.ChangePlayerToSwordman();
                    PlayManager.me.BossStage = false;
                    PlayManager.me.SpecialStage = false;
                }
            }
        }

        /// <summary>
        /// Routes physical hits from spell objects by tag and applies damage through the Hurt
        /// coroutine. The damage comes from Now_Data.me.Skill_Value_A: index 3 for Force, 0 for
        /// Explosion and 5 for Blizzard. A dead slime ignores all of them.
        /// </summary>
        public void OnCollisionEnter2D(Collision2D Target)
        {
            if (ES != EnemyState.Die)
            {
                // Bumping into ground turns the slime around.
                if (Target.gameObject.tag == "Ground")
                    Direction_Change();
                if (Target.gameObject.tag == "Force")
                {
                    // An ordinary slime is knocked up and takes the Force damage, doubled when
                    // fire is set; for example, a value of 40 deals 80.
                    if (!iceSkill)
                    {
                        StartCoroutine("Jump");
                        if(!fire)
                            StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[3]);
                        else
                            StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[3]*2.0f);
                    }
                    else
                    {
                        // An iceSkill slime stops colliding with this Force object, so it is hit
                        // once and not knocked up. It takes half damage, and a boss takes none.
                        Physics2D.IgnoreCollision(Target.collider, collider2D);
                        if (!boss)
                            StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[3] * 0.5f);
                    }
                }
                if (Target.gameObject.tag == "Explosion")
                {
                    StartCoroutine("Jump");
                    // hardSkin slimes take double Explosion damage.
                    if (!hardSkin)
                        StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[0]);
                    else
                        StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[0] * 2.0f);
                }
                if (Target.gameObject.tag == "Blizzard")
                {
                    StartCoroutine("Jump");
                    // Same split as Force: fire doubles the damage, and iceSkill halves it,
                    // ignores further contact with this collider and gives a boss no damage.
                    if (!iceSkill)
                    {
                        StartCoroutine("Jump");
                        if (!fire)
                            StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[5]);
                        else
                            StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[5] * 2.0f);
                    }   
                    else
                    {
                        Physics2D.IgnoreCollision(Target.collider, collider2D);
                        if (!boss)
                            StartCoroutine("Hurt", Now_Data.me.Skill_Value_A[5] * 0.5f);
                    }
                }
            }
        }

        /// <summary>
        /// Touching the side this slime targets starts an attack: Magician when targetToWizard is
        /// true, Player otherwise.
        /// </summary>
        public void OnTriggerEnter2D(Collider2D Target)
        {
            if (ES != EnemyState.Die)
            {
                if (Target.gameObject.tag == "Magician" && targetToWizard)
                    Attack_Ready();

                if (Target.gameObject.tag == "Player" && !targetToWizard)
                    Attack_Ready();
            }
        }

        /// <summary>
        /// FireWall damage is applied on every physics step the slime stays inside the trigger, not
        /// once per entry, so the total grows with time spent in the wall.
        /// </summary>
        public void OnTriggerStay2D(Collider2D Target)
        {
            if (ES != EnemyState.Die)
            {
                if (Target.gameObject.tag == "FireWall")
                {
                    if (!shield)
                    {
                        // The hp bar becomes visible on the first damage.
                        hp_Slider.gameObject.SetActive(true);
                        float DMG;
                        // hardSkin doubles the per-step damage, as with Explosion.
                        DMG = Now_Data.me.Skill_Value_A[1];
                        if (hardSkin)
                        {
                            DMG *= 2.0f;
                        }
                        hp -= DMG;
                        // hp is floored at 0 so the slider value never goes negative.
                        if (hp <= 0)
                            hp = 0;
                        hp_Slider.sliderValue = hp / hp_Max;
                        PlayerData.All_DMG += DMG;

                        hp_Label.gameObject.SetActive(false);
                        // The N0 format rounds to a whole number with group separators, so 12.6
                        // shows as -13. Turning the label off and on again re-fires its enable
                        // callbacks on every hit, even when it is already showing.
                        hp_Label.text = string.Format("-{0:N0}", DMG);
                        hp_Label.gameObject.SetActive(true);

                        // The extra ES check keeps Die from running twice when another hit already
                        // killed the slime.
                        if (hp <= 0 && ES != EnemyState.Die)
                        {
                            ES = EnemyState.Die;
                            Die();
                        }
                    }
                    else
                    {
                        // With the shield up, damage drains shield_hp instead of hp. The shield
                        // effect is toggled off and on to replay it.
                        float DMG;
                        DMG = Now_Data.me.Skill_Value_A[1];
                        if (hardSkin)
                        {
                            DMG *= 2.0f;
                        }
                        Shield_Effect.SetActive(false);
                        Shield_Effect.SetActive(true);
                        shield_hp -= DMG;
                        // Damage absorbed by the shield still counts toward PlayerData.All_DMG.
                        PlayerData.All_DMG += DMG;

                        hp_Label.gameObject.SetActive(false);
                        hp_Label.text = string.Format("-{0:N0}", DMG);
                        hp_Label.gameObject.SetActive(true);

                        SoundManager.me.Shield();

                        // Overshoot is not carried over: shield_hp going from 5 to -15 turns the
                        // shield off, and the 15 never reaches hp.
                        if (shield_hp <= 0)
                        {
                            shield = false;
                            hp_Slider.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        void Update()
        {
            // Nothing moves or counts down unless the game is in Play.
            if (PlayManager.me.GS == GameState.Play)
            {
                // Movement needs ES Normal, so a slime in Fight stands still until Attack_Fin or
                // Hurt resets it. Ice freezes it as well.
                if (ES == EnemyState.Normal && !Ice)
                {
                    if (patrol)
                    {
                        // Patrol heads for the stage's regen point at waypoint_Number.
                        // directToTarget points from that point to the slime, and the negative
                        // move_Speed reverses it: a speed of -1.5 over a 0.02 s frame moves 0.03
                        // units toward the point.
                        directToTarget = transform.position - PlayManager.me.Stages[Now_Data.me.stage_LV].Monster_Regen[waypoint_Number].transform.position;

                        Lookat();

                        transform.Translate(move_Speed * directToTarget.normalized * Time.deltaTime);
                    }
                    if (follow)
                    {
                        // Attack_Lookat refreshes directToTarget from the Wizard or Swordman
                        // position before the step.
                        Attack_Lookat();

                        transform.Translate(move_Speed * directToTarget.normalized * Time.deltaTime);
                    }

                    if (arrow)
                    {
                        // A ranged slime faces along directToTarget and fires once delay reaches
                        // attack_delay. Attack_Ready then zeroes delay and sets Fight, which halts
                        // this whole branch until Attack_Fin.
                        Lookat();
                        delay += Time.deltaTime;
                        if (delay >= attack_delay)
                        {
                            Attack_Lookat();
                            Attack_Ready();
                        }
                    }
                }
                // Dead slimes skip the clamp, so Die's impulse and gravity can carry the body
                // outside the arena bounds.
                if (ES != EnemyState.Die)
                    Z_Update();
            }

        }

        public void Z_Update()
        {
            // Keeps x in -4..4 and y in -2..3, and sets z from half the unclamped y, limited to
            // -1..1.5. For example, y 2 gives z 1; y 4 is clamped to 3 and gives z 1.5; y -3
            // becomes -2 and gives z -1.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4, 4), Mathf.Clamp(transform.position.y, -2, 3), Mathf.Clamp(transform.position.y*0.5f, -1, 1.5f));
        }

        public void Lookat()
        {
            // Flips when the sign of directToTarget.x disagrees with direction: a positive x while
            // facing Left, or a negative x while facing Right. An x of zero leaves the facing
            // unchanged.
            if (directToTarget.x > 0 && direction == CH_Direction.Left)
            {
                Direction_Change();
            }
            if (directToTarget.x < 0 && direction == CH_Direction.Right)
            {
                Direction_Change();
            }
        }

        public void Attack_Lookat()
        {
            // Unlike Lookat, it first recomputes directToTarget from the Wizard or Swordman
            // transform, so whichever one is targeted must be assigned.
            if (targetToWizard)
                directToTarget = transform.position - Wizard.position;
            else
                directToTarget = transform.position - Swordman.position;

            if (directToTarget.x > 0 && direction == CH_Direction.Left)
            {
                Direction_Change();
            }
            if (directToTarget.x < 0 && direction == CH_Direction.Right)
            {
                Direction_Change();
            }
        }

        public void Direction_Change()
        {
            // Mirrors the sprite by negating the animator's x scale, and mirrors Shot_Point's
            // local x so missiles leave from the facing side. The ice overlay gets a fixed offset
            // and a scale sign matching the new direction.
            if (direction == CH_Direction.Right)
            {
                direction = CH_Direction.Left;
                animator.gameObject.transform.localScale = new Vector3(animator.gameObject.transform.localScale.x * (-1), animator.gameObject.transform.localScale.y, 1);
                Shot_Point.localPosition = new Vector3(Shot_Point.localPosition.x * (-1), Shot_Point.localPosition.y, 0);

                Ice_Effect.gameObject.transform.localPosition = new Vector3(0, 0.38f, -0.1f);
                Ice_Effect.gameObject.transform.localScale = new Vector3(-2.2f, 2.2f, 1);
            }
            else if (direction == CH_Direction.Left)
            {
                direction = CH_Direction.Right;
                animator.gameObject.transform.localScale = new Vector3(animator.gameObject.transform.localScale.x * (-1), animator.gameObject.transform.localScale.y, 1);
                Shot_Point.localPosition = new Vector3(Shot_Point.localPosition.x * (-1), Shot_Point.localPosition.y, 0);

                Ice_Effect.gameObject.transform.localPosition = new Vector3(0, 0.38f, -0.1f);
                Ice_Effect.gameObject.transform.localScale = new Vector3(2.2f, 2.2f, 1);
            }
        }

        public void PatrolChange()
        {
            // Cycles 0, 1, ..., 15 and back to 0, so Monster_Regen is indexed up to 15.
            waypoint_Number++;
            if (waypoint_Number > 15)
                waypoint_Number = 0;
        }

        public IEnumerator Warp() //슬라임의 소멸, 워프
        {
            if (!Ice || hp > 0)
            {
                // A blink effect is left at the old position. After 0.1 s the slime jumps to a
                // random regen point, and a second effect marks the new spot.
                Now_Data.Make_OBJ(Now_Data.me.effect_Blink, ref Now_Data.effect_Blink_Number, animator.transform.position);
                SoundManager.me.Skill(6);
                yield return new WaitForSeconds(0.1f);
                // Random.Range with ints excludes its maximum, so waypoint_Number becomes 1 to 15
                // and the regen index used is 0 to 14.
                waypoint_Number = Random.Range(1, 16);
                transform.position = PlayManager.me.Stages[Now_Data.me.stage_LV].Monster_Regen[waypoint_Number - 1].transform.position;
                // Player.me.Finding is called after the move, as it is when a slime spawns or
                // dies.
                Player.me.Finding();
                Now_Data.Make_OBJ(Now_Data.me.effect_Blink, ref Now_Data.effect_Blink_Number, animator.transform.position);
            }
            // Waits attack_delay plus 0.5 s even when no blink happened, then starts a fresh Warp
            // instead of looping in place. With attack_delay 3 and a blink, the cycle takes 3.6 s
            // including the 0.1 s pause.
            yield return new WaitForSeconds(attack_delay + 0.5f);
            // The restart is skipped once the object is inactive, which ends the chain.
            if (gameObject.active)
            {
                StartCoroutine("Warp");
            }
        }

        /// <summary>
        /// Loads level-scaled stats and behaviour flags for Slime_Number, sets ES to Normal, clears
        /// ice and confusion, and faces the target. OnEnable calls it once and ChangeToCrazy calls
        /// it twice.
        /// </summary>
        public void Status_Setting() //몬스터의 스테이터스 셋팅
        {
            LV = Now_Data.me.Monster_Lv;
            ES = EnemyState.Normal;
            if (!boss)
            {
                // Table stats grow linearly with LV: HP 100, HP_per 10 and LV 3 give hp_Max 130.
                hp_Max = GameData.slime[Slime_Number].HP + (LV * GameData.slime[Slime_Number].HP_per);
                hp = hp_Max;
                hp_Slider.sliderValue = 1;
                // Stored negative: Move_Speed 1, Move_Speed_per 0.1 and LV 5 give -1.5, which
                // Update applies along directToTarget.
                move_Speed = (-1) * GameData.slime[Slime_Number].Move_Speed - (LV * GameData.slime[Slime_Number].Move_Speed_per);
                push_Power = GameData.slime[Slime_Number].Push_Power;
                DMG = GameData.slime[Slime_Number].DMG + (LV * GameData.slime[Slime_Number].DMG_per); ;
                attack_delay = GameData.slime[Slime_Number].Attack_rate + (LV * GameData.slime[Slime_Number].Attack_rate_per);
                // Starts the ranged timer 0.5 s short of a full delay, so a ranged slime fires
                // about 0.5 s after it spawns.
                delay = attack_delay - 0.5f;
                // Gold grows with level and is capped at 10. Gold 3 at LV 4 gives 9; at LV 6 it
                // gives 11, which is capped to 10.
                gold = GameData.slime[Slime_Number].Gold + LV + 2;
                if (gold > 10)
                    gold = 10;
                // Each level lowers the drop chance by one point.
                GemDrop = GameData.slime[Slime_Number].Gem_Rate - LV;
                Misiletype = GameData.slime[Slime_Number].Misiletype;
                // Behaviour flags come from the table only when Lobby_Manager.me is null;
                // otherwise the values already on the component stay.
                if (Lobby_Manager.me == null)
                {
                    // patrol and follow are exclusive, and exactly one of them ends up set.
                    if (GameData.slime[Slime_Number].Patrol)
                    {
                        patrol = true;
                        follow = false;
                    }
                    else
                    {
                        patrol = false;
                        follow = true;
                    }
                    arrow = GameData.slime[Slime_Number].Arrow;
                    warp = GameData.slime[Slime_Number].Warp;
                    twin = GameData.slime[Slime_Number].Twin;
                    iceSkill = GameData.slime[Slime_Number].Ice;
                    hardSkin = GameData.slime[Slime_Number].HardSkin;
                    fire = GameData.slime[Slime_Number].Fire;
                    bomb = GameData.slime[Slime_Number].Bomb;
                    shield = GameData.slime[Slime_Number].Shield;
                    shield_hp = GameData.slime[Slime_Number].Shield_HP;
                    targetToWizard = GameData.slime[Slime_Number].TargetWizard;
                }
                // The animator controller comes from the same index, so the visuals match the
                // table entry.
                animator.runtimeAnimatorController = Now_Data.me.Slime_animators[Slime_Number];
            }
            else
            {
                // Bosses use the last digit, so 103 and 13 both index Boss_slime[3].
                int BossSlime = Slime_Number % 10;
                // Every boss setup adds one to the count of bosses that must die before the stage
                // clears, and Die subtracts it.
                PlayManager.me.Need_BossCount++;

                if (!swordman)
                {
                    if (GameData.Boss_slime[BossSlime].Patrol)
                    {
                        patrol = true;
                        follow = false;
                    }
                    else
                    {
                        patrol = false;
                        follow = true;
                    }
                    arrow = GameData.Boss_slime[BossSlime].Arrow;
                    warp = GameData.Boss_slime[BossSlime].Warp;
                    twin = GameData.Boss_slime[BossSlime].Twin;
                    iceSkill = GameData.Boss_slime[BossSlime].Ice;
                    hardSkin = GameData.Boss_slime[BossSlime].HardSkin;
                    fire = GameData.Boss_slime[BossSlime].Fire;
                    bomb = GameData.Boss_slime[BossSlime].Bomb;
                    shield = GameData.Boss_slime[BossSlime].Shield;
                    shield_hp = GameData.Boss_slime[BossSlime].Shield_HP;
                    targetToWizard = GameData.Boss_slime[BossSlime].TargetWizard;
                    Misiletype = GameData.Boss_slime[BossSlime].Misiletype;

                    hp_Max = GameData.Boss_slime[BossSlime].HP + (LV * GameData.Boss_slime[BossSlime].HP_per);
                    hp = hp_Max;
                    hp_Slider.sliderValue = 1;
                    move_Speed = (-1) * GameData.Boss_slime[BossSlime].Move_Speed + (LV * GameData.Boss_slime[BossSlime].Move_Speed_per);
                    push_Power = GameData.Boss_slime[BossSlime].Push_Power;
                    DMG = GameData.Boss_slime[BossSlime].DMG + (LV * GameData.Boss_slime[BossSlime].DMG_per); ;
                    attack_delay = GameData.Boss_slime[BossSlime].Attack_rate + (LV * GameData.Boss_slime[BossSlime].Attack_rate_per);
                    gold = GameData.Boss_slime[BossSlime].Gold;
                    GemDrop = GameData.Boss_slime[BossSlime].Gem_Rate;
                    animator.runtimeAnimatorController = Now_Data.me.Boss_Slime_animators[BossSlime];

                    // Numbers of 100 and up get the smaller boss sprite and a smaller hp bar
                    // placed closer in.
                    if (Slime_Number >= 100)
                    {
                        animator.gameObject.transform.localScale = new Vector3(-1, 1, 1);
                        hp_Slider.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        hp_Slider.gameObject.transform.localPosition = new Vector3(-40, 35, 0);
                    }
                    else
                    {
                        animator.gameObject.transform.localScale = new Vector3(-1.5f, 1.5f, 1);
                        hp_Slider.gameObject.transform.localScale = new Vector3(1.2f, 1, 1);
                        hp_Slider.gameObject.transform.localPosition = new Vector3(-64, 40, 0);
                    }
                }
                else
                {
                    // The swordman boss appears where the player object stands. Its stats come
                    // from the player's max hp, move speed and attack damage, and it keeps the
                    // behaviour flags already on the component.
                    gameObject.transform.position = PlayManager.me.Player_OBJ.transform.position;
                    Z_Update();
                    Now_Data.Make_OBJ(Now_Data.me.effect_Change, ref Now_Data.effect_Change_Number, gameObject.transform.position);
                    hp_Max = Now_Data.me.Player_max_hp;
                    // A player max hp of 200 gives 400 for number 101 and 600 for 102.
                    if (Slime_Number == 101)
                        hp_Max *= 2;
                    if (Slime_Number == 102)
                        hp_Max *= 3;
                    hp = hp_Max;
                    hp_Slider.sliderValue = 1;
                    // Negated like the table speeds, at 30% of the player's speed: a player speed
                    // of 5 gives -1.5.
                    move_Speed = (-1) * Now_Data.me.Player_move_Speed * 0.3f;
                    push_Power = 0.2f;
                    DMG = Now_Data.me.Player_attack_DMG;
                    attack_delay = 1;
                    gold = 100;
                }
            }
            // Drop bonuses are added after the table value. Luckyguy adds 10 points, and Bless
            // adds Skill_Value_B[10].
            if (Now_Data.me.Luckyguy)
                GemDrop += 10.0f;
            if (Now_Data.me.Bless)
                GemDrop += Now_Data.me.Skill_Value_B[10];

            // Clears ice and confusion visuals and flags left over from an earlier use of this
            // pooled object.
            Ice_Effect.SetActive(false);
            Confusion_Effect.SetActive(false);
            Ice = false;
            Confuse = false;

            if (direction == CH_Direction.Right) //캐릭터는 왼쪽을 바라보고 시작
            {
                direction = CH_Direction.Left;
                // Negating the animator's x scale turns a right-facing object back to Left before
                // Attack_Lookat settles the final facing.
                animator.gameObject.transform.localScale = new Vector3(animator.gameObject.transform.localScale.x * (-1), animator.gameObject.transform.localScale.y, 1);
                Ice_Effect.gameObject.transform.localPosition = new Vector3(0.1f, 0.3f, -0.01f);
                Ice_Effect.gameObject.transform.localScale = new Vector3(-2.2f, 2.2f, 1);
            }
            // Computes directToTarget and turns toward the current target; follow movement and
            // ChangeToCrazy both rely on this value.
            Attack_Lookat();
        }

        public void Attack_Ready()
        {
            //1. 공격 애니 시작
            //2. 공격 애니 끝
            //3. Attack()
            //4. Attack_Fin()

            if (ES != EnemyState.Die)
            {
                // Fight stops Update's movement and ranged branches until Attack_Fin or Hurt
                // returns ES to Normal. delay is zeroed for the next ranged cycle.
                attackReady = true;
                delay = 0;
                ES = EnemyState.Fight;
                animator.SetBool("Idle", false);
                animator.SetTrigger("Attack");
            }
        }

        public void Attack()
        {
            // Does nothing unless an attack is in progress. Iced and Confusion clear attackReady,
            // and Hurt resets ES, so any of them drops a pending Attack.
            if (attackReady && ES == EnemyState.Fight)
            {
                Now_Data.Make_OBJ(Now_Data.me.effect_Attack, ref Now_Data.effect_Attack_Number, animator.transform.position);

                SoundManager.me.Slime_Attack(Misiletype);

                // Melee and bomb slimes take this branch, and arrow slimes fire by Misiletype
                // below.
                if (!arrow)
                {
                    // A non-boss bomb dies when it attacks, and Die places its blast at half DMG.
                    // A bomb boss stays alive: it summons slimes through the stage's
                    // Making_Slime_B, shakes the camera and places a blast at full DMG.
                    if (bomb)
                    {
                        if (!boss)
                        {
                            ES = EnemyState.Die;
                            Die();
                        }
                        else
                        {
                            PlayManager.me.Stages[Now_Data.me.stage_LV].StartCoroutine("Making_Slime_B");
                            iTween.ShakePosition(Player.me.MainCamera.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.05f));

                            // Pooled missiles are used round robin: write the slot at the shared
                            // index, enable it, advance the index, and wrap to 0 at the array
                            // length.
                            Now_Data.me.Misile_B[Now_Data.Misile_B_Number].transform.position = Shot_Point.position;
                            Misile m_data = Now_Data.me.Misile_B[Now_Data.Misile_B_Number].GetComponent<Misile>();
                            m_data.Speed = 0;
                            m_data.DMG = DMG;
                            Now_Data.me.Misile_B[Now_Data.Misile_B_Number].SetActive(true);
                            Now_Data.Misile_B_Number++;
                            if (Now_Data.Misile_B_Number >= Now_Data.me.Misile_B.Length)
                                Now_Data.Misile_B_Number = 0;
                        }
                    }
                    else if (targetToWizard)
                    {
                        // direction points from the wizard to the slime, so the negative multiple
                        // pushes the wizard away. With push_Power 2 the push is 0.2 units, and the
                        // slime then steps 0.5 units back.
                        Vector3 direction = transform.position - Player_Magician.me.transform.position;

                        Player_Magician.me.gameObject.transform.Translate(direction.normalized * -0.1f * push_Power);
                        // Clamps the pushed wizard to the same box Z_Update uses and sets its z to
                        // half its y.
                        Player_Magician.me.gameObject.transform.position = new Vector3(Mathf.Clamp(Player_Magician.me.gameObject.transform.position.x, -4, 4), Mathf.Clamp(Player_Magician.me.gameObject.transform.position.y, -2, 3), Player_Magician.me.gameObject.transform.position.y * 0.5f);
                        transform.Translate(direction.normalized * 0.5f);

                        Player_Magician.me.LookatTarget(transform);
                        // Invinsible turns the hit into Defense instead of Hurt.
                        if (!Now_Data.me.Invinsible)
                            Player_Magician.me.Hurt(DMG);
                        else
                            Player_Magician.me.Defense();
                    }
                    else
                    {
                        // Same push and recoil against Player.me, for a slime targeting the
                        // swordman side.
                        Vector3 direction = transform.position - Player.me.transform.position;

                        Player.me.gameObject.transform.Translate(direction.normalized * -0.1f * push_Power);
                        Player.me.gameObject.transform.position = new Vector3(Mathf.Clamp(Player.me.gameObject.transform.position.x, -4, 4), Mathf.Clamp(Player.me.gameObject.transform.position.y, -2, 3), Player.me.gameObject.transform.position.y * 0.5f);
                        transform.Translate(direction.normalized * 0.5f);

                        if (!Now_Data.me.Invinsible)
                            Player.me.Hurt(DMG);
                        else
                            Player.me.Defense();
                    }
                }
                else
                {

                    // A swordman bomb boss has a 1 in 5 chance on each ranged attack to summon
                    // extra slimes.
                    if (bomb && boss && swordman)
                    {
                        int ExtraBomb = Random.Range(0, 5);

                        if (ExtraBomb == 0)
                            PlayManager.me.Stages[Now_Data.me.stage_LV].StartCoroutine("Making_Slime_B");
                    }


                    // Misiletype picks the projectile: 1 is a Misile_A aimed with a direction and
                    // Speed 2, 2 is a Misile_C rotated toward the target, and 3 is a Misile_B
                    // placed at the shot point. Any other value fires nothing.
                    switch (Misiletype)
                    {
                        case 1: //원거리
                            // Each type first moves its pool slot to Shot_Point, whose side
                            // follows the facing.
                            Now_Data.me.Misile_A[Now_Data.Misile_A_Number].transform.position = Shot_Point.position;
                            if (!boss)
                            {
                                if (targetToWizard)
                                    Attack_direction = new Vector3(transform.position.x - Wizard.position.x, transform.position.y - Wizard.position.y, 0);
                                else
                                    Attack_direction = new Vector3(transform.position.x - Swordman.position.x, transform.position.y - Swordman.position.y, 0);

                                Misile m_data = Now_Data.me.Misile_A[Now_Data.Misile_A_Number].GetComponent<Misile>();
                                m_data.direction = Attack_direction.normalized;
                                m_data.Speed = 2;
                                m_data.DMG = DMG;
                                Now_Data.me.Misile_A[Now_Data.Misile_A_Number].SetActive(true);

                                Now_Data.Misile_A_Number++;
                                if (Now_Data.Misile_A_Number >= Now_Data.me.Misile_A.Length)
                                    Now_Data.Misile_A_Number = 0;
                            }
                            else
                            {

                                // A boss fires two missiles per attack from consecutive pool
                                // slots, one using the Wizard position and one using the Swordman
                                // position.
                                Attack_direction = new Vector3(transform.position.x - Wizard.position.x, transform.position.y - Wizard.position.y, 0);

                                Misile m_data = Now_Data.me.Misile_A[Now_Data.Misile_A_Number].GetComponent<Misile>();
                                m_data.direction = Attack_direction.normalized;
                                m_data.Speed = 2;
                                m_data.DMG = DMG;
                                Now_Data.me.Misile_A[Now_Data.Misile_A_Number].SetActive(true);

                                Now_Data.Misile_A_Number++;
                                if (Now_Data.Misile_A_Number >= Now_Data.me.Misile_A.Length)
                                    Now_Data.Misile_A_Number = 0;



                                // The second shot reads Misile_A_Number after it has been
                                // advanced, so with a pool of two or more it does not overwrite
                                // the first.
                                Now_Data.me.Misile_A[Now_Data.Misile_A_Number].transform.position = Shot_Point.position;

                                Attack_direction = new Vector3(transform.position.x - Swordman.position.x, transform.position.y - Swordman.position.y, 0);

                                m_data = Now_Data.me.Misile_A[Now_Data.Misile_A_Number].GetComponent<Misile>();
                                m_data.direction = Attack_direction.normalized;
                                m_data.Speed = 2;
                                m_data.DMG = DMG;
                                Now_Data.me.Misile_A[Now_Data.Misile_A_Number].SetActive(true);

                                Now_Data.Misile_A_Number++;
                                if (Now_Data.Misile_A_Number >= Now_Data.me.Misile_A.Length)
                                    Now_Data.Misile_A_Number = 0;
                            }
                            break;

                        case 2: //가까운 원거리
                            Now_Data.me.Misile_C[Now_Data.Misile_C_Number].transform.position = Shot_Point.position;
                            if (targetToWizard)
                            {
                                // The target is converted into this slime's local space, and
                                // Atan2(x, y) measures its angle from local up. Rotating by the
                                // negative angle turns the missile's up axis toward it: a target
                                // at local (1, 0) gives 90 degrees and a z rotation of -90.
                                Vector3 remote_direction = transform.InverseTransformPoint(Wizard.position);
                                float remote_angle = Mathf.Atan2(remote_direction.x, remote_direction.y) * Mathf.Rad2Deg;
                                Now_Data.me.Misile_C[Now_Data.Misile_C_Number].transform.rotation = Quaternion.Euler(0, 0, -remote_angle);
                            }
                            else
                            {
                                Vector3 remote_direction = transform.InverseTransformPoint(Swordman.position);
                                float remote_angle = Mathf.Atan2(remote_direction.x, remote_direction.y) * Mathf.Rad2Deg;
                                Now_Data.me.Misile_C[Now_Data.Misile_C_Number].transform.rotation = Quaternion.Euler(0, 0, -remote_angle);
                            }

                            Misile m_data2 = Now_Data.me.Misile_C[Now_Data.Misile_C_Number].GetComponent<Misile>();
                            m_data2.direction = Attack_direction.normalized;
                            m_data2.DMG = DMG;
                            Now_Data.me.Misile_C[Now_Data.Misile_C_Number].SetActive(true);

                            Now_Data.Misile_C_Number++;
                            if (Now_Data.Misile_C_Number >= Now_Data.me.Misile_C.Length)
                                Now_Data.Misile_C_Number = 0;
                            break;

                        case 3: //폭발 원거리
                            Now_Data.me.Misile_B[Now_Data.Misile_B_Number].transform.position = Shot_Point.position;
                            Misile m_data3 = Now_Data.me.Misile_B[Now_Data.Misile_B_Number].GetComponent<Misile>();
                            m_data3.Speed = 0;
                            m_data3.DMG = DMG;
                            Now_Data.me.Misile_B[Now_Data.Misile_B_Number].SetActive(true);

                            Now_Data.Misile_B_Number++;
                            if (Now_Data.Misile_B_Number >= Now_Data.me.Misile_B.Length)
                                Now_Data.Misile_B_Number = 0;
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Ends the attack cycle that Attack_Ready began. A dead slime keeps ES at Die.
        /// </summary>
        public void Attack_Fin()
        {
            if (ES != EnemyState.Die)
            {
                ES = EnemyState.Normal;
                attackReady = false;
            }
        }

        /// <summary>
        /// Applies DMG to hp, shows the number, counts it in PlayerData.All_DMG and kills the slime
        /// at zero; otherwise it drops any Fight back to Normal. It then shoves the player and
        /// slime apart and, after the player's attack delay, calls Player.me.Fight_End.
        /// </summary>
        public IEnumerator Hurt(float DMG)
        {
            if (ES != EnemyState.Die)
            {
                SoundManager.me.Hurt();

                hp_Slider.gameObject.SetActive(true);
                // Zeroing delay means each hit postpones a ranged slime's next shot by a full
                // attack_delay.
                delay = 0;
                hp -= DMG;

                if (hp <= 0)
                    hp = 0;

                hp_Slider.sliderValue = hp / hp_Max;

                hp_Label.gameObject.SetActive(false);
                hp_Label.text = string.Format("-{0:N0}", DMG);
                hp_Label.gameObject.SetActive(true);

                PlayerData.All_DMG += DMG;

                Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, animator.transform.position);
                
                // As in the FireWall path, the ES check keeps Die from running twice.
                if (hp <= 0 && ES != EnemyState.Die)
                {
                    ES = EnemyState.Die;
                    Die();
                }
                else if (hp > 0 && ES != EnemyState.Die)
                {
                    // A hit interrupts a Fight, so an attack whose Attack call has not yet run is
                    // cancelled.
                    ES = EnemyState.Normal;
                    // Frozen slimes and bosses skip the hurt animation.
                    if (!Ice && !boss)
                        animator.SetTrigger("Hurt");
                }

                // Pushes Player.me away from the slime by 0.1 times push_Power and knocks the
                // slime 0.8 units back. This also runs on the killing hit.
                Vector3 directToPlayer = transform.position - Player.me.transform.position;
                Player.me.gameObject.transform.Translate(directToPlayer.normalized * -0.1f * push_Power);
                Player.me.gameObject.transform.position = new Vector3(Mathf.Clamp(Player.me.gameObject.transform.position.x, -4, 4), Mathf.Clamp(Player.me.gameObject.transform.position.y, -2, 3), Player.me.gameObject.transform.position.y * 0.5f);
                transform.Translate(directToPlayer.normalized * 0.8f);

                // With Fast set, only the end of the frame is awaited; otherwise Fight_End comes
                // after Player_attack_delay seconds.
                if (!Now_Data.me.Fast)
                    yield return new WaitForSeconds(Now_Data.me.Player_attack_delay);
                else
                    yield return new WaitForEndOfFrame();
                Player.me.Fight_End();
            }
        }

        /// <summary>
        /// Settles a kill. It clears the player's follow target, counts the kill in three places,
        /// spawns twin children, drops coins and loot, ends the stage if this was the last required
        /// boss, and throws the body before RealRemove recycles it. Every caller sets ES to Die
        /// first.
        /// </summary>
        public void Die()
        {
            Player.me.Follow_Target_Slime = null;

            Player.me.Finding();
            // A non-boss bomb leaves a blast at half its DMG, so DMG 20 gives 10.
            if(bomb && !boss)
            {
                iTween.ShakePosition(Player.me.MainCamera.gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.05f));

                Now_Data.me.Misile_B[Now_Data.Misile_B_Number].transform.position = Shot_Point.position;
                Misile m_data = Now_Data.me.Misile_B[Now_Data.Misile_B_Number].GetComponent<Misile>();
                m_data.Speed = 0;
                m_data.DMG = DMG * 0.5f;
                Now_Data.me.Misile_B[Now_Data.Misile_B_Number].SetActive(true);
                Now_Data.Misile_B_Number++;
                if (Now_Data.Misile_B_Number >= Now_Data.me.Misile_B.Length)
                    Now_Data.Misile_B_Number = 0;
            }

            PlayerData.All_Kill += 1;
            Now_Data.me.total_Kill += 1;
            PlayManager.me.kill_Slime_ThisStage += 1;
            // The stage's slime_count drops by one here and rises by two if the slime splits, so a
            // split adds one slime overall.
            PlayManager.me.Stages[Now_Data.me.stage_LV].slime_count -= 1;
            // Leaves layer 11; RealRemove and OnEnable set it back.
            gameObject.layer = 13;
            hp_Slider.gameObject.SetActive(false);
            hp_Label.gameObject.SetActive(false);
            Now_Data.Make_OBJ(Now_Data.me.effect_Die, ref Now_Data.effect_Die_Number, gameObject.transform.position);
            animator.SetBool("Death", true);

            if (twin && !boss)
            {
                // Each twin type splits into two fixed other types.
                if (Slime_Number == 12)
                {
                    PlayManager.me.Stages[Now_Data.me.stage_LV].slime_count += 2;
                    // Each child's type is written into the pool slot at the current Slimes_Number
                    // before the Make_OBJ call that takes that index by ref. Status_Setting reads
                    // Slime_Number when the object is enabled, so keep this order.
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 1;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 38;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                }
                else if (Slime_Number == 13)
                {
                    PlayManager.me.Stages[Now_Data.me.stage_LV].slime_count += 2;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 5;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 1;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                }

                else if (Slime_Number == 14)
                {
                    PlayManager.me.Stages[Now_Data.me.stage_LV].slime_count += 2;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 2;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 10;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                }

                else if (Slime_Number == 15)
                {
                    PlayManager.me.Stages[Now_Data.me.stage_LV].slime_count += 2;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 3;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 7;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                }
                Player.me.Finding();
            }

            // Demo halves the coins with integer division, so gold 9 drops 4.
            if (PlayManager.me.Demo)
            {
                for (int i = 0; i < gold / 2; i++)
                    MakeCoin();
            }
            else
            {
                for (int i = 0; i < gold; i++)
                    MakeCoin();
            }

            Ice_Effect.SetActive(false);
            Die_Effect.SetActive(false);
            Shield_Effect.SetActive(false);
            Confusion_Effect.SetActive(false);
            Immune_Effect.SetActive(false);
            Critical_Effect.SetActive(false);

            hp_Label.gameObject.SetActive(false);

            // Each ImsiBoss copy counts as one required boss. The last one to die records the
            // clear, plays the kill sounds and starts SlowMotion, which ends the stage.
            if (ImsiBoss)
            {
                // Clearing the flag keeps a later reuse of this pooled object from counting as a
                // boss.
                ImsiBoss = false;
                PlayManager.me.Need_BossCount -= 1;
                if (PlayManager.me.Need_BossCount <= 0)
                {
                    PlayerData.Boss_Clear[Now_Data.me.boss_Number] += 1;
                    SoundManager.me.Boss_Kill();
                    SoundManager.me.PlayBGM_End();
                    StartCoroutine("SlowMotion");
                }
            }

            if (boss)
            {
                PlayerData.All_Boss_Kill += 1;
                PlayManager.me.Need_BossCount -= 1;
                // Bosses drop boss_Number gems of random type, since Random.Range(0, 3) yields 0,
                // 1 or 2, followed by Reward_Crystal crystals.
                for (int i = 0; i < Now_Data.me.boss_Number; i++)
                    MakeGem(Random.Range(0, 3));
                for (int i = 0; i < PlayManager.me.Reward_Crystal; i++)
                    MakeCrystal();

                if (twin)
                {
                    // A twin boss is replaced by four ImsiBoss copies and adds four to
                    // Need_BossCount. If nothing else changes the count, 1 becomes 0 after this
                    // death's subtraction and then 4, and only the fourth copy's death brings it
                    // back to 0.
                    PlayManager.me.Need_BossCount += 4;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 1;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].ImsiBoss = true;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 6;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].ImsiBoss = true;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 17;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].ImsiBoss = true;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].Slime_Number = 11;
                    Now_Data.me.Slimes[Now_Data.me.Slimes_Number].ImsiBoss = true;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, transform.position);
                    Now_Data.Make_OBJ(Now_Data.me.Slimes, ref Now_Data.me.Slimes_Number, transform.position);
                    Player.me.Finding();
                }

                else
                {
                    PlayerData.Boss_Clear[Now_Data.me.boss_Number] += 1;
                }
                // Zero means no required boss is left.
                if (PlayManager.me.Need_BossCount <= 0)
                {
                    PlayerData.Boss_Clear[Now_Data.me.boss_Number] += 1;
                    SoundManager.me.Boss_Kill();
                    SoundManager.me.PlayBGM_End();
                    StartCoroutine("SlowMotion");
                }

                // A boss rolls only for a potion. Ordinary slimes outside Demo roll once, then
                // pick a gem, a potion or an item with equal odds.
                if (Random.Range(0, 100) <= GemDrop)
                    MakePotion();
            }

            else if (!PlayManager.me.Demo)
            {
                if (Random.Range(0, 100) <= GemDrop)
                {
                    switch (Random.Range(0, 3))
                    {
                        case 0:
                            // The gem type comes from the slime's table entry, not from a random
                            // pick.
                            MakeGem(GameData.slime[Slime_Number].GemType);
                            break;
                        case 1:
                            MakePotion();
                            break;
                        case 2:
                            MakeItem();
                            break;
                    }
                }
            }


            // An ordinary death fades the sprite over 2 s and throws the body, with gravity on, in
            // the direction the player faces. RealRemove then recycles it after 2.1 s.
            if (!swordman)
            {
                SoundManager.me.Monster_Die_A();
                iTween.FadeTo(animator.gameObject, iTween.Hash("alpha", 0, "time", 2.0f));
                if (Player.me.direction == CH_Direction.Left)
                {
                    rigidbody2D.AddForce(new Vector2(-200, 300));
                    rigidbody2D.gravityScale = 1;
                }
                else
                {
                    rigidbody2D.AddForce(new Vector2(200, 300));
                    rigidbody2D.gravityScale = 1;
                }
                StartCoroutine("RealRemove");
            }
            else
            {
                // The swordman boss does not fade or fall: it is stopped, and Swordman_Die walks
                // it and the player to the start position.
                Debug.Log("플레이어의 죽음");
                SoundManager.me.Monster_Die_C();
                rigidbody2D.velocity = new Vector2(0, 0);
                rigidbody2D.gravityScale = 0;
                StartCoroutine("Swordman_Die");
            }
        }

        public IEnumerator SlowMotion()
        {
            // WaitForSeconds counts scaled time, so at a timeScale of 0.33 the one-second wait
            // lasts about three real seconds before speed is restored and the stage clears.
            Time.timeScale = 0.33f;
            yield return new WaitForSeconds(1f);
            Time.timeScale = PlayerData.GameSpeed;
            PlayManager.me.Clear();
        }

        public IEnumerator Swordman_Die()
        {
            Vector3 Basic_PlayerPosition = new Vector3(1.5f, 0, 0);
            Vector3 Basic_WizardPosition = new Vector3(-1.5f, 0, 0);
            // MoveTowards never overshoots, so both objects land exactly on (1.5, 0, 0) and the
            // loop ends. At 10 units per second, a 3-unit gap takes about 0.3 s.
            while (transform.position != Basic_PlayerPosition || Player.me.transform.position != Basic_PlayerPosition)
            {
                float step = 10.0f * Time.deltaTime;
                transform.position = Vector3.MoveTowards(transform.position, Basic_PlayerPosition, step);
                Player.me.transform.position = Vector3.MoveTowards(Player.me.transform.position, Basic_PlayerPosition, step);
                yield return new WaitForEndOfFrame();
            }
            // The two characters then face each other, and the wizard is put into its Event idle
            // pose.
            Attack_Lookat();
            Player.me.LookatTarget(Player_Magician.me.gameObject.transform);
            Player_Magician.me.LookatTarget(Player.me.gameObject.transform);
            Player_Magician.me.animator.SetBool("Event", true);
            Player_Magician.me.animator.SetBool("Move", false);
            Player_Magician.me.animator.SetBool("Idle", true);
        }

        public void Remove()
        {
            ///번개에 맞아서 죽는 경우를 참조하여 슬라임을 없앰.
            ///레어한 보스를 만날 경우 보스처치에 따른 점수를 지급하지 않음
            ///코인이나 몬스터 젬을 생성하지 않음
            ///대신에 공중에 떠있다가 Fade Out 됨.
            StartCoroutine("Jump");
            // Set after Jump starts: StartCoroutine runs Jump's body up to its first yield at
            // once, so the upward impulse still applies, while Jump's later resets see Die and are
            // skipped.
            ES = EnemyState.Die;
            // Unlike Die, this leaves kill counters, rewards and the boss count untouched.
            gameObject.layer = 13;
            hp_Slider.gameObject.SetActive(false);
            hp_Label.gameObject.SetActive(false);
            animator.SetBool("Death", true);
            animator.SetTrigger("Die");
            SoundManager.me.Monster_Die_C();
            iTween.FadeTo(animator.gameObject, iTween.Hash("alpha", 0, "time", 2.0f));
            iTween.MoveTo(animator.gameObject, iTween.Hash("y", 0.8f, "time", 2.0f, "islocal", true));
            // Reuses the die-effect slot at effect_Die_Number in place, without advancing the
            // index.
            Now_Data.me.effect_Die[Now_Data.effect_Die_Number].SetActive(false);
            Now_Data.me.effect_Die[Now_Data.effect_Die_Number].transform.position = gameObject.transform.position;
            Now_Data.me.effect_Die[Now_Data.effect_Die_Number].SetActive(true);

            StartCoroutine("RealRemove");
        }

        /// <summary>
        /// Waits just past the 2 s fade, then returns the object to a spawn-ready state and
        /// deactivates it.
        /// </summary>
        public IEnumerator RealRemove()
        {
            yield return new WaitForSeconds(2.1f);
            Ice_Effect.SetActive(false);
            Die_Effect.SetActive(false);
            Shield_Effect.SetActive(false);
            Confusion_Effect.SetActive(false);
            Immune_Effect.SetActive(false);
            Critical_Effect.SetActive(false);
            hp_Label.gameObject.SetActive(false);
            if (patrol)
            {
                // Stops the 3 s PatrolChange invoke so the next OnEnable does not add a second
                // one.
                CancelInvoke("PatrolChange");
            }
            hp = hp_Max;
            hp_Slider.sliderValue = 1;
            gameObject.layer = 11;
            rigidbody2D.gravityScale = 0;
            rigidbody2D.velocity = new Vector2(0, 0);

            // Restores the swordman player in the same way OnDisable does. Deactivating the object
            // below also triggers OnDisable.
            if (swordman)
            {
                if (PlayManager.me.Need_BossCount > 0)
                    PlayManager.me.Need_BossCount = 0;

                PlayManager.me.Player_OBJ.animator.transform.localScale = new Vector3(2, 2, 1);
                PlayManager.me.Player_OBJ.gameObject.SetActive(true);
                PlayManager.me.Player_OBJ.animator.SetTrigger("Death");
                PlayManager.me.ChangePlayerToSwordman();
                PlayManager.me.BossStage = false;
                PlayManager.me.SpecialStage = false;
            }

            gameObject.SetActive(false);
        }

        public IEnumerator Jump()
        {
            if (ES != EnemyState.Die)
            {
                // A hit knocks the slime up with gravity 2, a random sideways impulse from -300 to
                // 300 and 500 upward. Two 0.1 s steps then stop the motion and restore zero
                // gravity and rotation, but they are skipped if the slime has died, so Die's fall
                // continues.
                rigidbody2D.gravityScale = 2;
                rigidbody2D.AddForce(new Vector2(Random.Range(-300f, 300f), 500));
                yield return new WaitForSeconds(0.1f);
                if (ES != EnemyState.Die)
                    rigidbody2D.velocity = new Vector2(0, 0);
                yield return new WaitForSeconds(0.1f);
                if (ES != EnemyState.Die)
                {
                    rigidbody2D.velocity = new Vector2(0, 0);
                    rigidbody2D.gravityScale = 0;
                    transform.localRotation = new Quaternion(0, 0, 0, 0);
                }
                // The swordman boss is stopped even after death, so it stays still for
                // Swordman_Die.
                if (swordman)
                {
                    rigidbody2D.velocity = new Vector2(0, 0);
                    rigidbody2D.gravityScale = 0;
                }
            }
        }

        public IEnumerator Iced(float time) //슬라임이 얼음 마법에 맞았을때 생성될 효과
        {
            if (ES != EnemyState.Die)
            {
                // Freezes the slime for time plus 0 to 0.5 s: Ice stops Update's movement and
                // ranged timing, and attackReady is cleared so a pending Attack is dropped.
                attackReady = false;
                Ice_Effect.SetActive(true);
                Ice = true;
                animator.SetTrigger("Ice");
                Now_Data.Make_OBJ(Now_Data.me.effect_Ice, ref Now_Data.effect_Ice_Number, animator.transform.position);
                Ice_Effect.SetActive(true);
                SoundManager.me.Ice();
                StartCoroutine("Jump");

                yield return new WaitForSeconds(time + Random.Range(0, 0.5f));
                // Rotation is reset whether or not the slime survived the freeze, but the thaw
                // below runs only while it is alive.
                transform.localRotation = new Quaternion(0, 0, 0, 0);
                if (ES != EnemyState.Die)
                {
                    SoundManager.me.BreakIce();
                    animator.SetTrigger("Idle");
                    ES = EnemyState.Normal;
                    Ice = false;
                    Now_Data.Make_OBJ(Now_Data.me.effect_Ice_End, ref Now_Data.effect_Ice_End_Number, animator.transform.position);
                    Ice_Effect.SetActive(false);
                }
            }
        }

        public IEnumerator Confusion(float time) //슬라임이 불신 마법에 맞았을때 생성될 효과
        {
            if (ES != EnemyState.Die)
            {
                // Switches to the other target for time plus 0 to 1 s, after which a second
                // inversion restores the starting value.
                attackReady = false;
                SoundManager.me.Confusion();
                animator.SetTrigger("Idle");
                Confusion_Effect.SetActive(true);
                Confuse = true;
                if (targetToWizard)
                    targetToWizard = false;
                else
                    targetToWizard = true;

                Now_Data.Make_OBJ(Now_Data.me.effect_Confuse, ref Now_Data.effect_Confuse_Number, animator.transform.position);

                yield return new WaitForSeconds(time + Random.Range(0, 1.0f));

                SoundManager.me.Confusion_End();
                Confuse = false;
                if (targetToWizard)
                    targetToWizard = false;
                else
                    targetToWizard = true;

                Confusion_Effect.SetActive(false);

                Now_Data.Make_OBJ(Now_Data.me.effect_Confuse, ref Now_Data.effect_Confuse_Number, animator.transform.position);
            }
        }

        /// <summary>
        /// Coins, potions, gems and crystals all come from Now_Data pools used round robin: place
        /// the slot at the slime, enable it, launch it with a random upward impulse, and advance
        /// the shared index, wrapping at the array length.
        /// </summary>
        public void MakeCoin()
        {
            Now_Data.me.Coin[Now_Data.Coin_Number].transform.position = gameObject.transform.position;
            Now_Data.me.Coin[Now_Data.Coin_Number].SetActive(true);
            // Coins spread widely sideways, from -500 to 500, with 500 to 1000 upward.
            Now_Data.me.Coin[Now_Data.Coin_Number].rigidbody2D.AddForce(new Vector2(Random.Range(-500f, 500f), Random.Range(500f, 1000f)));
            Now_Data.Coin_Number++;
            if (Now_Data.Coin_Number >= Now_Data.me.Coin.Length)
                Now_Data.Coin_Number = 0;
        }

        public void MakePotion()
        {
            Now_Data.me.Potions[Now_Data.Potion_Number].transform.position = gameObject.transform.position;
            Now_Data.me.Potions[Now_Data.Potion_Number].SetActive(true);
            // Potions get a narrower sideways spread, -50 to 50, than coins.
            Now_Data.me.Potions[Now_Data.Potion_Number].rigidbody2D.AddForce(new Vector2(Random.Range(-50f, 50f), Random.Range(500f, 1000f)));
            Now_Data.Potion_Number++;
            if (Now_Data.Potion_Number >= Now_Data.me.Potions.Length)
                Now_Data.Potion_Number = 0;
        }

        public void MakeGem(int GemNumber)
        {
            // GemNumber 0, 1 and 2 select Gem_A, Gem_B and Gem_C; any other value drops nothing.
            switch (GemNumber)
            {
                case 0: //Gem_A
                    SoundManager.me.CreateGem();
                    Now_Data.me.Gem_A[Now_Data.Gem_A_Number].transform.position = gameObject.transform.position;
                    Now_Data.me.Gem_A[Now_Data.Gem_A_Number].SetActive(true);
                    Now_Data.me.Gem_A[Now_Data.Gem_A_Number].rigidbody2D.AddForce(new Vector2(Random.Range(-100f, 100f), Random.Range(500f, 1000f)));
                    Now_Data.Gem_A_Number++;
                    if (Now_Data.Gem_A_Number >= Now_Data.me.Gem_A.Length)
                        Now_Data.Gem_A_Number = 0;
                    break;

                case 1: //Gem_B
                    SoundManager.me.CreateGem();
                    Now_Data.me.Gem_B[Now_Data.Gem_B_Number].transform.position = gameObject.transform.position;
                    Now_Data.me.Gem_B[Now_Data.Gem_B_Number].SetActive(true);
                    Now_Data.me.Gem_B[Now_Data.Gem_B_Number].rigidbody2D.AddForce(new Vector2(Random.Range(-100f, 100f), Random.Range(500f, 1000f)));
                    Now_Data.Gem_B_Number++;
                    if (Now_Data.Gem_B_Number >= Now_Data.me.Gem_B.Length)
                        Now_Data.Gem_B_Number = 0;
                    break;

                case 2: //Gem_C
                    SoundManager.me.CreateGem();
                    Now_Data.me.Gem_C[Now_Data.Gem_C_Number].transform.position = gameObject.transform.position;
                    Now_Data.me.Gem_C[Now_Data.Gem_C_Number].SetActive(true);
                    Now_Data.me.Gem_C[Now_Data.Gem_C_Number].rigidbody2D.AddForce(new Vector2(Random.Range(-100f, 100f), Random.Range(500f, 1000f)));
                    Now_Data.Gem_C_Number++;
                    if (Now_Data.Gem_C_Number >= Now_Data.me.Gem_C.Length)
                        Now_Data.Gem_C_Number = 0;
                    break;
            }
        }

        public void MakeItem()
        {
            SoundManager.me.CreateItem();
            // Items are picked by random index rather than through a rotating index.
            int RandomNumber = Random.Range(0, Now_Data.me.Items.Length);
            if (RandomNumber == Now_Data.Item_Number)
            {
                if (RandomNumber >= Now_Data.me.Items.Length)
                    RandomNumber = 0;
                Now_Data.Item_Number = RandomNumber;
            }
            Now_Data.me.Items[RandomNumber].transform.position = gameObject.transform.position;
            Now_Data.me.Items[RandomNumber].SetActive(true);
            Now_Data.me.Items[RandomNumber].rigidbody2D.AddForce(new Vector2(Random.Range(-50f, 50f), Random.Range(500f, 1000f)));
        }
        public void MakeCrystal()
        {
            Debug.Log("Crystal Making");
            SoundManager.me.CreateGem();
            // Crystals use the same narrow -50 to 50 sideways spread as potions.
            Now_Data.me.Crystal[Now_Data.Crystal_Number].transform.position = gameObject.transform.position;
            Now_Data.me.Crystal[Now_Data.Crystal_Number].SetActive(true);
            Now_Data.me.Crystal[Now_Data.Crystal_Number].rigidbody2D.AddForce(new Vector2(Random.Range(-50f, 50f), Random.Range(500f, 1000f)));
            Now_Data.Crystal_Number++;
            if (Now_Data.Crystal_Number >= Now_Data.me.Crystal.Length)
                Now_Data.Crystal_Number = 0;
        }

        public IEnumerator ChangeToCrazy()
        {
            if (ES != EnemyState.Die)
            {
                // Turns the slime into another type chosen by GameData.Change_SlimeNumber for the
                // current stage, with an effect and a 0.3 s pause on each side of the change.
                Now_Data.Make_OBJ(Now_Data.me.effect_Change, ref Now_Data.effect_Change_Number, gameObject.transform.position);
                SoundManager.me.Skill(0);
                yield return new WaitForSeconds(0.3f);
                Slime_Number = GameData.Change_SlimeNumber(Now_Data.me.stage_LV);
                // Status_Setting ends with Attack_Lookat, which leaves direction Right for a
                // positive directToTarget.x and Left for a negative one. The checks below
                // therefore match whenever x is nonzero and flip the body once more.
                Status_Setting();

                // 밑에 코드는 슬라임 종류에 따라서 몸체의 비율이 바껴서 몸체의 비율을 다시 만듬.
                // 얘가 없으면 몬스터의 몸체비율이 바뀜
                if (directToTarget.x < 0 && direction == CH_Direction.Left)
                {
                    Direction_Change();
                }
                if (directToTarget.x > 0 && direction == CH_Direction.Right)
                {
                    Direction_Change();
                }

                Now_Data.Make_OBJ(Now_Data.me.effect_Change, ref Now_Data.effect_Change_Number, gameObject.transform.position);
                yield return new WaitForSeconds(0.3f);
                // The second Status_Setting repeats the stat load and end-of-setup facing after
                // the 0.3 s pause.
                Status_Setting();
            }
        }
}
