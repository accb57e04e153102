/*
 * Holds the game's fixed tuning data and the formulas that turn levels into stats, prices and
 * timings, all as static members that other code reads directly. Enemy stat records live in two
 * Slime arrays. Stage_slime_Setting picks seven indices into the regular array for the current
 * stage, using Now_Data.me.stage_LV modulo 100, and writes them into PlayManager.me.Stages. Most
 * price, MP and stat formulas scale one of two recursive base curves, Formula_Basic_integer and
 * Formula_value_A, so changing either shifts every value derived from it. All arrays are public
 * and mutable, so a write from anywhere changes what every later reader sees.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class GameData
{
    /// <summary>
    /// Two rows of twelve values, the same width as the skill numbers 0 to 11 handled by the skill
    /// switches below; every entry is 25. Indexed as SkillUP_LV[row, skill].
    /// </summary>
    public static int[,] SkillUP_LV = new int[,] { { 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25 }, { 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25, 25 } };



    /// <summary>
    /// Same 2×12 shape as SkillUP_LV, and both rows hold identical values. Skills 0–2, 3–5 and 6–8
    /// are priced 1, 10 and 20 within each group of three, while 9–11 are priced 1, 10 and 10.
    /// </summary>
    public static int[,] Skill_UnlockPrice = new int[,] { { 1, 10, 20, 1, 10, 20, 1, 10, 20, 1, 10, 10 }, { 1, 10, 20, 1, 10, 20, 1, 10, 20, 1, 10, 10 } };


    //  index	어디 스테이지 , 어디 스테이지
    //	1	"장궁수 등장, 장궁수&창수 혼합 등장"
    //	2	"초록 슬라임 등장 ,소드맨 트레이닝"
    //	4	"장창수(붉은) 등장, 장궁수&창수 혼합 등장"
    //	6	"철 껍질 슬라임 등장,소드맨 트레이닝"
    //	8	"투척수 등장,소드맨 트레이닝"
    //	10	"수호기사 등장,암살자 등장"
    //	11	"디펜더 등장,아이스건가드 등장"
    //	21	"어드벤처러 등장,원플라이 등장"
    //	31	"불의 고리 등장,수호기사 등장"
    //	41	"불련 등장,빙결 몬서어페어 등장"
    //	51	"불씨 몬스토리히이 등장,얼음을 붙잡아라! 등장"
    //	61	"백낙안 등장,차원법사 등장"
    //	71	"음영술사등장 ,자살특공대 등장"
    //	81	"칼날바람 등장,죽음의 검객 등장"
    //	91	"얼음주먹 냉마인드 등장,황제연습생 등장"
    //	101	"험난한 길,심상의 독  등장"
    //	111	"고대의 해골무사 등장",
    //	201	"이벤트 스테이지 ! 빅리치",
    //	333	"이벤트 스테이지 ! 웨너웰",
    //	501	"이벤트 스테이지 ! 타하",
    //	666	"이벤트 스테이지 ! 보그아틀라스"

    public static int[,] EventStage = new int[,] { { 1, 0 }, { 2, 0 }, { 4, 0 }, { 6, 0 }, { 8, 1 }, { 10, 0 }, { 11, 0 }, { 21, 0 }, { 31, 0 }, { 41, 0 }, { 51, 0 }, { 61, 0 }, { 71, 0 }, { 81, 0 }, { 91, 0 }, {101,0 }, {111, 1 }, {201, 0 }, { 333, 0 }, { 501,0 }, { 666, 1 }, { 900, 0 }, {999, 1 } };

    public static float[] Move_Speed = new float[] { 6, 6 };

    /// <summary>
    /// A plain stat record with public fields and no behaviour. The tables below fill it with
    /// object initializers, so any field an entry leaves out stays at 0, 0f or false, for example
    /// Attack_rate on the first four regular records. Stats come in pairs such as HP and HP_per;
    /// only the stored numbers are defined here, and how a pair is combined is up to whatever code
    /// reads the record.
    /// </summary>
    public class Slime
    {
        public int HP;
        /// <summary>
        /// An int, unlike the float companions of the other stats, so it can only hold whole
        /// numbers.
        /// </summary>
        public int HP_per;
        public float Move_Speed;
        public float Move_Speed_per;
        /// <summary>
        /// Attack_rate_per is negative in every record that sets it, ranging from -0.02 to -0.25,
        /// while the other _per fields are positive.
        /// </summary>
        public float Attack_rate;
        public float Attack_rate_per;
        public float DMG;
        public float DMG_per;

        /// <summary>
        /// Every record in both tables sets this to 2.
        /// </summary>
        public float Push_Power;
        public int Gold;

        /// <summary>
        /// Regular records use 25 to 50 and boss records use 2 to 30; GemType is 1 or 2 throughout.
        /// </summary>
        public int Gem_Rate;
        public int GemType;
        /// <summary>
        /// In both tables, every record with Fire = true sets Misiletype 3, and every record with
        /// Misiletype 3 sets Fire.
        /// </summary>
        public int Misiletype;

        /// <summary>
        /// Every record that sets Patrol also sets Arrow, and every record that sets Warp also sets
        /// both Patrol and Arrow. Arrow can appear without Patrol, as on the Fire records.
        /// </summary>
        public bool Patrol;
        public bool Arrow;
        public bool Warp;
        public bool HardSkin;
        public bool Counter;

        public bool Twin;

        public bool Ice;
        public bool Fire;
        /// <summary>
        /// In the regular table the Bomb records (indices 28–31) carry the highest base DMG, 8 to
        /// 10.
        /// </summary>
        public bool Bomb;


        public bool Shield;
        /// <summary>
        /// Every record in both tables sets this to 100.
        /// </summary>
        public int Shield_HP;
        
        /// <summary>
        /// Set true on most regular records. The two 수호기사 records (indices 33 and 36) and all ten
        /// bosses leave it false.
        /// </summary>
        public bool TargetWizard;
    }

    /// <summary>
    /// Forty records, indices 0 to 39. Stage_slime_Setting draws from them by stage band: 0–3, 5–7,
    /// 8–11, 12–15, 16–19, 20–23, 24–27 and 28–31, then 32–33 and 34–37 in the last two bands.
    /// Inserting or removing a record shifts every later index and silently changes which records
    /// each band points to, so new records belong at the end. Change_SlimeNumber's range of 34 to
    /// 37 covers the same indices.
    /// </summary>
    public static Slime[] slime = new Slime[] {
        //  HP  HP_per move move_per attackrate attackrate_per dmg dmg_per   push   gold   gemrate  gemtype   misletype patrol arrow warp hardskin   counter      twin    ice     fire     bomb     shield        targetwizard


        ////     Misiletype   0 : 몸 박치기  1 : 화살  , 2 : 투척 3: 불화살,  4 : 얼음 ,  5 : 폭탄      ////


          new Slime() { HP = 10, HP_per =  45 , Move_Speed=0.5f , Move_Speed_per = 0.04f  , DMG = 1 ,DMG_per =3   ,Gem_Rate = 40 ,Push_Power=2 , Gold = 2 ,  GemType = 1   , Shield_HP = 100, TargetWizard=true},         //녹색슬라임
          new Slime() { HP = 12, HP_per =  48 , Move_Speed=0.3f , Move_Speed_per = 0.04f  , DMG = 1 ,DMG_per =3   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,  GemType = 1   , Shield_HP = 100, TargetWizard=true},         //녹색슬라임
          new Slime() { HP = 10, HP_per =  45 , Move_Speed=0.5f , Move_Speed_per = 0.04f  , DMG = 2 ,DMG_per =4   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,  GemType = 1   , Shield_HP = 100, TargetWizard=true},         //녹색슬라임
          new Slime() { HP = 8, HP_per =  45 , Move_Speed=0.7f , Move_Speed_per = 0.04f  , DMG = 1 ,DMG_per =3   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,  GemType = 1   , Shield_HP = 100, TargetWizard=true},         //녹색슬라임
         
      #region 장궁수,장창수,장궁+장창
          new Slime() { HP = 15, HP_per =  40 , Move_Speed=0.5f , Move_Speed_per = 0.05f  , Attack_rate = 6  ,Attack_rate_per =-0.2f   ,DMG = 1 ,DMG_per =1.2f  ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,  GemType = 1  ,Misiletype = 1,  Patrol = true , Arrow = true, Shield_HP = 100, TargetWizard=true},         //장궁수 NEW !
          new Slime() { HP = 20, HP_per =  45 , Move_Speed=0.4f , Move_Speed_per = 0.05f  , Attack_rate = 6  ,Attack_rate_per =-0.2f   ,DMG = 1 ,DMG_per =1.2f  ,Gem_Rate = 35 ,Push_Power=2 , Gold = 2 ,   GemType = 2   ,Misiletype = 1,  Patrol = true , Arrow = true, Shield_HP = 100, TargetWizard=true},         //장궁수 NEW !
          new Slime() { HP = 18, HP_per =  42 , Move_Speed=0.5f , Move_Speed_per = 0.05f  , Attack_rate = 5.5f  ,Attack_rate_per =-0.2f   ,DMG = 2 ,DMG_per =1.5f   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,GemType = 2   ,Misiletype = 1,   Patrol = true , Arrow = true , Shield_HP = 100, TargetWizard=true},        //창수 NEW !
          new Slime() { HP = 10, HP_per =  40 , Move_Speed=0.6f , Move_Speed_per = 0.06f  , Attack_rate = 5  ,Attack_rate_per =-0.25f   ,DMG = 1 ,DMG_per =1.2f   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,GemType = 2   ,Misiletype = 1,   Patrol = true , Arrow = true ,Shield_HP = 100, TargetWizard=true},        //창수 NEW !
      #endregion

          #region 장화수  support

          new Slime() { HP = 30, HP_per =  45 , Move_Speed=0.6f , Move_Speed_per = 0.06f  , Attack_rate = 3 ,DMG = 2  ,DMG_per = 2.5f ,Gem_Rate = 35 ,Push_Power=2 , Gold = 2 ,   GemType = 2           ,Misiletype = 3 , Arrow = true , Fire = true , Shield_HP = 100, TargetWizard=true},         //장화수  support
          new Slime() { HP = 35, HP_per =  48 , Move_Speed=0.5f , Move_Speed_per = 0.05f  , Attack_rate = 3 ,DMG = 2  ,DMG_per = 2.5f ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,   GemType = 2           ,Misiletype = 3 , Arrow = true , Fire = true , Shield_HP = 100, TargetWizard=true},         //장화수  support
          new Slime() { HP = 30, HP_per =  40 , Move_Speed=0.6f , Move_Speed_per = 0.06f  , Attack_rate = 3 ,DMG = 3  ,DMG_per = 3 ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,       GemType = 1           ,Misiletype = 3 , Arrow = true , Fire = true, Shield_HP = 100, TargetWizard=true},         //장화수  support
          new Slime() { HP = 25, HP_per =  40 , Move_Speed=0.8f , Move_Speed_per = 0.07f  , Attack_rate = 3 ,DMG = 2  ,DMG_per = 2.5f ,Gem_Rate = 25 ,Push_Power=2 , Gold = 2 ,   GemType = 1          ,Misiletype = 3 , Arrow = true , Fire = true,  Shield_HP = 100, TargetWizard=true},         //장화수  support

        #endregion

          #region  쌍검,무거운갑옷파괴자  

                    new Slime() { HP = 20, HP_per =  40 , Move_Speed=1 , Move_Speed_per = 0.06f   ,DMG = 2 ,DMG_per =4   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 1 ,   GemType = 1,        Twin = true   , Shield_HP = 100, TargetWizard=true},        //쌍검 NEW !
                    new Slime() { HP = 25, HP_per =  45 , Move_Speed=0.9f , Move_Speed_per = 0.05f  ,DMG = 2 ,DMG_per =4   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 1 ,  GemType = 1         ,Twin = true, Shield_HP = 100, TargetWizard=true},        //쌍검 NEW !
                    new Slime() { HP = 20, HP_per =  38 , Move_Speed=1 , Move_Speed_per = 0.06f   ,DMG = 3 ,DMG_per =5   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 1 ,     GemType = 1      ,Twin = true, Shield_HP = 100, TargetWizard=true},        //쌍검 NEW !
                    new Slime() { HP = 18, HP_per =  35 , Move_Speed=1.1f , Move_Speed_per = 0.07f  ,DMG = 2 ,DMG_per =4   ,Gem_Rate = 30 ,Push_Power=2 , Gold = 1 ,     GemType = 2      ,Twin = true, Shield_HP = 100, TargetWizard=true},        //쌍검 NEW !


                    new Slime() { HP = 50, HP_per =  65 , Move_Speed=0.4f , Move_Speed_per = 0.04f    ,DMG = 1 ,DMG_per =4   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 3 , GemType = 2            ,HardSkin = true, Shield_HP = 100, TargetWizard=true},        //무거운 갑옷파괴자
                    new Slime() { HP = 55, HP_per =  60 , Move_Speed=0.4f , Move_Speed_per = 0.04f    ,DMG = 1 ,DMG_per =4   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 3 , GemType = 2   ,HardSkin = true, Shield_HP = 100, TargetWizard=true},        //무거운 갑옷파괴자
                    new Slime() { HP = 50, HP_per =  65 , Move_Speed=0.4f , Move_Speed_per = 0.04f    ,DMG = 2 ,DMG_per =4.5f  ,Gem_Rate = 40 ,Push_Power=2 , Gold = 3 , GemType = 2   ,HardSkin = true, Shield_HP = 100, TargetWizard=true},        //무거운 갑옷파괴자
                    new Slime() { HP = 45, HP_per =  66 , Move_Speed=0.5f , Move_Speed_per = 0.05f    ,DMG = 1 ,DMG_per =4   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 3 , GemType = 2   ,HardSkin = true, Shield_HP = 100, TargetWizard=true},        //무거운 갑옷파괴자

          #endregion

          #region 암살자,자살특공대  ability
          new Slime() { HP = 30, HP_per =  42 , Move_Speed=1.2f , Move_Speed_per = 0.1f   ,Attack_rate = 5 , Attack_rate_per =-0.1f ,DMG = 3 ,DMG_per =1.2f   ,Gem_Rate = 25 ,Push_Power=2 ,Gold = 3 ,     GemType = 2              ,Misiletype = 1, Patrol = true , Arrow = true , Warp = true, Shield_HP = 100, TargetWizard=true},            //암살자  ability 
          new Slime() { HP = 35, HP_per =  50 , Move_Speed=1f , Move_Speed_per = 0.08f    ,Attack_rate = 5 , Attack_rate_per =-0.1f ,DMG = 3 ,DMG_per =1.2f   ,Gem_Rate = 25 ,Push_Power=2 ,Gold = 3 ,     GemType = 1              ,Misiletype = 1, Patrol = true , Arrow = true , Warp = true, Shield_HP = 100, TargetWizard=true},            //암살자  ability 
          new Slime() { HP = 30, HP_per =  45 , Move_Speed=1.2f , Move_Speed_per = 0.1f   ,Attack_rate = 4.5f , Attack_rate_per =-0.1f ,DMG = 4 ,DMG_per =1.5f   ,Gem_Rate = 25 ,Push_Power=2 ,Gold = 3 ,      GemType = 1                  ,Misiletype = 1, Patrol = true , Arrow = true , Warp = true, Shield_HP = 100, TargetWizard=true},            //암살자  ability 
          new Slime() { HP = 30, HP_per =  40 , Move_Speed=1.4f , Move_Speed_per = 0.12f   ,Attack_rate = 4 , Attack_rate_per =-0.11f ,DMG = 3 ,DMG_per =1.2f   ,Gem_Rate = 50 ,Push_Power=2 ,Gold = 3 ,      GemType = 1                  ,Misiletype = 1, Patrol = true , Arrow = true , Warp = true, Shield_HP = 100, TargetWizard=true},            //암살자  ability 

          #endregion

          #region 아이스가드,원플라이 Cold

          new Slime() { HP = 40, HP_per =  55 , Move_Speed=1f , Move_Speed_per = 0.05f    ,DMG = 3 ,DMG_per =5   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 1    ,Ice = true, Shield_HP = 100, TargetWizard=true},        //아이스  Cold
          new Slime() { HP = 45, HP_per =  60 , Move_Speed=0.9f , Move_Speed_per = 0.04f    ,DMG = 3 ,DMG_per =5   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 2   ,Ice = true, Shield_HP = 100, TargetWizard=true},        //아이스  Cold
          new Slime() { HP = 40, HP_per =  55 , Move_Speed=1f , Move_Speed_per = 0.05f    ,DMG = 4 ,DMG_per =6   ,Gem_Rate = 40 ,Push_Power=2 , Gold = 4 , GemType = 2   ,Ice = true, Shield_HP = 100, TargetWizard=true},        //아이스  Cold
          new Slime() { HP = 35, HP_per =  50 , Move_Speed=1.1f , Move_Speed_per = 0.06f    ,DMG = 4 ,DMG_per =5   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 2   ,Ice = true, Shield_HP = 100, TargetWizard=true},        //아이스  Cold

          new Slime() { HP = 25, HP_per =  40 , Move_Speed=0.6f , Move_Speed_per = 0.07f    ,DMG = 8 ,DMG_per =3.5f,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 2         ,Bomb = true, Shield_HP = 100, TargetWizard=true},        //원플라이 Cold
          new Slime() { HP = 30, HP_per =  45 , Move_Speed=0.6f , Move_Speed_per = 0.07f    ,DMG = 8 ,DMG_per =3.5f,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 2     ,Bomb = true, Shield_HP = 100, TargetWizard=true},        //원플라이 Cold
          new Slime() { HP = 25, HP_per =  40 , Move_Speed=0.6f , Move_Speed_per = 0.07f    ,DMG = 10 ,DMG_per =5   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 2    ,Bomb = true, Shield_HP = 100, TargetWizard=true},        //원플라이 Cold
          new Slime() { HP = 20, HP_per =  35 , Move_Speed=0.7f , Move_Speed_per = 0.1f    ,DMG = 8 ,DMG_per =3   ,Gem_Rate = 25 ,Push_Power=2 , Gold = 4 , GemType = 1     ,Bomb = true, Shield_HP = 100, TargetWizard=true},        //원플라이 Cold

              

          #endregion

          #region 데펜더(투척수),수호기사,디스트로이어
  

            new Slime() { HP = 40, HP_per =  55 , Move_Speed=1f , Move_Speed_per = 0.1f     ,Attack_rate = 6  ,Attack_rate_per =-0.1f   ,DMG = 4 ,DMG_per = 1 ,Gem_Rate = 30 ,Push_Power=2 , Gold = 5 , GemType = 1 , Misiletype = 2, Patrol = true , Arrow = true, Shield_HP = 100, TargetWizard=true},            //데펜더(투척수) NEW !
            new Slime() { HP = 50, HP_per =  60 , Move_Speed=1f , Move_Speed_per = 0.1f     ,DMG = 4 ,DMG_per = 5 ,Gem_Rate = 30 ,Push_Power=2 , Gold = 5 , GemType = 1  ,Misiletype = 1, Shield_HP = 100},                                                                                                //수호기사   
            new Slime() { HP = 60, HP_per =  60 , Move_Speed=1f , Move_Speed_per = 0.1f     ,DMG = 5 ,DMG_per = 6 ,Gem_Rate = 30 ,Push_Power=2 , Gold = 5 , GemType = 1 , Misiletype = 1, Shield_HP = 100, TargetWizard=true},                                                                              //디스트로이어

            new Slime() { HP = 65, HP_per =  60 , Move_Speed=1f , Move_Speed_per = 0.1f     ,Attack_rate = 4, Attack_rate_per =-0.1f    ,DMG = 5 ,DMG_per = 1.2f ,Gem_Rate = 30 ,Push_Power=2 , Gold = 5 , GemType = 2 ,Misiletype = 1, Patrol = true , Arrow = true, Shield_HP = 100, TargetWizard=true},             //데펜더(투척수) NEW !
            new Slime() { HP = 60, HP_per =  60 , Move_Speed=1f , Move_Speed_per = 0.1f     ,DMG = 5 ,DMG_per = 5 ,Gem_Rate = 30 ,Push_Power=2 , Gold = 5 , GemType = 2   ,Misiletype = 1, HardSkin = true, Ice = true, Shield_HP = 100},                                                        //수호기사   
            new Slime() { HP = 50, HP_per =  60 , Move_Speed=1.5f , Move_Speed_per = 0.1f     ,Attack_rate = 5, Attack_rate_per =-0.1f    ,DMG = 5 ,DMG_per = 1 ,Gem_Rate = 30 ,Push_Power=2 , Gold = 5 , GemType = 2 ,Misiletype = 2, Patrol = true , Arrow = true , Warp = true, Shield_HP = 100, TargetWizard=true},                                                 //디스트로이어

          #endregion

            new Slime() { HP = 20, HP_per =  40 , Move_Speed=0.5f , Move_Speed_per = 0.05f     ,DMG = 1 ,DMG_per = 3 ,Gem_Rate = 50 ,Push_Power=2 , Gold = 1 , GemType = 2 ,Misiletype = 1, Shield_HP = 100, TargetWizard=true},
            new Slime() { HP = 20, HP_per =  40 , Move_Speed=0.5f , Move_Speed_per = 0.05f     ,DMG = 1 ,DMG_per = 1 ,Gem_Rate = 30 ,Push_Power=2 , Gold = 1 , GemType = 2 ,Misiletype = 1, Shield_HP = 100, TargetWizard=true},

    };

    /// <summary>
    /// Ten boss records, indices 0 to 9, and every one has HP_per 1500. After the first, HP climbs
    /// by 100 per index from 500 to 1300 and Gold runs 11, 22 … 99. Record 0 stands apart with HP
    /// 1500 and Gold 111.
    /// </summary>
    public static Slime[] Boss_slime = new Slime[] {      
       new Slime() { HP = 1500, HP_per =  1500, Move_Speed=1.5f , Move_Speed_per = 0.05f   , Attack_rate = 3 , Attack_rate_per =-0.05f , DMG = 13  , DMG_per= 10 ,Push_Power=2 , Gold = 111 , Gem_Rate = 2, GemType = 1, Misiletype = 1 , Bomb = true, Shield_HP = 100},      

       new Slime() { HP = 500, HP_per =  1500, Move_Speed=1f , Move_Speed_per = 0.05f   , Attack_rate = 2 , Attack_rate_per =-0.05f ,DMG = 4  , DMG_per= 20  ,Push_Power=2 , Gold = 11 , Gem_Rate = 10, GemType = 1 , Misiletype = 1 , Shield_HP = 100},      
       new Slime() { HP = 600, HP_per =  1500, Move_Speed=1.2f , Move_Speed_per = 0.05f   , Attack_rate = 3 , Attack_rate_per =-0.05f ,DMG = 6  , DMG_per= 20  ,Push_Power=2 , Gold = 22 , Gem_Rate = 5 , GemType = 1, Misiletype = 1 , Patrol = true , Arrow = true , Shield_HP = 100 },      
       new Slime() { HP = 700, HP_per =  1500, Move_Speed=0.8f , Move_Speed_per = 0.05f   , Attack_rate = 5 , Attack_rate_per =-0.05f ,DMG = 3  , DMG_per= 8  ,Push_Power=2 , Gold = 33 , Gem_Rate = 20, GemType = 1, Misiletype = 3 , Arrow = true , Fire = true , Shield_HP = 100 },      
       new Slime() { HP = 800, HP_per =  1500, Move_Speed=1f , Move_Speed_per = 0.05f   , Attack_rate = 2 , Attack_rate_per =-0.05f , DMG = 2  , DMG_per= 5  ,Push_Power=2 , Gold = 44 , Gem_Rate = 5 , GemType = 1 ,  Misiletype = 1 , Twin = true , Shield_HP = 100 },      

       new Slime() { HP = 900, HP_per =  1500, Move_Speed=0.8f , Move_Speed_per = 0.05f   , Attack_rate = 4 , Attack_rate_per =-0.05f  , DMG = 10 , DMG_per= 20  ,Push_Power=2 , Gold = 55 , Gem_Rate = 5 , GemType = 2,  Misiletype = 1 , HardSkin = true , Shield_HP = 100 },      
       new Slime() { HP = 1000, HP_per =  1500, Move_Speed=1.5f , Move_Speed_per = 0.05f   , Attack_rate = 1 , Attack_rate_per =-0.02f , DMG = 5 , DMG_per= 16  ,Push_Power=2 , Gold = 66 , Gem_Rate = 30, GemType = 2,  Misiletype = 1 , Patrol = true , Arrow = true , Warp = true , Shield_HP = 100 },      
       new Slime() { HP = 1100, HP_per =  1500, Move_Speed=1.2f , Move_Speed_per = 0.05f   , Attack_rate = 2 , Attack_rate_per =-0.05f , DMG = 11  , DMG_per= 20  ,Push_Power=2 , Gold = 77 , Gem_Rate = 10, GemType = 2,  Misiletype = 1 , Ice = true , Shield_HP = 100 },      
       new Slime() { HP = 1200, HP_per =  1500, Move_Speed=1f , Move_Speed_per = 0.05f   , Attack_rate = 2 , Attack_rate_per =-0.05f  , DMG = 13  , DMG_per= 20  ,Push_Power=2 , Gold = 88 , Gem_Rate = 5  , GemType = 2,  Misiletype = 1,  Bomb = true , Shield_HP = 100 },      
       new Slime() { HP = 1300, HP_per =  1500, Move_Speed=1.5f , Move_Speed_per = 0.05f   , Attack_rate = 1 , Attack_rate_per =-0.02f , DMG = 15 , DMG_per= 21  ,Push_Power=2 , Gold = 99 , Gem_Rate = 5 , GemType = 2,  Misiletype = 2 , Patrol = true, Arrow = true , Warp = true , Shield_HP = 100 },      

    };


    /// <summary>
    /// Seven entries starting at 0, as does Crystal_Option below, so both accept indices 0–6.
    /// </summary>
    public static int[] Gold_Option = new int[] { 0, 20000, 44000, 100000, 200000, 420000, 750000 };

    public static int[] Crystal_Option = new int[] { 0, 20, 40, 80, 150, 300, 500 };

    /// <summary>
    /// Display strings only. The six entries match the count of Crystal_Option_ByCash, so code that
    /// walks both with one index stays in range.
    /// </summary>
    public static string[] Cash_Price = new string[] { "US $1.99", "US $4.99", "US $9.99", "US $19.99", "US $49.99", "US $99.99" };

    public static int[] Crystal_Option_ByCash = new int[] { 10, 30, 70, 150, 400, 1000 };

    #region 스테이지별 설정
   

    
    /// <summary>
    /// Fills the seven SlimeType slots of PlayManager.me.Stages[Now_Data.me.stage_LV] with indices
    /// into slime, chosen by the stage's position within its block of 100. The stage entry and its
    /// SlimeType array must already exist with at least seven slots, because every branch writes
    /// slots 0 to 6. Nothing is returned; callers read the result from the stage entry.
    /// </summary>
    public static void Stage_slime_Setting()
    {
        // Only the stage's remainder modulo 100 matters, so stages 25, 125 and 225 get the same
        // seven types. In C# the remainder keeps the sign of the dividend, so a negative stage_LV
        // gives an lv between -99 and 0.
        int lv = Now_Data.me.stage_LV % 100;

#region 1번스테이지..
        // Catches lv 0, which means stage 0 and every multiple of 100, plus any negative
        // remainder. It writes the same seven types as the final lv < 101 band, so a hundredth
        // stage repeats the last band of its block.
        if (lv < 1) //신나는 슬라임동굴 임시 슬라임 핑크슬라임 
        {
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 34; //핑크 슬라임으로 하되 
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 34;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 34;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 35;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 35;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 36;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 37;
        }
#endregion

        else if (lv < 11) //신나는 슬라임동굴 임시 슬라임
        {
            // Each band is ten stages wide (1–10, 11–20, …, 91–99) and writes a fixed pattern
            // drawn from a small group of records, with repeats weighting the mix. For example,
            // stage 7 gets 0, 1, 2, 1, 2, 3, 0.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 0;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 1;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 2;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 1;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 2;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 3;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 0;
        }
        else if (lv < 21)
        {
            // Stages 11–20 get five slots of record 5 and one each of records 6 and 7.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 5;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 5;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 5;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 5;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 5;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 6;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 7;
        }
        else if (lv < 31)
        {
            // Stages 21–30. Stage 125 lands here with lv 25 and gets 8, 8, 11, 11, 8, 9, 10.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 8;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 8;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 11;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 11;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 8;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 9;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 10;
        }
        else if (lv < 41)
        {
            // Stages 31–40 cycle through records 12–15 and then 12–14 again, so record 15 appears
            // once and the other three twice.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 12;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 13;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 14;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 15;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 12;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 13;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 14;
        }
        else if (lv < 51)
        {
            // Stages 41–50 run in reverse order from record 19 down to 16, with 19 used three
            // times.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 19;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 19;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 19;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 18;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 18;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 17;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 16;
        }
        else if (lv < 61)
        {
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 23;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 23;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 23;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 20;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 20;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 21;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 22;
        }
        else if (lv < 71)
        {
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 26;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 26;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 26;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 24;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 24;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 25;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 27;
        }
        else if (lv < 81)
        {
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 29;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 29;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 29;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 29;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 28;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 30;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 31;
        }
        else if (lv < 91)
        {
            // Stages 81–90 draw only from records 32 and 33.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 32;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 32;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 32;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 32;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 32;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 32;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 33;
        }
        else if (lv < 101)
        {
            // Stages 91–99. Because lv never exceeds 99 after the modulo, this is the last
            // reachable branch, and every lv from -99 to 99 takes exactly one branch.
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[0] = 34;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[1] = 34;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[2] = 34;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[3] = 35;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[4] = 35;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[5] = 36;
            PlayManager.me.Stages[Now_Data.me.stage_LV].SlimeType[6] = 37;
        }






    }


    #endregion

    /// <summary>
    /// Items 0 to 8 cost 100 plus 50 for each earlier purchase counted in
    /// PlayerData.Item_Buy_count; for example, an item bought three times costs 100 + 3 × 50 = 250.
    /// Any number of 9 or more costs a flat 20. Below 9, ItemNumber must be a valid index of
    /// Item_Buy_count.
    /// </summary>
    public static int Item_Price(int ItemNumber)
    {
        if (ItemNumber < 9)
            return 100 + PlayerData.Item_Buy_count[ItemNumber] * 50;
        else
            return 20;
    }


    #region  수치에 관련된 수식 
    /// <summary>
    /// Returns the base curve unchanged, so sword power at level 10 is 20.
    /// </summary>
    public static int Swordman_Power(int Level)
    {
        return Formula_Basic_integer(Level);
    }

    /// <summary>
    /// Each Price function multiplies Formula_Basic_integer by its own constant; here level 10
    /// costs 12 × 20 = 240.
    /// </summary>
    public static int Swordman_Power_Price(int Level)
    {
        return 12 * Formula_Basic_integer(Level);
    }



    /// <summary>
    /// Gains 3 per level up to 32 at level 4. After that each level L adds (L / 5) × 3 using
    /// integer division, so the step grows by 3 at every multiple of 5: level 5 is 35, levels 6–9
    /// add 3 each up to 47, and level 10 adds 6 to reach 53. The recursion makes one call per level
    /// above 4.
    /// </summary>
    public static int Swordman_HP(int Level)
    {
        if (Level <= 4)
            return 20 + Level * 3;
        else
            return Swordman_HP(Level - 1) + Level / 5 * 3;
    }
    /// <summary>
    /// Level 5 costs 9 × 14 = 126.
    /// </summary>
    public static int Swordman_HP_Price(int Level)
    {
        return 9 * Formula_Basic_integer(Level);
    }


    /// <summary>
    /// Same shape as Swordman_HP: 0.1 per level up to 1.4 at level 4, then steps of (L / 5) × 0.04.
    /// The integer division happens before the float multiply, so levels 5–9 add 0.04 each (1.6 at
    /// level 9) and level 10 adds 0.08 (1.68).
    /// </summary>
    public static float Swordman_Critic(int Level)
    {
        if (Level <= 4)
            return 1 + Level * 0.1f;
        else
            return Swordman_Critic(Level - 1) + Level / 5 * 0.04f;
    }

    public static int Swordman_Critic_Price(int Level)
    {
        return 11 * Formula_Basic_integer(Level);
    }


    /// <summary>
    /// Mirrors Formula_Basic_integer but starts from 4 + Level instead of 9 + Level, so it is
    /// always exactly 5 lower: 9 at level 5 and 15 at level 10. Skill_A_value also calls it with a
    /// skill level.
    /// </summary>
    public static int Wizard_Power(int Level)
    {
        if (Level <= 5)
            return 4 + Level;
        else
            return Wizard_Power(Level - 1) + Level / 5;
    }

    public static int Wizard_Power_Price(int Level) //공격력 늘리기
    {
        return 8 * Formula_Basic_integer(Level);
    }



    /// <summary>
    /// Adds 2 per level up to 28 at level 4, then (L / 2) × 4 per level using integer division, so
    /// pairs of levels share a step size: 36 at level 5, 48 at 6, 60 at 7 and 76 at 8. This grows
    /// much faster per level than Swordman_HP.
    /// </summary>
    public static int Wizard_HP(int Level)
    {
        if (Level <= 4)
            return 20 + Level * 2;
        else
            return Wizard_HP(Level - 1) + Level / 2 * 4;
    }

    public static int Wizard_HP_Price(int Level)
    {
        return 9 * Formula_Basic_integer(Level);
    }


    /// <summary>
    /// A closed form rather than recursion. It adds 0.65 for each level above 1, plus bonuses that
    /// count how many multiples of 2, 4, 9, 15 and 45 fit in Level using integer divisions. Level 1
    /// gives exactly 1, level 4 gives 1 + 1.95 + 0.8 + 0.3 = 4.05, and level 0 gives 0.35.
    /// </summary>
    public static float Wizard_Critic(int Level) //마법사는 레벨1
    {

        return 1 + ((Level - 1) * 0.65f + Level / 2 * 0.4f + Level / 4 * 0.3f + Level / 9 * 0.3f + Level / 15 * 0.3f + Level / 45 * 0.3f);


    }
    public static int Wizard_Critic_Price(int Level)
    {
        return 12 * Formula_Basic_integer(Level);
    }

    #endregion

    #region  스킬수치에 관련된 수식 

    /// <summary>
    /// Skills 0–5 scale with both arguments: a base plus Formula_value_A(Skill_LV) ×
    /// Wizard_Power(Wizard_Power_LV) × a per-skill factor. Skills 6–11 instead pass Skill_LV into
    /// Wizard_Power and do not read Wizard_Power_LV. Any other number returns 0.
    /// </summary>
    public static float Skill_A_value(int Skill_Number, int Skill_LV, int Wizard_Power_LV) //a 스킬의 공격력에 관련한 수식
    {

        switch (Skill_Number)
        {
            // With Skill_LV 4 and Wizard_Power_LV 5 this gives 15 + 0.52 × 9 = 19.68.
            case 0: return 15 + Formula_value_A(Skill_LV) * Wizard_Power(Wizard_Power_LV);
            case 1: return 2 + Formula_value_A(Skill_LV) * Wizard_Power(Wizard_Power_LV) * 0.05f;
            case 2: return 50 + Formula_value_A(Skill_LV) * Wizard_Power(Wizard_Power_LV);
            case 3: return 4 + Formula_value_A(Skill_LV) * Wizard_Power(Wizard_Power_LV) * 0.1f;
            case 4: return 6 + Formula_value_A(Skill_LV) * Wizard_Power(Wizard_Power_LV) * 0.2f;
            case 5: return 8 + Formula_value_A(Skill_LV) * Wizard_Power(Wizard_Power_LV) * 0.3f;
            // Skills 6 and 7 share one formula; at Skill_LV 5 both give 3.5 + 9 × 0.04 = 3.86.
            case 6: case 7: return 3.5f + (Wizard_Power(Skill_LV) * 0.04f);
            case 8: return 5.42f + (Wizard_Power(Skill_LV) * 0.06f);
            case 9: return 20 + (Wizard_Power(Skill_LV) * 2);
            case 10: return 3.85f + (Wizard_Power(Skill_LV) * 0.05f);
            case 11: return 2.71f + (Wizard_Power(Skill_LV) * 0.1f);

            default: return 0;
        }
    }


    /// <summary>
    /// The result depends on Skill_LV alone and is linear in it. Fall-through groups share one line
    /// each: skills 0–1, skills 2–3 and skills 6–10. For example, skill 6 at level 10 gives 5 + 10
    /// × 0.5 = 10, and unknown numbers return 0.
    /// </summary>
    public static float Skill_B_value(int Skill_Number, int Skill_LV, int Wizard_Power_LV)  //B는 프로즌아머...매지컬힐...등등의 체력회복 및 보호막에 관여하는 수식 
    {

        switch (Skill_Number)
        {
            case 0:// 마법구
            case 1: return 4f + Skill_LV * 0.15f; //마법샷
            case 2://마법운석
            case 3://파이어히일
                return 10f + Skill_LV * 0.1f;
            case 4://언데드힐
                return 3f + Skill_LV * 0.1f;
            case 5:
                //프로즌아머
                return 2f + Skill_LV * 0.15f;
            case 6://포이즌히어로(초당회복)
            case 7://데스오라(초당회복)
            case 8://영혼흡수(초당회복)
            case 9://파이어스톰(초당뎀)
            case 10://포이즌스톰(초당뎀)
                return 5f + Skill_LV * 0.5f;
            // Multiplying by 0 makes this 0 at every level.
            case 11://서클오브플레이그
                return Skill_LV*0;
            default: return 0;
        }
    }


    /// <summary>
    /// A per-skill multiplier times Formula_Basic_integer(Skill_LV), so all twelve prices share one
    /// growth curve and differ only in scale. Skill 0 at level 10 costs 50 × 20 = 1000, and unknown
    /// numbers price at 0.
    /// </summary>
    public static int Skill_Price(int Skill_Number, int Skill_LV)
    {
        switch (Skill_Number)
        {
            case 0: return 50 * Formula_Basic_integer(Skill_LV);
            case 1: return 70 * Formula_Basic_integer(Skill_LV);
            case 2: return 100 * Formula_Basic_integer(Skill_LV);
            case 3: return 50 * Formula_Basic_integer(Skill_LV);
            case 4: return 70 * Formula_Basic_integer(Skill_LV);
            case 5: return 100 * Formula_Basic_integer(Skill_LV);
            case 6: return 30 * Formula_Basic_integer(Skill_LV);
            case 7: return 100 * Formula_Basic_integer(Skill_LV);
            case 8: return 120 * Formula_Basic_integer(Skill_LV);
            case 9: return 70 * Formula_Basic_integer(Skill_LV);
            case 10: return 100 * Formula_Basic_integer(Skill_LV);
            case 11: return 120 * Formula_Basic_integer(Skill_LV);
            default: return 0;
        }
    }

    /// <summary>
    /// Linear in the base curve, with a per-skill slope and offset. At level 5, where the curve is
    /// 14, skill 2 costs 1.7 × 14 + 30 = 53.8. Skill 6 has the lowest slope and offset (0.1 × curve
    /// + 1), and any unknown number costs 0.
    /// </summary>
    public static float Skill_Mpcost(int Skill_Number, int Skill_LV)
    {


        switch (Skill_Number)
        {
            case 0: return 0.6f * Formula_Basic_integer(Skill_LV) + 5;
            case 1: return 1.5f * Formula_Basic_integer(Skill_LV) + 15;
            case 2: return 1.7f * Formula_Basic_integer(Skill_LV) + 30;
            case 3: return 0.7f * Formula_Basic_integer(Skill_LV) + 12;
            case 4: return 1f * Formula_Basic_integer(Skill_LV) + 18;
            case 5: return 1.5f * Formula_Basic_integer(Skill_LV) + 30;
            case 6: return 0.1f * Formula_Basic_integer(Skill_LV) + 1;
            case 7: return 1 * Formula_Basic_integer(Skill_LV) + 20;
            case 8: return 2.5f * Formula_Basic_integer(Skill_LV) + 40;
            case 9: return 2 * Formula_Basic_integer(Skill_LV) + 20;
            case 10: return 3 * Formula_Basic_integer(Skill_LV) + 20;
            case 11: return 4 * Formula_Basic_integer(Skill_LV) + 40;

            default: return 0;
        }




    }


    /// <summary>
    /// Subtracts a per-skill multiple of Formula_value_A(Skill_LV) from a base time, so the
    /// cooldown falls as the skill levels up. For example, skill 0 at level 0 gives 5 − 0.5 × 2 =
    /// 4, and skill 9 at level 10 gives 40 − 0.557 × 15 = 31.645.
    /// </summary>
    public static float Skill_Cooltime(int Skill_Number, int Skill_LV)
    {

        // Cooltime					

        switch (Skill_Number)
        {
            case 0: return 5 - (Formula_value_A(Skill_LV)) * 2;
            case 1: return 20 - (Formula_value_A(Skill_LV)) * 5;
            case 2: return 25 - (Formula_value_A(Skill_LV)) * 10;
            case 3: return 10 - (Formula_value_A(Skill_LV)) * 4;
            case 4: return 15 - (Formula_value_A(Skill_LV)) * 6;
            case 5: return 25 - (Formula_value_A(Skill_LV)) * 10;
            case 6: return 4 - (Formula_value_A(Skill_LV)) * 1.9f;
            case 7: return 25 - (Formula_value_A(Skill_LV)) * 12;
            case 8: return 30 - (Formula_value_A(Skill_LV)) * 10;
            case 9: return 40 - (Formula_value_A(Skill_LV)) * 15;
            case 10: return 60 - (Formula_value_A(Skill_LV)) * 15;
            case 11: return 80 - (Formula_value_A(Skill_LV)) * 15;
            default: return 0;
        }

    }
    #endregion



    #region  수식들
    /// <summary>
    /// The base curve behind prices, MP costs and Swordman_Power. It is 9 + Level up to 14 at level
    /// 5; after that each level L adds L / 5 using integer division. So the step is 1 for levels
    /// 6–9, 2 for 10–14 and 3 for 15–19, giving 15 at level 6, 18 at 9, 20 at 10 and 31 at 15.
    /// Levels of 5 or below, including 0 and negatives, use the direct formula; higher levels
    /// recurse once per level.
    /// </summary>
    public static int Formula_Basic_integer(int Level)
    {
        if (Level <= 5)
            return 9 + Level;
        else
            return Formula_Basic_integer(Level - 1) + Level / 5;
    }

    /// <summary>
    /// A slow-growing multiplier used by the skill damage and cooldown formulas. It is 0.5 + 0.005
    /// per level up to 0.52 at level 4. After that each level L adds (L / 5) × 0.005 + (L / 10) ×
    /// 0.002 + (L / 15) × 0.001 using integer divisions, so level 5 is 0.525, level 9 is 0.545, and
    /// level 10 jumps by 0.012 to 0.557.
    /// </summary>
    public static float Formula_value_A(int Level)
    {
        if (Level <= 4)
            return 0.5f + Level * 0.005f;
        else
            return Formula_value_A(Level - 1) + Level / 5 * 0.005f + Level / 10 * 0.002f + Level / 15 * 0.001f;
    }

    /// <summary>
    /// A recursive Fibonacci with fibo(1) = fibo(2) = 1, so fibo(5) = 5. n must be at least 1 to
    /// reach a base case. Each call above the base cases makes two more, so the number of calls
    /// grows exponentially with n.
    /// </summary>
    public static int fibo(int n)
    {
        // 단순 피보나치 수식.
        if (n == 1 || n == 2)
            return 1;
        else
            return fibo(n - 2) + fibo(n - 1);
    }


    /// <summary>
    /// Gives 100 plus one for every five stages, capped at 150. Stage 37 gives 107, and every stage
    /// from 250 upward gives 150.
    /// </summary>
    public static float Stage_Limit_time(int stage_lv)
    {
        // stage_lv / 5 is computed as an int before conversion to float, so stages 35–39 all give
        // 107.
        float t = 100 + stage_lv / 5;
        if (t > 150)
            t = 150;
        return t;
    }


    /// <summary>
    /// The value comes from Now_Data.me.Monster_Lv: 8 minus 0.3 per monster level, so monster level
    /// 10 gives 5.
    /// </summary>
    public static float Stage_Regentime(int stage_lv)
    {
        return 8 - (Now_Data.me.Monster_Lv) * 0.3f;
    }

    /// <summary>
    /// Ten per stage level, so stage 12 needs 120.
    /// </summary>
    public static float Stage_need_MP(int stage_lv)
    {
        return stage_lv * 10;
    }

    /// <summary>
    /// One plus a bonus for every three stages and another for every hundred, both by integer
    /// division. Stage 2 gives 1, and stage 150 gives 1 + 50 + 1 = 52.
    /// </summary>
    public static int Stage_BonusGold(int stage_lv)
    {
        return 1 + stage_lv / 3 + stage_lv / 100;
    }

    //변신 숫자 = 메테오인덱스 34 - 38
    public static int Change_SlimeNumber(int Stage_Number)
    {
        //하이드슬라임 
        return UnityEngine.Random.Range(34, 38);
    }
    #endregion


}
