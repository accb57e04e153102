/*
 * Keeps the player's progress, settings, lifetime stats and currencies in static fields shared by
 * every caller, and mirrors them to PlayerPrefs with one key per field or array element. Load
 * reads the keys back; when the stored FirstPlay is zero or below, as on a fresh install where a
 * missing int key reads as 0, it first calls Reset, which writes defaults and saves them, so the
 * reads that follow return those defaults. Save writes the full set, while Save_Fight writes a
 * smaller battle-related subset. Key strings must match between the writers and Load, or a value
 * reads back as zero.
 */
using UnityEngine;

public static class PlayerData
{	    // 저장/불어오기 key목록.
    public static	int		Best_Stage = 0;
    public static	bool	GoldBonus1F = false;



    /// <summary>
    /// These settings are stored as ints; Reset zeroes all of them except AD, which it sets from
    /// the InApp_count branch (1 when InApp_count is 0, otherwise 0).
    /// </summary>
    public static	int		BGM = 0;
    public static	int		Sound = 0;
    public static	int		Vibe = 0;
    public static	int		AD = 0;
    public static int Controller = 0;

    // 고정 변수
    public static	string		G_Name = "Paid";

    /// <summary>
    /// Chooses Reset's free or paid defaults. Load only reads the stored count while this field is
    /// 0, so with the initializer of 1 the in-memory value is kept unless other code has set it to
    /// 0 first.
    /// </summary>
    public static	int			InApp_count = 1;

    public static string Android_Link = "https://play.google.com/store/apps/details?id=com.dalnenia.Dungeon999F";

    public static string IOS_Link = "https://itunes.apple.com/app/dungeon-999f/idYOUR_APP_ID";

    public static int Get_Crystal_Ten = 0;

    public static	int			All_Play_Count=0;
    public static	int			All_Kill=0;
    public static	int			All_Boss_Kill = 0;
    public static	float		All_DMG=0.0f;
    public static	int			All_Get_Gold=0;
    public static	int			All_Spend_Gold_ToUpgrade=0;
    public static	int			All_Spend_Gold_ToItem=0;

    public static	int			Best_Kill=0;
    public static	int			Best_Gold=0;

    /// <summary>
    /// These initial amounts last only until Load, which replaces both with the stored values or
    /// with Reset's 1500/5 or 2500/0.
    /// </summary>
    public static	int			Now_Gold=777777777;
    public static	int			Now_Crystal=777777777;

    /// <summary>
    /// CurrentStage has no PlayerPrefs key, so it is never persisted; it keeps this initializer
    /// until Reset sets it to 1 or other code assigns it.
    /// </summary>
    public static	int			CurrentStage=81;
    public static int Laguage_Number = 0;
    public static	float		GameSpeed=1.0f;

    public static	int			FirstPlay =0 ;
    public static	int			Facebook_Like =0;
    public static	int			Review =0;
    public static	int			Review_Count =0;
    public static	int			Event_A = 0;
    public static	int			Event_B = 0;
    public static	int			Event_C = 0;
    public static	int			Endding = 0;
    /// <summary>
    /// Each slot of these ten-slot arrays gets its own key, e.g. slot 3 of Item_Having is saved as
    /// "Item_Having_3". Save_Fight writes only Item_Having.
    /// </summary>
    public static	int[]		Item_Having= new int[10];
    public static	int[]		Item_Buy_count= new int[10];

    //캐릭터
    public class Character{
    public int HaveOrNot;
    public int Power_Lv;
    public int HP_Lv;
    public int Critic_Lv;
    public int ManaRegen;
    public int Die;
    }
    /// <summary>
    /// Load writes into these existing objects instead of creating new ones, so both entries must
    /// stay non-null; the array length sets how many characters are saved and loaded.
    /// </summary>
    public static Character[] character_Data = new Character[2] {
        new Character() { HaveOrNot = 1, Power_Lv=1,HP_Lv = 1,Critic_Lv=1 },
        new Character() { HaveOrNot = 1, Power_Lv = 1, HP_Lv = 1, Critic_Lv = 1 }
    };

    /// <summary>
    /// Four slots saved as "Selected_Skill_0" to "Selected_Skill_3"; Load replaces these initial
    /// values.
    /// </summary>
    public static	int[]		Selected_Skill = new int[]{ 0, 6,5,3};
    /// <summary>
    /// Only row 1 is persisted, as "Wizard_Skill_LV_n"; row 0 keeps its initializer of 1 to 12.
    /// Length counts all 24 elements, so the loops' Length/2 yields the 12 columns, which holds
    /// only while there are exactly two rows.
    /// </summary>
    public static	int[,]		Skill_LV = new int[,] { { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12}, { 1,0,0,1,0,0,0,0,0,0,0,0 } };
    /// <summary>
    /// Boss_Clear and Event_Fin get one key per element (104 and 101 keys), so changing a length
    /// changes how many keys are written and read.
    /// </summary>
    public static int[] Boss_Clear = new int[104];
    public static	int[] Event_Fin = new int[101];  // 아직 넉넉하게 설정

    /// <summary>
    /// Writes battle totals and bests, gold, crystals, InApp_count, items held, boss clears, event
    /// flags and FirstPlay; settings, purchase counts, character and skill data, spending totals,
    /// Endding and Get_Crystal_Ten are written only by Save.
    /// </summary>
    public static void Save_Fight()
    {
	    PlayerPrefs.SetFloat("All_DMG",PlayerData.All_DMG);
	    PlayerPrefs.SetInt("All_Get_Gold",PlayerData.All_Get_Gold);
	    PlayerPrefs.SetInt("All_Kill",PlayerData.All_Kill);
	    PlayerPrefs.SetInt("All_Boss_Kill",PlayerData.All_Boss_Kill);
	    PlayerPrefs.SetInt("All_Play_Count",PlayerData.All_Play_Count);
	    PlayerPrefs.SetInt("Best_Stage",PlayerData.Best_Stage);
	    PlayerPrefs.SetInt("Best_Kill",PlayerData.Best_Kill);
	    PlayerPrefs.SetInt("Best_Gold",PlayerData.Best_Gold);
	    
	    PlayerPrefs.SetInt("Now_Gold",PlayerData.Now_Gold);
	    PlayerPrefs.SetInt("Now_Crystal",PlayerData.Now_Crystal);
	
	    PlayerPrefs.SetInt("InApp_count",InApp_count);
	
	    for(int xx = 0; xx < PlayerData.Item_Having.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Item_Having_{0}",xx),PlayerData.Item_Having[xx]);
	    }
	    for(int xx = 0; xx < PlayerData.Boss_Clear.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Boss_Clear_{0}",xx),PlayerData.Boss_Clear[xx]);
	    }
	    for(int xx = 0; xx < PlayerData.Event_Fin.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Event_Fin_{0}",xx),PlayerData.Event_Fin[xx]);
	    }

	    PlayerPrefs.SetInt("FirstPlay",PlayerData.FirstPlay);
    }
    /// <summary>
    /// Writes every persisted field, including the ones Save_Fight skips; Reset calls it so a fresh
    /// profile is stored before Load reads it back.
    /// </summary>
    public static void Save()
    {
	    PlayerPrefs.SetInt("FirstPlay",PlayerData.FirstPlay);
	
	    PlayerPrefs.SetInt("Now_Gold",PlayerData.Now_Gold);
	    PlayerPrefs.SetInt("Now_Crystal",PlayerData.Now_Crystal);
	    PlayerPrefs.SetString("G_Name",G_Name);
	
	    PlayerPrefs.SetInt("InApp_count",InApp_count);
	
	    PlayerPrefs.SetInt("BGM",PlayerData.BGM);
	    PlayerPrefs.SetInt("Sound",PlayerData.Sound);
	    PlayerPrefs.SetInt("Vibe",PlayerData.Vibe);
        PlayerPrefs.SetInt("AD", PlayerData.AD);
        PlayerPrefs.SetInt("Controller", PlayerData.Controller);
        PlayerPrefs.SetInt("Laguage_Number", PlayerData.Laguage_Number);
        PlayerPrefs.SetFloat("GameSpeed", PlayerData.GameSpeed);
        PlayerPrefs.SetInt("Facebook_Like", PlayerData.Facebook_Like);
	    PlayerPrefs.SetInt("Review",PlayerData.Review);
	    PlayerPrefs.SetInt("Review_Count",PlayerData.Review_Count);
	    PlayerPrefs.SetInt("Event_A",PlayerData.Event_A);
	    PlayerPrefs.SetInt("Event_B",PlayerData.Event_B);
	    PlayerPrefs.SetInt("Event_C",PlayerData.Event_C);
	
	
	    PlayerPrefs.SetInt("All_Play_Count",PlayerData.All_Play_Count);
	    PlayerPrefs.SetInt("All_Kill",PlayerData.All_Kill);
	    PlayerPrefs.SetInt("All_Boss_Kill",PlayerData.All_Boss_Kill);
	    PlayerPrefs.SetFloat("All_DMG",PlayerData.All_DMG);
	    PlayerPrefs.SetInt("All_Get_Gold",PlayerData.All_Get_Gold);
	    PlayerPrefs.SetInt("All_Spend_Gold_ToUpgrade",PlayerData.All_Spend_Gold_ToUpgrade);
	    PlayerPrefs.SetInt("All_Spend_Gold_ToItem",PlayerData.All_Spend_Gold_ToItem);
	    PlayerPrefs.SetInt("Best_Stage",PlayerData.Best_Stage);
	    PlayerPrefs.SetInt("Best_Kill",PlayerData.Best_Kill);
	    PlayerPrefs.SetInt("Best_Gold",PlayerData.Best_Gold);
	    PlayerPrefs.SetInt("Endding",PlayerData.Endding);

	    for(int xx = 0; xx < PlayerData.Item_Having.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Item_Having_{0}",xx),PlayerData.Item_Having[xx]);
	    }
	    for(int xx = 0; xx < PlayerData.Item_Buy_count.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Item_Buy_count_{0}",xx),PlayerData.Item_Buy_count[xx]);
	    }
	    for(int xx = 0; xx < PlayerData.character_Data.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("CH_HaveOrNot_{0}",xx),PlayerData.character_Data[xx].HaveOrNot);
		    PlayerPrefs.SetInt(string.Format("CH_Power_Lv_{0}",xx),PlayerData.character_Data[xx].Power_Lv);
		    PlayerPrefs.SetInt(string.Format("CH_HP_Lv_{0}",xx),PlayerData.character_Data[xx].HP_Lv);
		    PlayerPrefs.SetInt(string.Format("CH_Critic_Lv_{0}",xx),PlayerData.character_Data[xx].Critic_Lv);
		    PlayerPrefs.SetInt(string.Format("CH_Die_{0}",xx),PlayerData.character_Data[xx].Die);
	    }
	    for(int xx = 0; xx < PlayerData.Selected_Skill.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Selected_Skill_{0}",xx),PlayerData.Selected_Skill[xx]);
	    }
	    for(int xx = 0; xx < PlayerData.Skill_LV.Length/2; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Wizard_Skill_LV_{0}",xx),	PlayerData.Skill_LV[1,xx]);
	    }
	    for(int xx = 0; xx < PlayerData.Boss_Clear.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Boss_Clear_{0}",xx),PlayerData.Boss_Clear[xx]);
	    }
	    for(int xx = 0; xx < PlayerData.Event_Fin.Length; xx++)
	    {
		    PlayerPrefs.SetInt(string.Format("Event_Fin_{0}",xx),PlayerData.Event_Fin[xx]);
	    }
        PlayerPrefs.SetInt("Get_Crystal_Ten", Get_Crystal_Ten);
    }
    /// <summary>
    /// Overwrites each persisted static with its stored value; FirstPlay is read first so an empty
    /// profile is detected before anything else is loaded.
    /// </summary>
    public static void Load()
    {
        FirstPlay = PlayerPrefs.GetInt("FirstPlay");

        All_Play_Count = PlayerPrefs.GetInt("All_Play_Count");

        // InApp_count has to be settled before Reset runs, because Reset picks the free or paid
        // defaults from it.
        if (InApp_count == 0)
	    {
		    InApp_count = PlayerPrefs.GetInt("InApp_count");
	    }


	    // On a fresh install FirstPlay reads as 0, so Reset stores defaults and the reads below
	    // return them, e.g. Now_Gold becomes 2500 when InApp_count is 1. All_Play_Count is not
	    // read again, so it stays at Reset's 0.
	    if(FirstPlay<=0)
	    {
		    Reset();
	    }
	
	    Now_Gold	= PlayerPrefs.GetInt("Now_Gold");
        Now_Crystal = PlayerPrefs.GetInt("Now_Crystal");
        G_Name =	PlayerPrefs.GetString("G_Name");
	
	    BGM = PlayerPrefs.GetInt("BGM");
	    Sound = PlayerPrefs.GetInt("Sound");
	    Vibe = PlayerPrefs.GetInt("Vibe");
        AD = PlayerPrefs.GetInt("AD");
        Controller = PlayerPrefs.GetInt("Controller");
        Laguage_Number = PlayerPrefs.GetInt("Laguage_Number");
        GameSpeed = PlayerPrefs.GetFloat("GameSpeed");
        Facebook_Like = PlayerPrefs.GetInt("Facebook_Like");
	    Review = PlayerPrefs.GetInt("Review");
	    Review_Count = PlayerPrefs.GetInt("Review_Count");
	    Event_A = PlayerPrefs.GetInt("Event_A");
	    Event_B = PlayerPrefs.GetInt("Event_B");
	    Event_C = PlayerPrefs.GetInt("Event_C");

	    All_Kill = PlayerPrefs.GetInt("All_Kill");
	    All_Boss_Kill =PlayerPrefs.GetInt("All_Boss_Kill");
	    All_DMG = PlayerPrefs.GetFloat("All_DMG");
	    All_Get_Gold =PlayerPrefs.GetInt("All_Get_Gold");
	    All_Spend_Gold_ToUpgrade =PlayerPrefs.GetInt("All_Spend_Gold_ToUpgrade");
	    All_Spend_Gold_ToItem =PlayerPrefs.GetInt("All_Spend_Gold_ToItem");
	    Best_Stage = PlayerPrefs.GetInt("Best_Stage");
	    Best_Kill= PlayerPrefs.GetInt("Best_Kill");
	    Best_Gold = PlayerPrefs.GetInt("Best_Gold");
	    Endding = PlayerPrefs.GetInt("Endding");




	    for(int xx = 0; xx < PlayerData.Item_Having.Length; xx++)
	    {
		    PlayerData.Item_Having[xx] = PlayerPrefs.GetInt(string.Format("Item_Having_{0}",xx));
	    }
	    for(int xx = 0; xx < PlayerData.Item_Buy_count.Length; xx++)
	    {
		    PlayerData.Item_Buy_count[xx] =  PlayerPrefs.GetInt(string.Format("Item_Buy_count_{0}",xx));
	    }
	    for(int xx = 0; xx < PlayerData.character_Data.Length; xx++)
	    {
		    PlayerData.character_Data[xx].HaveOrNot = PlayerPrefs.GetInt(string.Format("CH_HaveOrNot_{0}",xx));
		    PlayerData.character_Data[xx].Power_Lv = PlayerPrefs.GetInt(string.Format("CH_Power_Lv_{0}",xx));
		    PlayerData.character_Data[xx].HP_Lv = PlayerPrefs.GetInt(string.Format("CH_HP_Lv_{0}",xx));
		    PlayerData.character_Data[xx].Critic_Lv = PlayerPrefs.GetInt(string.Format("CH_Critic_Lv_{0}",xx));
		    PlayerData.character_Data[xx].Die = PlayerPrefs.GetInt(string.Format("CH_Die_{0}",xx));
	    }
	    for(int xx = 0; xx < PlayerData.Selected_Skill.Length; xx++)
	    {
		    PlayerData.Selected_Skill[xx] = PlayerPrefs.GetInt(string.Format("Selected_Skill_{0}",xx));
	    }
	    for(int xx = 0; xx < PlayerData.Skill_LV.Length/2; xx++)
	    {
		    PlayerData.Skill_LV[1,xx] = PlayerPrefs.GetInt(string.Format("Wizard_Skill_LV_{0}",xx));
	    }
	    for(int xx = 0; xx < PlayerData.Boss_Clear.Length; xx++)
	    {
		    PlayerData.Boss_Clear[xx] = PlayerPrefs.GetInt(string.Format("Boss_Clear_{0}",xx));
	    }

	    for(int xx = 0; xx < PlayerData.Event_Fin.Length; xx++)
	    {
		    PlayerData.Event_Fin[xx] = PlayerPrefs.GetInt(string.Format("Event_Fin_{0}",xx));
	    }
        Get_Crystal_Ten = PlayerPrefs.GetInt("Get_Crystal_Ten");
    }


    /// <summary>
    /// Replaces progress, stats, items, characters and skills with starting values and saves them;
    /// Laguage_Number and InApp_count are left as they are, so Save writes their current values.
    /// </summary>
    public static void Reset()
    {
    
	    // InApp_count 0 gives AD 1, 5 crystals, 1500 gold and Event_B 0; any other value gives AD
	    // 0, no crystals, 2500 gold and Event_B 1.
	    if (InApp_count == 0)
	    {
		    G_Name = "Free";
		    AD = 1;

		    Now_Crystal = 5;
		    Event_B = 0;
		    Now_Gold = 1500;
        }
	    else
	    {
		    G_Name = "Paid";
		    AD = 0;

		    Now_Crystal = 0;
		    Event_B = 1;
		    Now_Gold = 2500;
        }

	

	

	    // FirstPlay is stored as 0, so a later Load calls Reset again unless other code sets it
	    // above zero and saves it.
	    FirstPlay = 0;
	    for(int xx=0;xx<PlayerData.Item_Having.Length; xx++){
		    PlayerData.Item_Having[xx] = 0;
	    }
	    CurrentStage = 1;

	    BGM = 0;
	    Sound = 0;
	    Vibe = 0;
	    Controller = 0;
	    GameSpeed = 1.0f;
	    Facebook_Like = 0;
	    Review = 0;
	    Review_Count = 0;
	    Event_A = 0;
	    
	    Event_C = 0;

	    All_Play_Count = 0;
	    All_Kill = 0;
	    All_Boss_Kill =0;
	    All_DMG=0;
	    All_Get_Gold = 500;
	    All_Spend_Gold_ToUpgrade =0;
	    All_Spend_Gold_ToItem=0;
	    Best_Stage=1;
	    Best_Kill = 0;
	    Best_Gold=0;
        Endding = 0;

        for(int xx = 0; xx < PlayerData.Item_Having.Length; xx++)
	    {
		    PlayerData.Item_Having[xx] = 0;
	    }
	    for(int xx = 0; xx < PlayerData.Item_Buy_count.Length; xx++)
	    {
		    PlayerData.Item_Buy_count[xx] =  0;
	    }
	    for(int xx = 0; xx < PlayerData.character_Data.Length; xx++)
	    {
		    PlayerData.character_Data[xx].HaveOrNot = 1;
		    PlayerData.character_Data[xx].Power_Lv = 1;
		    PlayerData.character_Data[xx].HP_Lv = 1;
		    PlayerData.character_Data[xx].Critic_Lv = 1;
		    PlayerData.character_Data[xx].Die = 0;
	    }
	    // Values 0 and 3 match columns 0 and 3 of Skill_LV row 1, the only columns given level 1
	    // below; slots 2 and 3 both get 999.
	    PlayerData.Selected_Skill[0] = 0;
	    PlayerData.Selected_Skill[1] = 3;
	    PlayerData.Selected_Skill[2] = 999;
	    PlayerData.Selected_Skill[3] = 999;
	
	    // Zeroes all 12 columns of row 1 before columns 0 and 3 are set to 1; row 0 is not
	    // touched.
	    for(int xx = 0; xx < PlayerData.Skill_LV.Length/2; xx++)
	    {
		    PlayerData.Skill_LV[1,xx] = 0;
	    }
	
	    PlayerData.Skill_LV[1,0] = 1;
	    PlayerData.Skill_LV[1,3] = 1;
	
	    for(int xx = 0; xx < PlayerData.Boss_Clear.Length; xx++)
	    {
		    PlayerData.Boss_Clear[xx] = 0;
	    }
	    for(int xx = 0; xx < PlayerData.Event_Fin.Length; xx++)
	    {
		    PlayerData.Event_Fin[xx] = 0;
	    }

	    Get_Crystal_Ten=0;
	
	    Save();
    }
}
