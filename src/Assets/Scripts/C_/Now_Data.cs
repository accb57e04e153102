/*
 * Holds the state of one play session: enemy level, swordman and wizard stats, skill slots and
 * values, run records, item flags, and the arrays and cursors of pooled objects. Awake stores the
 * instance in the static me, loads PlayerData, derives the stage and monster level, and fills the
 * stats from PlayerData and GameData through Get_DB_from_Data when Lobby_Manager.me is null. The
 * two Make_OBJ overloads reuse pool entries in round-robin order, with each static ..._Number
 * cursor passed by ref alongside its array.
 */
using UnityEngine;

public class Now_Data : MonoBehaviour {

	// 적에 대한 정보
	public int stage_LV = 1;
	/// <summary>
	/// Set in Awake as (stage_LV - 1) / 100 with integer division, so stages 1 to 100 give 0 and
	/// stage 101 gives 1.
	/// </summary>
	public int Monster_Lv=0;
	
	// 플레이어에 대한 정보
	public int Player_max_hp = 30;
	public float Player_hp = 30.0f;
	public float Player_move_Speed = 3.0f;

	public float Player_attack_DMG = 30.0f;
	public float Player_attack_delay = 0.3f;
	public float Player_Critic_Per =0.0f;

	// 마법사에 대한 정보
	public int Wizard_max_hp = 30;
	public float Wizard_hp = 30.0f;
	public float Wizard_move_Speed = 3.0f;

	public float Wizard_attack_DMG = 30.0f;
	public float Wizard_Critic_Per =0.0f;

	/// <summary>
	/// Get_DB_from_Data overwrites these with PlayerData.Selected_Skill; a slot holding 999 keeps
	/// its previous Set_Skill_Lv entry.
	/// </summary>
	public int[] Set_Skill_Number = {0,1,2,3};	// 순서대로 배치된 스킬 넘버
	public int[] Set_Skill_Lv ={0,0,0,0};	// 순서대로 배치된 스킬 LV
	/// <summary>
	/// Twelve entries, one per skill index. Get_DB_from_Data fills every entry from the wizard's
	/// skill levels and power level, whether or not that skill is slotted.
	/// </summary>
	public float[] Skill_Value_A = new float[12];   // 스킬 효과 수치
    public float[] Skill_Value_B = new float[12];   // 스킬 효과 수치

    public float mp = 0;
    public float Target_mp=100;
    /// <summary>
    /// Get_DB_from_Data sets this from GameData.Wizard_Critic of the wizard's Critic_Lv, and it
    /// leaves Wizard_Critic_Per unchanged.
    /// </summary>
    public float Wizard_mp_Cure_Value = 0.5f;

	// 일회 게임플레이에 관한 기록
	public int total_Kill=0;		//처리한 몬스터 수
	public int get_Coin=0;			//획득한 돈
	public int Bonus_Coin=0;		//1층 보너스
	public int Combo=0;
	public int Get_Crystal=0;
	public int boss_Number = 0;

    public	bool    	SparePotion = false;
    public bool BonusGold = false;
    public bool Bonus_From1F = false;
    public bool    	Luckyguy = false;
	public bool		Bless = false;
	public bool		Comedown = false;
	public bool		CriticCritical = false;
	public bool Potion_Buff = false;
    public bool MPcost_Buff = false, Cooltime_Buff = false;
	public bool    Magnetic = false;
	public bool Fast = false, Attack_Double = false, Invinsible = false, Knockbak = false, Item_Time_Buff = false;
	public bool Infinity_mode = false;
	public bool Auto=false,Auto_Possible = false;
	
	public int HealingPotion_count=0;

	// 풀 목록.
	public RuntimeAnimatorController[] Slime_animators;
	public RuntimeAnimatorController[] Boss_Slime_animators;
	/// <summary>
	/// Static cursors like this are not reset by Awake, so they keep their value into the next
	/// scene; Make_OBJ wraps them when they reach the pool length.
	/// </summary>
	public static	int			Block_number;
	public GameObject[] Block;


	//몬스터
	public Enemy[] Slimes;
	public int Slimes_Number;
	public Enemy[] Boss_Slimes;
	public int Boss_Slimes_Number;
	public Enemy[] Crazy_Players;
	public int Crazy_Players_Number;

	//발사체
	public static	int			Misile_A_Number;
	public static	int			Misile_B_Number;
	public static	int			Misile_C_Number;
	public static	int			Misile_D_Number;
	public static	int			Misile_E_Number;
	public static	int			Misile_F_Number;
	public static int Misile_G_Number;
	public	GameObject[]		Misile_A;
	public	GameObject[]		Misile_B;
	public	GameObject[]		Misile_C;
	public	GameObject[]		Misile_D;
	public	GameObject[]		Misile_E;
	public	GameObject[]		Misile_F;
	public GameObject[] Misile_G;

	//재화
	public static	int			Coin_Number;
	public	GameObject[]		Coin;
	public static	int			Crystal_Number;
	public	GameObject[]		Crystal;
	public static	int			Gem_A_Number;
	public static	int			Gem_B_Number;
	public static	int			Gem_C_Number;
	public	GameObject[]		Gem_A;
	public	GameObject[]		Gem_B;
	public	GameObject[]		Gem_C;
	public	static	int			Item_Number;
	public	GameObject[]		Items;
	public	static	int			Potion_Number;
	public	GameObject[]		Potions;

	//이펙트
	public static	int			effect_Hitted_Number;
	public static	int			effect_Die_Number;
	public static	int			effect_Attack_Number;
	public static	int			effect_Upgrade_Number;
	public static int effect_Change_Number;
    public static int mp_Particle_Number;
	public	GameObject[]		effect_Hitted;
	public	GameObject[]		effect_Die;
	public	GameObject[]		effect_Attack;
	public	GameObject[]		effect_Upgrade;
    public  GameObject[]       effect_Change;

    public GameObject[] mp_Particle;
	public	GameObject[]		effect_FireBall;
	public	static	int			effect_FireBall_Number;
    public GameObject[] effect_FireBall_Get;
    public static int effect_FireBall_Get_Number;
    public 	GameObject[]		effect_Ice;
	public	static	int			effect_Ice_Number;
    public GameObject[] effect_Ice_End;
    public static int effect_Ice_End_Number;
    public	GameObject[]		effect_Confuse;
	public	static	int			effect_Confuse_Number;
    public	GameObject[]		effect_Blink;
	public	static	int			effect_Blink_Number;
    public	GameObject[]		effect_Casting;
    public	static	int			effect_Casting_Number;
    public	GameObject[]		effect_Buff_End;
    public	static	int			effect_Buff_End_Number;
	public     GameObject Click_EF;

    /// <summary>
    /// Assigned in Awake and stays null until then, so other scripts that read it earlier get null.
    /// </summary>
    public static Now_Data me = null;
	void Awake () {
		me = this;
        PlayerData.Load();
        stage_LV = PlayerData.CurrentStage;
		// me is already this here, because it was assigned two lines above.
		Monster_Lv = (me.stage_LV-1) / 100;
		// When a Lobby_Manager instance exists, the stats keep their inspector values unless
		// Get_DB_from_Data is called from elsewhere.
		if(Lobby_Manager.me == null)
		{
			Get_DB_from_Data();
		}
        
	}


	public void Get_DB_from_Data()
	{

        // Entry 0 of character_Data feeds the swordman stats and entry 1 the wizard stats; current
        // hp is reset to the new maximum.
        Player_max_hp = GameData.Swordman_HP(PlayerData.character_Data[0].HP_Lv);
        Player_hp = Player_max_hp;
        Player_move_Speed = GameData.Move_Speed[0];
        Player_attack_DMG = GameData.Swordman_Power(PlayerData.character_Data[0].Power_Lv);
        Player_Critic_Per = GameData.Swordman_Critic(PlayerData.character_Data[0].Critic_Lv);

        Wizard_max_hp = GameData.Wizard_HP(PlayerData.character_Data[1].HP_Lv);
        Wizard_hp = Wizard_max_hp;
        Wizard_move_Speed = GameData.Move_Speed[1];
        Wizard_attack_DMG = GameData.Wizard_Power(PlayerData.character_Data[1].Power_Lv);
        Wizard_mp_Cure_Value = GameData.Wizard_Critic(PlayerData.character_Data[1].Critic_Lv);

        for (int xx = 0; xx < 4; xx++)
        {
            Set_Skill_Number[xx] = PlayerData.Selected_Skill[xx];
            // Only a slot whose number is not 999 has its level read from row 1 of Skill_LV.
            if (Set_Skill_Number[xx] != 999)
                Set_Skill_Lv[xx] = PlayerData.Skill_LV[1, Set_Skill_Number[xx]];
        }

        for (int xx = 0; xx < Skill_Value_A.Length; xx++)
        {
            Skill_Value_A[xx] = GameData.Skill_A_value(xx, PlayerData.Skill_LV[1, xx], PlayerData.character_Data[1].Power_Lv);
        }
        for (int xx = 0; xx < Skill_Value_B.Length; xx++)
        {
            Skill_Value_B[xx] = GameData.Skill_B_value(xx, PlayerData.Skill_LV[1, xx], PlayerData.character_Data[1].Power_Lv);
        }


        // An item counts as owned when its Item_Having value is exactly 1, and each owned item
        // turns on its flag for this run; indices 8 and 9 both set Auto and Auto_Possible.
        if (PlayerData.Item_Having[0] == 1)
        {
            SparePotion = true;
        }
        if (PlayerData.Item_Having[1] == 1)
        {
            CriticCritical = true;
        }
        if (PlayerData.Item_Having[2] == 1)
        {
            Comedown = true;
        }
        if (PlayerData.Item_Having[3] == 1)
        {
            Potion_Buff = true;
        }
        if (PlayerData.Item_Having[4] == 1)
        {
            Luckyguy = true;
        }
        if (PlayerData.Item_Having[5] == 1)
        {
            MPcost_Buff = true;
        }
        if (PlayerData.Item_Having[6] == 1)
        {
            Cooltime_Buff = true;
        }
        if (PlayerData.Item_Having[7] == 1)
        {
            Item_Time_Buff = true;
        }
        if (PlayerData.Item_Having[8] == 1)
        {
            Auto_Possible = true;
            Auto = true;
        }
        if (PlayerData.Item_Having[9] == 1)
        {
            Auto_Possible = true;
            Auto = true;
        }

        // Every entry but the last is reset to 0, so the items read above are used up by this run,
        // while the last entry is kept as is.
        for (int xx = 0; xx < PlayerData.Item_Having.Length-1; xx++)
            PlayerData.Item_Having[xx] = 0;
        Bonus_From1F = PlayerData.GoldBonus1F;
    }
	
// 오브젝트 생성. 
public static 	void	Make_OBJ(GameObject[] Pool, ref	int	Number, Vector3 Position)
	{
		// Wraps the cursor before use in case it is already at or past the end of this pool.
		if( Number >= Pool.Length)  { Number = 0; }
		// Turning the object off before moving it and on again restarts it even if it was still
		// active, so when every entry is in use the next one in order is recycled.
		Pool[Number].SetActive(false);
		Pool[Number].transform.position = Position;
		Pool[Number].SetActive(true);
		// Example: with a pool of 3 and Number 2, Pool[2] is used, Number becomes 3 and wraps to
		// 0.
		Number = Number +1;
		if( Number >= Pool.Length)  { Number = 0; }
	}	
	
	// 오브젝트 생성. 
public static 	void	Make_OBJ(Enemy[] Pool, ref	int	Number, Vector3 Position)
	{
		// Unlike the GameObject overload, nothing wraps the cursor before indexing, so Number must
		// already be below Pool.Length.
		Pool[Number].gameObject.SetActive(false);
		Pool[Number].gameObject.transform.position = Position;
		Pool[Number].gameObject.SetActive(true);
        Number = Number + 1;
		if( Number >= Pool.Length)  { Number = 0; }
	}
}
