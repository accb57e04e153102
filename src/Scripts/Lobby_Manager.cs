/*
 * Runs the lobby screen. It loads saved player data and shows the gold and crystal balances, and
 * it handles buying stat upgrades, skills, items and gold-for-crystal trades, along with reward
 * prompts, the first-run tip tour and the scene changes into play, title and reset. A static `me`
 * reference exposes the single instance to other scripts. `GS` gates input: Click_Wait and
 * Close_Popup set it to Pause briefly, so taps during a popup slide are ignored, and End is set
 * before a scene load. `UI_Number` records which popup is in front so Update can map the Escape
 * key to the matching close action. The per-stat `*_Reset` methods cache price and level for the
 * selected character, and the purchase methods read that cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Lobby_Manager : MonoBehaviour
{
    /// <summary>
    /// Input gate. Update and every purchase or popup handler that checks it act only while it is
    /// GameState.Play. Pause is held by Click_Wait (0.1 s) and Close_Popup (0.5 s), and End is set
    /// by the scene-loading coroutines so nothing else runs before the load.
    /// </summary>
    public GameState GS;

    public GameObject[] Players;
    /// <summary>
    /// Index of the selected character, used for character_Data and every per-character popup,
    /// label and slider array. The switches in the Reset methods handle only 0 and 1.
    /// </summary>
    public int now_Player_number;
    public int now_choice_Price;

    public UILabel label_Now_Gold;
    public UILabel label_Noe_Crystal;
    /// <summary>
    /// Shows coins collected but not yet added to the saved balance (Now_Data.me.get_Coin).
    /// label_Now_Gold shows the saved PlayerData.Now_Gold.
    /// </summary>
    public UILabel label_Get_Gold;

    public GameObject Click_EF;
    public GameObject Go_EF;

    public GameObject Player_Panel;
    public GameObject Skill_Panel;
    public GameObject Item_Panel;

    /// <summary>
    /// Indexed by skill number. The same index is the second index into PlayerData.Skill_LV,
    /// GameData.Skill_UnlockPrice and GameData.SkillUP_LV.
    /// </summary>
    public Popup_Skill[] Skill_Popup;
    public Skill_Button[] skill_button;

    /// <summary>
    /// Indexed by item number. Item_Buy uses one index for both arrays and for
    /// PlayerData.Item_Having and Item_Buy_count, so the arrays must line up entry for entry.
    /// </summary>
    public Item_Popup[] item_Popup;
    public Item_Button[] item_Button;

    /// <summary>
    /// SelectSkill_Update refreshes exactly the first four entries, so this array needs at least
    /// four.
    /// </summary>
    public Skill_Select_Button[] skill_select_button;

    public GameObject Basic_UI;
    public GameObject Ready_UI;
    public GameObject Skill_select_Popup;

    public Popup_NewSkill popup_NewSkill;
    /// <summary>
    /// Slot written by the Escape handler for UI_Number 14, which stores select_skill_number into
    /// PlayerData.Selected_Skill at this index.
    /// </summary>
    public int Select_Slot;


    public GameObject black_Screen;
    public GameObject main_UI;
    public GameObject popup_NO_Gold;
    public GameObject popup_NO_Crystal;
    public GameObject panel_Gold_Recharge;
    public GameObject panel_Crystal_Recharge;
    public GameObject popup_RealBuy;
    public GameObject popup_NotYet;

    /// <summary>
    /// One entry per character, indexed by now_Player_number. The same holds for the HP and critic
    /// popup, label and slider arrays below.
    /// </summary>
    public Popup_Status[] popup_PowerUpgrade;
    public UILabel[] label_Power_LV;
    public UISlider[] Power_Lv_Slider;

    /// <summary>
    /// Cached by Power_Upgrade_Reset for the current character. Power_Upgrade checks the level cap
    /// and the price against these cached values, so the Reset must have run for the same character
    /// before a purchase.
    /// </summary>
    int power_LV;
    int powerUpgrade_Price;
    int powerUpgrade_value;
    int powervalue_Now;

    public Popup_Status[] popup_HpUpgrade;
    public UILabel[] label_Hp_LV;
    public UISlider[] Hp_Lv_Slider;

    int hp_LV;
    int hpUpgrade_Price;
    /// <summary>
    /// The HP and critic values are floats. HP is shown with N0 formatting, so a fractional HP
    /// value appears rounded in the popup.
    /// </summary>
    float hpUpgrade_value;
    float hpvalue_Now;

    public Popup_Status[] popup_CriticUpgrade;
    public UILabel[] label_Critic_LV;
    public UISlider[] Critic_Lv_Slider;

    int critic_LV;
    int criticUpgrade_Price;
    float criticUpgrade_value;
    float criticvalue_Now;

    /// <summary>
    /// Option index kept from Open_RealBuy (or Buy_Crystal) until Real_Buy. It indexes both
    /// GameData.Crystal_Option and GameData.Gold_Option.
    /// </summary>
    int select_Gold;
    int select_Crystal;

    public UILabel label_Crystal_Option;
    public UILabel label_Gold_Option;

    /// <summary>
    /// Popup found by Close_Popup's scans. Later loops overwrite it, so when several popups are
    /// active an item popup wins over a skill popup, which wins over critic, HP and power popups.
    /// </summary>
    GameObject Target_Pop;


    public GameObject panel_CH;
    public GameObject popup_RealBuy_CH;
    public GameObject panel_Slime;
    public GameObject popup_RealBuy_Slime;
    public GameObject panel_Info;
    public GameObject panel_Real_Reset;
    public GameObject panel_option;
    public GameObject Popup_Exit;

    public GameObject panel_InternetBad;
    public GameObject panel_InApp_Fin;

    public GameObject panel_Review;
    public GameObject panel_Facebook;
    public GameObject panel_Event_A;
    public GameObject panel_Event_B;

    public GameObject panel_PaidUser;


    public GameObject panel_Firt_tip_A;
    public GameObject panel_Firt_tip_Button;
    public GameObject panel_Firt_tip_Button_A;
    public GameObject panel_Firt_tip_Button_B;
    public GameObject panel_Firt_tip_Button_C;

    public GameObject panel_Before;

    public GameObject[] Tutorial_panel;


    public UILabel Floor_Label;
    public UILabel Floor_Label_100;

    /// <summary>
    /// Static handle set in Awake. Skill_Unlock, Skill_Upgrade and the Escape handler in Update
    /// also go through it rather than `this`.
    /// </summary>
    public static Lobby_Manager me;
    /// <summary>
    /// Escape-key state. 0 main lobby, 1 info, 2 not-yet popup, 3 exit confirm, 4 reset confirm, 5
    /// options, 6 crystal recharge, 7 gold recharge, 8 no-crystal, 9 new-skill, 10 ready screen, 11
    /// gold-for-crystal confirm, 12 purchase done, 13 no-gold, 14 skill choice. Every open and
    /// close method sets it to where Escape should lead next.
    /// </summary>
    public int UI_Number;

    /// <summary>
    /// Skill id that the Escape handler commits to PlayerData.Selected_Skill[Select_Slot] when
    /// UI_Number is 14.
    /// </summary>
    public int select_skill_number;

    /// <summary>
    /// Order matters here. PlayerData.Load must come before anything reads PlayerData, and `me` is
    /// set before the refreshes. PlayerUpdate runs once with the value now_Player_number already
    /// holds and once with 1, which fills the stat labels and sliders of both character rows when
    /// that value is 0. Character 1 is left selected.
    /// </summary>
    public void Awake()
    {
        // Loading.me is null when no loading screen exists, so the coroutine is only started when
        // one does.
        if (Loading.me != null)
        {
            Loading.me.StartCoroutine("Loading_End");
        }

        PlayerData.Load();

        me = this;
        PlayerUpdate();
        now_Player_number = 1;
        PlayerUpdate();
        GoldUpdate();

        Floor_Label.text = string.Format("{0}F", PlayerData.Best_Stage);
        // Integer division rounds the best stage down to the first floor of its hundred-floor
        // block. Best_Stage 257 gives 256/100 = 2, so 201. Best_Stage 100 gives 99/100 = 0, so 1.
        // Best_Stage 101 gives 101. GotoPlay_Recent_100F uses the same formula, so the label
        // matches where that button starts.
        Floor_Label_100.text = string.Format("{0}F", (PlayerData.Best_Stage - 1) / 100 * 100 + 1);
    }

    /// <summary>
    /// Plays the lobby music and clears the Idle animator flag on Player_Magician. EventUpdate then
    /// shows at most one reward prompt.
    /// </summary>
    public void Start()
    {
        SoundManager.me.PlayBGM_Lobby();

        Player_Magician.me.animator.SetBool("Idle", false);

        EventUpdate();
    }



    /// <summary>
    /// Escape is handled only while GS is Play, so it is ignored during popup slides, click
    /// lockouts and scene transitions. UI_Number selects the close action.
    /// </summary>
    void Update()
    {
        if (GS == GameState.Play)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {

                switch (UI_Number)
                {
                    // In the main lobby, Escape first slides away any open upgrade, skill or item
                    // popup. Only when none is open does it show the exit confirmation.
                    case 0:
                        bool popup_Open = false;
                        for (int i = 0; i < popup_PowerUpgrade.Length; i++)
                        {
                            if (popup_PowerUpgrade[i].gameObject.active)
                            {
                                popup_Open = true;
                            }
                        }
                        for (int i = 0; i < popup_HpUpgrade.Length; i++)
                        {
                            if (popup_HpUpgrade[i].gameObject.active)
                            {
                                popup_Open = true;
                            }
                        }
                        for (int i = 0; i < popup_CriticUpgrade.Length; i++)
                        {
                            if (popup_CriticUpgrade[i].gameObject.active)
                            {
                                popup_Open = true;
                            }
                        }
                        for (int i = 0; i < Skill_Popup.Length; i++)
                        {
                            if (Skill_Popup[i].gameObject.active)
                            {
                                popup_Open = true;
                            }
                        }
                        for (int i = 0; i < item_Popup.Length; i++)
                        {
                            if (item_Popup[i].gameObject.active)
                            {
                                popup_Open = true;
                            }
                        }
                        if (!popup_Open)
                        {
                            Exit_Open();
                        }
                        else
                        {
                            StartCoroutine("Close_Popup");
                        }
                        break;
                    case 1:
                        Info_Close();
                        break;
                    case 2:
                        NotYet_Close();
                        break;
                    case 3:
                        Exit_Close();
                        break;
                    case 4:
                        Reset_Close();
                        break;
                    case 5:
                        Option_Close();
                        break;
                    // States 6 and 7 both close both recharge panels. Each close sets UI_Number to
                    // 0, so Escape from either recharge panel lands on the main lobby.
                    case 6:
                        Close_Crystal_Recharge();
                        Close_Gold_Recharge();
                        break;
                    case 7:
                        Close_Crystal_Recharge();
                        Close_Gold_Recharge();
                        break;
                    case 8:
                        Close_NoCrystal();
                        break;
                    case 9:
                        Close_New_Skill();
                        break;
                    case 10:
                        Back_To_Ready();
                        break;
                    case 11:
                        Close_RealBuy();
                        break;
                    case 12:
                        GetCrystal_Close();
                        break;
                    case 13:
                        Close_NoGold();
                        break;
                    // Commits the chosen skill to the slot, refreshes the four select buttons,
                    // hides the skill-select popup, and returns Escape handling to the ready
                    // screen (10).
                    case 14:
                        SoundManager.me.Click();
                        PlayerData.Selected_Skill[me.Select_Slot] = select_skill_number;
                        me.SelectSkill_Update();
                        UI_Number = 10;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The branches form one else-if chain, so at most one prompt appears per call. Because the
    /// review branch takes every case with All_Play_Count &gt;= 6 and Review == 0, the share prompt
    /// (more than 11 plays) appears only after Review is set. Event A (more than 50 plays) likewise
    /// needs both Review and Facebook_Like set.
    /// </summary>
    public void EventUpdate()
    {
        // A non-empty G_Name after at least one play starts the tip tour. Tip_Close clears G_Name,
        // so this branch fires only until the tour is finished.
        if (PlayerData.All_Play_Count >= 1 && PlayerData.G_Name != string.Empty)
        {
            First_Tip_Open();
        } else

        if (PlayerData.All_Play_Count >= 6 && PlayerData.Review == 0)
        {
            // Review_Count works as a countdown of lobby visits that reach this branch.
            // Cancel_Review sets it to 10, the next ten visits count it down to 0 and save, and
            // the visit after that shows the review panel again.
            if (PlayerData.Review_Count == 0)
            {
                SoundManager.me.Congretu();
                panel_Review.SetActive(true);
            }
            else
            {
                PlayerData.Review_Count--;
                PlayerData.Save();
            }
        }
        else if (PlayerData.All_Play_Count > 11 && PlayerData.Facebook_Like == 0)
        {
            SoundManager.me.Congretu();
            panel_Facebook.SetActive(true);
        }
        else if(PlayerData.All_Play_Count >50 && PlayerData.Event_A == 0)
        {
            SoundManager.me.Congretu();
            panel_Event_A.SetActive(true);
        }

    }

    /// <summary>
    /// Started as a coroutine. It opens the store page for Android or iPhone (other platforms open
    /// nothing), then after one second grants 5 crystals and sets Review so EventUpdate stops
    /// asking. GoldUpdate refreshes the labels and saves.
    /// </summary>
    public IEnumerator GoToReview()
    {
        SoundManager.me.Click_2();
        panel_Review.SetActive(false);
        Debug.Log("Review.");

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL(PlayerData.Android_Link);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(PlayerData.IOS_Link);
                break;
        }
        yield return new WaitForSeconds(1f);
        SoundManager.me.GetCrystal();
        PlayerData.Now_Crystal = PlayerData.Now_Crystal + 5;
        PlayerData.Review = 1;
        GoldUpdate();
    }

    /// <summary>
    /// Declining does not set Review. It only restarts the ten-visit countdown read by EventUpdate.
    /// </summary>
    public void Cancel_Review()
    {
        SoundManager.me.Click_2();
        panel_Review.SetActive(false);
        PlayerData.Review_Count = 10;
        PlayerData.Save();
    }

    /// <summary>
    /// Same store-link flow, started from panel_Before, but it grants 10 crystals and sets
    /// Get_Crystal_Ten instead of Review.
    /// </summary>
    public IEnumerator GoToReview_Second()
    {
        SoundManager.me.Click_2();
        panel_Before.SetActive(false);

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL(PlayerData.Android_Link);
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL(PlayerData.IOS_Link);
                break;
        }
        yield return new WaitForSeconds(1f);
        SoundManager.me.GetCrystal();
        PlayerData.Now_Crystal = PlayerData.Now_Crystal + 10;
        PlayerData.Get_Crystal_Ten = 1;
        GoldUpdate();
    }

    /// <summary>
    /// Declining this prompt grants the same 10 crystals and flag as accepting it, without opening
    /// the link.
    /// </summary>
    public void Cancel_Review_Second()
    {
        panel_Before.SetActive(false);
        SoundManager.me.GetCrystal();
        PlayerData.Now_Crystal = PlayerData.Now_Crystal + 10;
        PlayerData.Get_Crystal_Ten = 1;
        GoldUpdate();
        PlayerData.Save();
    }

    /// <summary>
    /// Shares the link and grants 10000 gold one second later. GoToTwitter sets the same
    /// Facebook_Like flag, so either share retires the prompt for good.
    /// </summary>
    public IEnumerator GoToFaceBook()
    {
        SoundManager.me.Click_2();
        Debug.Log("Dalnenia.");
        panel_Facebook.SetActive(false);
        Share_Link_to_Facebook();
        yield return new WaitForSeconds(1f);
        SoundManager.me.GetCoins();
        PlayerData.Now_Gold = PlayerData.Now_Gold + 10000;
        PlayerData.Facebook_Like = 1;
        GoldUpdate();
    }

    public IEnumerator GoToTwitter()
    {
        SoundManager.me.Click_2();
        Debug.Log("Twitter.");
        panel_Facebook.SetActive(false);
        Share_Link_to_Twitter();
        yield return new WaitForSeconds(1f);
        SoundManager.me.GetCoins();
        PlayerData.Now_Gold = PlayerData.Now_Gold + 10000;
        PlayerData.Facebook_Like = 1;
        GoldUpdate();
    }

    /// <summary>
    /// Sets the flag without a reward, so EventUpdate does not show the share prompt again.
    /// </summary>
    public void Cancel_Facebook()
    {
        PlayerData.Facebook_Like = 1;
        panel_Facebook.SetActive(false);
        PlayerData.Save();
    }

    /// <summary>
    /// Opens a fixed promotional store link for the platform, then grants 10000 gold after one
    /// second and sets Event_A so EventUpdate skips this prompt afterwards.
    /// </summary>
    public IEnumerator GoToEvent_A()
    {
        panel_Event_A.SetActive(false);
        SoundManager.me.Click_2();
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL("https://store.example/apps/details?id=com.example.eventa");
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL("https://apps.example/app/event-a");
                break;
        }
        yield return new WaitForSeconds(1f);
        SoundManager.me.GetCoins();
        PlayerData.Now_Gold = PlayerData.Now_Gold + 10000;
        PlayerData.Event_A = 1;
        GoldUpdate();
        PlayerData.Save();
    }

    public void Cancel_Event_A()
    {
        PlayerData.Event_A = 1;
        panel_Event_A.SetActive(false);
        PlayerData.Save();
    }

    /// <summary>
    /// No reward here. It only opens the platform link and records Event_B as 1.
    /// </summary>
    public void GoToEvent_B()
    {
        SoundManager.me.Click_2();
        panel_Event_B.SetActive(false);
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                Application.OpenURL("https://store.example/apps/details?id=com.example.eventb");
                break;
            case RuntimePlatform.IPhonePlayer:
                Application.OpenURL("https://apps.example/app/event-b");
                break;
        }
        PlayerData.Event_B = 1;
        PlayerData.Save();
    }

    /// <summary>
    /// Records Event_B as 0 on cancel, while GoToEvent_B records 1.
    /// </summary>
    public void Cancel_Event_B()
    {
        PlayerData.Event_B = 0;
        panel_Event_B.SetActive(false);
        PlayerData.Save();
    }










    /// <summary>
    /// Coins picked up go to the pending counter in Now_Data, not to Now_Gold. They reach the saved
    /// balance only when Get_Bonus_Money runs.
    /// </summary>
    public void CoinGet(int Count)
    {
        Now_Data.me.get_Coin += Count;
        SoundManager.me.GetCoin();
        Get_GoldUpdate();
        PlayerData.Save_Fight();
    }

    /// <summary>
    /// Crystals skip the pending stage. They are added to the saved balance at once and also
    /// tallied in Now_Data.Get_Crystal.
    /// </summary>
    public void CrystalGet(int Count)
    {
        Now_Data.me.Get_Crystal += Count;
        PlayerData.Now_Crystal = PlayerData.Now_Crystal + Count;
        SoundManager.me.GetCrystal();
        GoldUpdate();
        PlayerData.Save();
    }

    /// <summary>
    /// Moves pending coins into Now_Gold, then zeroes the counter. The effect spawns even when
    /// nothing is pending. With get_Coin at 0 the addition changes nothing and the labels are not
    /// refreshed.
    /// </summary>
    public void Get_Bonus_Money()
    {
        SoundManager.me.GetCoins();
        PlayerData.Now_Gold = PlayerData.Now_Gold + Now_Data.me.get_Coin;
        Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_Get_Gold.gameObject.transform.position);
        if (Now_Data.me.get_Coin > 0)
        {
            Now_Data.me.get_Coin = 0;
            Debug.Log("여기도 광고넣기 좋을 듯.");
            GoldUpdate();
        }
    }

    /// <summary>
    /// Holds GS at Pause for 0.1 s after a purchase tap, so rapid repeat taps cannot buy twice in
    /// the same instant.
    /// </summary>
    public IEnumerator Click_Wait()
    {
        GS = GameState.Pause;
        yield return new WaitForSeconds(0.1f);
        GS = GameState.Play;
    }

    /// <summary>
    /// Refreshes all three stat rows for whichever character now_Player_number points at.
    /// </summary>
    public void PlayerUpdate()
    {
        Power_Upgrade_Reset();
        HP_Upgrade_Reset();
        Critic_Upgrade_Reset();

    }

    public void Get_GoldUpdate()
    {
        Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_Get_Gold.gameObject.transform.position);
        label_Get_Gold.text = string.Format("{0:N0}", Now_Data.me.get_Coin);
    }

    /// <summary>
    /// Besides refreshing the three labels with thousands separators, this saves PlayerData.
    /// Several reward and trade paths rely on this call to persist their changes.
    /// </summary>
    public void GoldUpdate()
    {
        Now_Data.Make_OBJ(Now_Data.me.effect_Hitted, ref Now_Data.effect_Hitted_Number, label_Now_Gold.gameObject.transform.position);
        label_Get_Gold.text = string.Format("{0:N0}", Now_Data.me.get_Coin);
        label_Now_Gold.text = string.Format("{0:N0}", PlayerData.Now_Gold);
        label_Noe_Crystal.text = string.Format("{0:N0}", PlayerData.Now_Crystal);
        PlayerData.Save();

    }

    /// <summary>
    /// Only changes the index. The stat labels and cached prices are not recomputed here.
    /// </summary>
    public void Player_Change_A()
    {
        now_Player_number = 0;

    }

    public void Player_Change_B()
    {
        now_Player_number = 1;

    }





    /// <summary>
    /// The first tap opens the popup. A tap while it is open buys a level. StartCoroutine runs
    /// Close_Popup synchronously up to its first yield, so its scan picks its target before this
    /// popup is activated and the new popup is not slid away. The 0.5 s Pause it sets also blocks
    /// an immediate purchase tap.
    /// </summary>
    public void Power_Upgrade_pop()
    {

        if (GS == GameState.Play)
        {
            if (!popup_PowerUpgrade[now_Player_number].gameObject.active)
            {
                StartCoroutine("Close_Popup");
                SoundManager.me.Click();
                // The price row is re-enabled because the max-level branch of Power_Upgrade_Reset
                // hides it.
                popup_PowerUpgrade[now_Player_number].price_Text.gameObject.transform.parent.gameObject.SetActive(true);
                popup_PowerUpgrade[now_Player_number].gameObject.SetActive(true);
                Power_Upgrade_Reset();
            }
            else
            {
                Power_Upgrade();
            }
        }
    }

    /// <summary>
    /// Does nothing at level 99 or above. The price compared and deducted is the one cached by the
    /// last Power_Upgrade_Reset for this character. On success it raises Power_Lv by one, adds the
    /// price to the lifetime upgrade spend, saves, recomputes the cache, and then GoldUpdate
    /// refreshes the labels.
    /// </summary>
    public void Power_Upgrade()
    {
        if (GS == GameState.Play)
        {

            if (power_LV < 99)
            {
                StartCoroutine("Click_Wait");
                if (PlayerData.Now_Gold < powerUpgrade_Price)
                {
                    SoundManager.me.Warning();
                    popup_NO_Gold.SetActive(true);
                    UI_Number = 13;
                }
                else
                {
                    SoundManager.me.Gold_Spend();
                    PlayerData.Now_Gold = PlayerData.Now_Gold - powerUpgrade_Price;
                    PlayerData.All_Spend_Gold_ToUpgrade = PlayerData.All_Spend_Gold_ToUpgrade + powerUpgrade_Price;
                    PlayerData.character_Data[now_Player_number].Power_Lv = PlayerData.character_Data[now_Player_number].Power_Lv + 1;
                    PlayerData.Save();
                    Power_Upgrade_Reset();
                    GoldUpdate();
                }
            }
        }
    }







    /// <summary>
    /// Reads the level, then fills the cache. Below 99 it caches the price for the current level,
    /// the value at the next level and the current value, and shows "now &gt;&gt; next". At 99 or
    /// above it shows the max label, hides the price row and moves the value labels to fixed local
    /// positions.
    /// </summary>
    public void Power_Upgrade_Reset()
    {
        power_LV = PlayerData.character_Data[now_Player_number].Power_Lv;

        if (power_LV < 99)
        {
            // Only characters 0 and 1 are mapped. Any other index leaves the cached price and
            // values from the previous call.
            switch (now_Player_number)
            {
                case 0:
                    powerUpgrade_Price = GameData.Swordman_Power_Price(PlayerData.character_Data[now_Player_number].Power_Lv);
                    powerUpgrade_value = GameData.Swordman_Power(PlayerData.character_Data[now_Player_number].Power_Lv + 1);
                    powervalue_Now = GameData.Swordman_Power(PlayerData.character_Data[now_Player_number].Power_Lv);
                    break;
                case 1:
                    powerUpgrade_Price = GameData.Wizard_Power_Price(PlayerData.character_Data[now_Player_number].Power_Lv);
                    powerUpgrade_value = GameData.Wizard_Power(PlayerData.character_Data[now_Player_number].Power_Lv + 1);
                    powervalue_Now = GameData.Wizard_Power(PlayerData.character_Data[now_Player_number].Power_Lv);
                    break;
            }
            popup_PowerUpgrade[now_Player_number].max_Word.SetActive(false);
            popup_PowerUpgrade[now_Player_number].word.SetActive(true);
            label_Power_LV[now_Player_number].text = string.Format("LV.{0}", power_LV);
            popup_PowerUpgrade[now_Player_number].skill_LV.text = string.Format("LV.{0}", power_LV);
            popup_PowerUpgrade[now_Player_number].price_Text.text = string.Format("{0:N0}", powerUpgrade_Price);
            popup_PowerUpgrade[now_Player_number].value_Text.text = string.Format("{0:N0} [FFFFFF]>>[-] {1:N0}", powervalue_Now, powerUpgrade_value);
        }
        else
        {
            switch (now_Player_number)
            {
                case 0:
                    powerUpgrade_Price = GameData.Swordman_Power_Price(PlayerData.character_Data[now_Player_number].Power_Lv);
                    powerUpgrade_value = GameData.Swordman_Power(PlayerData.character_Data[now_Player_number].Power_Lv);
                    powervalue_Now = GameData.Swordman_Power(PlayerData.character_Data[now_Player_number].Power_Lv);
                    break;
                case 1:
                    powerUpgrade_Price = GameData.Wizard_Power_Price(PlayerData.character_Data[now_Player_number].Power_Lv);
                    powerUpgrade_value = GameData.Wizard_Power(PlayerData.character_Data[now_Player_number].Power_Lv);
                    powervalue_Now = GameData.Wizard_Power(PlayerData.character_Data[now_Player_number].Power_Lv);
                    break;
            }
            popup_PowerUpgrade[now_Player_number].max_Word.SetActive(true);
            popup_PowerUpgrade[now_Player_number].word.SetActive(false);
            label_Power_LV[now_Player_number].text = string.Format("LV.{0}", power_LV);
            popup_PowerUpgrade[now_Player_number].skill_LV.text = string.Format("LV.{0}", power_LV);
            popup_PowerUpgrade[now_Player_number].price_Text.gameObject.transform.parent.gameObject.SetActive(false);
            popup_PowerUpgrade[now_Player_number].value_Text.text = string.Format("{0}", powervalue_Now);
            popup_PowerUpgrade[now_Player_number].value_name.transform.localPosition = new Vector3(0, -38, 0);
            popup_PowerUpgrade[now_Player_number].value_Text.transform.localPosition = new Vector3(0, -62, 0);
        }
        // The float divisor keeps the division from truncating. Level 33 gives about 0.333 and
        // level 99 gives 1, while integer division would give 0 for every level below 99.
        Power_Lv_Slider[now_Player_number].sliderValue = power_LV / 99f;
    }

    /// <summary>
    /// Same open-then-buy pattern as Power_Upgrade_pop, for the HP popup of the current character.
    /// </summary>
    public void HP_Upgrade_pop()
    {



        if (GS == GameState.Play)
        {
            if (!popup_HpUpgrade[now_Player_number].gameObject.active)
            {
                StartCoroutine("Close_Popup");
                SoundManager.me.Click();
                popup_HpUpgrade[now_Player_number].price_Text.gameObject.transform.parent.gameObject.SetActive(true);
                popup_HpUpgrade[now_Player_number].gameObject.SetActive(true);
                HP_Upgrade_Reset();
            }
            else
            {
                HP_Upgrade();
            }
        }
    }

    /// <summary>
    /// Same flow as Power_Upgrade, using the HP cache filled by HP_Upgrade_Reset and the same level
    /// cap of 99.
    /// </summary>
    public void HP_Upgrade()
    {
        if (GS == GameState.Play)
        {

            if (hp_LV < 99)
            {
                StartCoroutine("Click_Wait");
                if (PlayerData.Now_Gold < hpUpgrade_Price)
                {
                    SoundManager.me.Warning();
                    popup_NO_Gold.SetActive(true);
                    UI_Number = 13;
                }
                else
                {
                    SoundManager.me.Gold_Spend();
                    PlayerData.Now_Gold = PlayerData.Now_Gold - hpUpgrade_Price;
                    PlayerData.All_Spend_Gold_ToUpgrade = PlayerData.All_Spend_Gold_ToUpgrade + hpUpgrade_Price;
                    PlayerData.character_Data[now_Player_number].HP_Lv = PlayerData.character_Data[now_Player_number].HP_Lv + 1;
                    PlayerData.Save();
                    HP_Upgrade_Reset();
                    GoldUpdate();
                }
            }
        }
    }







    /// <summary>
    /// Mirrors Power_Upgrade_Reset for HP. The values are floats shown with N0 formatting, so they
    /// display rounded to whole numbers.
    /// </summary>
    public void HP_Upgrade_Reset()
    {
        hp_LV = PlayerData.character_Data[now_Player_number].HP_Lv;

        if (hp_LV < 99)
        {
            switch (now_Player_number)
            {
                case 0:
                    hpUpgrade_Price = GameData.Swordman_HP_Price(PlayerData.character_Data[now_Player_number].HP_Lv);
                    hpUpgrade_value = GameData.Swordman_HP(PlayerData.character_Data[now_Player_number].HP_Lv + 1);
                    hpvalue_Now = GameData.Swordman_HP(PlayerData.character_Data[now_Player_number].HP_Lv);
                    break;
                case 1:
                    hpUpgrade_Price = GameData.Wizard_HP_Price(PlayerData.character_Data[now_Player_number].HP_Lv);
                    hpUpgrade_value = GameData.Wizard_HP(PlayerData.character_Data[now_Player_number].HP_Lv + 1);
                    hpvalue_Now = GameData.Wizard_HP(PlayerData.character_Data[now_Player_number].HP_Lv);
                    break;
            }
            popup_HpUpgrade[now_Player_number].max_Word.SetActive(false);
            popup_HpUpgrade[now_Player_number].word.SetActive(true);
            label_Hp_LV[now_Player_number].text = string.Format("LV.{0}", hp_LV);
            popup_HpUpgrade[now_Player_number].skill_LV.text = string.Format("LV.{0}", hp_LV);
            popup_HpUpgrade[now_Player_number].price_Text.text = string.Format("{0:N0}", hpUpgrade_Price);
            popup_HpUpgrade[now_Player_number].value_Text.text = string.Format("{0:N0} [FFFFFF]>>[-] {1:N0}", hpvalue_Now, hpUpgrade_value);
        }
        else
        {
            switch (now_Player_number)
            {
                case 0:
                    hpUpgrade_Price = GameData.Swordman_HP_Price(PlayerData.character_Data[now_Player_number].HP_Lv);
                    hpUpgrade_value = GameData.Swordman_HP(PlayerData.character_Data[now_Player_number].HP_Lv);
                    hpvalue_Now = GameData.Swordman_HP(PlayerData.character_Data[now_Player_number].HP_Lv);
                    break;
                case 1:
                    hpUpgrade_Price = GameData.Wizard_HP_Price(PlayerData.character_Data[now_Player_number].HP_Lv);
                    hpUpgrade_value = GameData.Wizard_HP(PlayerData.character_Data[now_Player_number].HP_Lv);
                    hpvalue_Now = GameData.Wizard_HP(PlayerData.character_Data[now_Player_number].HP_Lv);
                    break;
            }
            popup_HpUpgrade[now_Player_number].max_Word.SetActive(true);
            popup_HpUpgrade[now_Player_number].word.SetActive(false);
            label_Hp_LV[now_Player_number].text = string.Format("LV.{0}", hp_LV);
            popup_HpUpgrade[now_Player_number].skill_LV.text = string.Format("LV.{0}", hp_LV);
            popup_HpUpgrade[now_Player_number].price_Text.gameObject.transform.parent.gameObject.SetActive(false);
            popup_HpUpgrade[now_Player_number].value_Text.text = string.Format("{0}", hpvalue_Now);
            popup_HpUpgrade[now_Player_number].value_name.transform.localPosition = new Vector3(0, -38, 0);
            popup_HpUpgrade[now_Player_number].value_Text.transform.localPosition = new Vector3(0, -62, 0);
        }
        Hp_Lv_Slider[now_Player_number].sliderValue = hp_LV / 99f;
    }

    /// <summary>
    /// Same open-then-buy pattern, for the critic popup of the current character.
    /// </summary>
    public void Critic_Upgrade_pop()
    {


        if (GS == GameState.Play)
        {
            if (!popup_CriticUpgrade[now_Player_number].gameObject.active)
            {
                StartCoroutine("Close_Popup");
                SoundManager.me.Click();
                popup_CriticUpgrade[now_Player_number].price_Text.gameObject.transform.parent.gameObject.SetActive(true);
                popup_CriticUpgrade[now_Player_number].gameObject.SetActive(true);
                Critic_Upgrade_Reset();
            }
            else
            {
                Critic_Upgrade();
            }
        }
    }

    /// <summary>
    /// Same flow as Power_Upgrade, using the critic cache and the cap of 99.
    /// </summary>
    public void Critic_Upgrade()
    {
        if (GS == GameState.Play)
        {

            if (critic_LV < 99)
            {
                StartCoroutine("Click_Wait");
                if (PlayerData.Now_Gold < criticUpgrade_Price)
                {
                    SoundManager.me.Warning();
                    popup_NO_Gold.SetActive(true);
                    UI_Number = 13;
                }
                else
                {
                    SoundManager.me.Gold_Spend();
                    PlayerData.Now_Gold = PlayerData.Now_Gold - criticUpgrade_Price;
                    PlayerData.All_Spend_Gold_ToUpgrade = PlayerData.All_Spend_Gold_ToUpgrade + criticUpgrade_Price;

                    PlayerData.character_Data[now_Player_number].Critic_Lv = PlayerData.character_Data[now_Player_number].Critic_Lv + 1;
                    PlayerData.Save();
                    Critic_Upgrade_Reset();
                    GoldUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Mirrors the other Reset methods. Critic values are shown with two decimals, and only
    /// character 0 gets a percent sign. For example, 1.5 shows as "1.50%" for character 0 and
    /// "1.50" for character 1.
    /// </summary>
    public void Critic_Upgrade_Reset()
    {
        critic_LV = PlayerData.character_Data[now_Player_number].Critic_Lv;

        if (critic_LV < 99)
        {
            switch (now_Player_number)
            {
                case 0:
                    criticUpgrade_Price = GameData.Swordman_Critic_Price(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    criticUpgrade_value = GameData.Swordman_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv + 1);
                    criticvalue_Now = GameData.Swordman_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    break;
                case 1:
                    criticUpgrade_Price = GameData.Wizard_Critic_Price(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    criticUpgrade_value = GameData.Wizard_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv + 1);
                    criticvalue_Now = GameData.Wizard_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    break;
            }
            popup_CriticUpgrade[now_Player_number].max_Word.SetActive(false);
            popup_CriticUpgrade[now_Player_number].word.SetActive(true);
            label_Critic_LV[now_Player_number].text = string.Format("LV.{0}", critic_LV);
            popup_CriticUpgrade[now_Player_number].skill_LV.text = string.Format("LV.{0}", critic_LV);
            popup_CriticUpgrade[now_Player_number].price_Text.text = string.Format("{0:N0}", criticUpgrade_Price);
            if (now_Player_number == 0)
            {
                popup_CriticUpgrade[now_Player_number].value_Text.text = string.Format("{0:N2}% [FFFFFF]>>[-] {1:N2}%", criticvalue_Now, criticUpgrade_value);
            }
            else
            {
                popup_CriticUpgrade[now_Player_number].value_Text.text = string.Format("{0:N2} [FFFFFF]>>[-] {1:N2}", criticvalue_Now, criticUpgrade_value);
            }
        }
        else
        {
            switch (now_Player_number)
            {
                case 0:
                    criticUpgrade_Price = GameData.Swordman_Critic_Price(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    criticUpgrade_value = GameData.Swordman_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    criticvalue_Now = GameData.Swordman_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    break;
                case 1:
                    criticUpgrade_Price = GameData.Wizard_Critic_Price(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    criticUpgrade_value = GameData.Wizard_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    criticvalue_Now = GameData.Wizard_Critic(PlayerData.character_Data[now_Player_number].Critic_Lv);
                    break;
            }
            popup_CriticUpgrade[now_Player_number].max_Word.SetActive(true);
            popup_CriticUpgrade[now_Player_number].word.SetActive(false);
            label_Critic_LV[now_Player_number].text = string.Format("LV.{0}", critic_LV);
            popup_CriticUpgrade[now_Player_number].skill_LV.text = string.Format("LV.{0}", critic_LV);
            popup_CriticUpgrade[now_Player_number].price_Text.gameObject.transform.parent.gameObject.SetActive(false);
            if (now_Player_number == 0)
            {
                popup_CriticUpgrade[now_Player_number].value_Text.text = string.Format("{0:N2}%", criticvalue_Now);
            }
            else
            {
                popup_CriticUpgrade[now_Player_number].value_Text.text = string.Format("{0:N2}", criticvalue_Now);
            }
            popup_CriticUpgrade[now_Player_number].value_name.transform.localPosition = new Vector3(0, -38, 0);
            popup_CriticUpgrade[now_Player_number].value_Text.transform.localPosition = new Vector3(0, -62, 0);
        }
        Critic_Lv_Slider[now_Player_number].sliderValue = critic_LV / 99f;
    }

    /// <summary>
    /// On an open popup, a second tap upgrades only an unlocked skill (level above 0) whose level
    /// is below 50. A second tap on a locked skill closes the popup instead. Row 1 of Skill_LV is
    /// the only row used in this class.
    /// </summary>
    public void Skill_Popup_Open(int Skill_Number)
    {
        if (GS == GameState.Play)
        {
            if (!Skill_Popup[Skill_Number].active)
            {
                StartCoroutine("Close_Popup");
                SoundManager.me.Click();
                Skill_Popup[Skill_Number].gameObject.SetActive(true);
            }
            else if (PlayerData.Skill_LV[1, Skill_Number] > 0)
            {
                if (PlayerData.Skill_LV[1, Skill_Number] < 50)
                {
                    Skill_Upgrade(Skill_Number);
                }
            }
            else
            {
                StartCoroutine("Close_Popup");
            }
        }
    }


    /// <summary>
    /// Charges crystals from row 1 of Skill_UnlockPrice and sets the skill to level 1. It then
    /// shows the new-skill popup (UI_Number 9) and refreshes that popup and every skill button.
    /// </summary>
    public void Skill_Unlock(int Number)
    {
        if (me.GS == GameState.Play)
        {
            if (PlayerData.Now_Crystal < GameData.Skill_UnlockPrice[1, Number])
            {
                SoundManager.me.Warning();
                popup_NO_Crystal.SetActive(true);
                UI_Number = 8;
            }
            else
            {
                SoundManager.me.Crystal_Spend();
                PlayerData.Now_Crystal = PlayerData.Now_Crystal - GameData.Skill_UnlockPrice[1, Number];
                PlayerData.Skill_LV[1, Number] = 1;
                PlayerData.Save_Fight();
                Open_New_Skill(Number);
                Skill_Popup[Number].Update_Unlock();
                for (int i = 0; i < skill_button.Length; i++)
                {
                    skill_button[i].Icon_Update();

                }
            }
        }
        // Runs even when the unlock fails or GS is not Play, so the labels are refreshed and the
        // data saved on every call.
        GoldUpdate();
    }

    /// <summary>
    /// Performs no level-cap check itself. Skill_Popup_Open applies the below-50 limit before
    /// calling it.
    /// </summary>
    public void Skill_Upgrade(int Number)
    {
        if (me.GS == GameState.Play)
        {
            StartCoroutine("Click_Wait");
            // All three Skill_Price calls read the level before the increment on the next lines,
            // so the amount checked, the amount deducted and the amount added to the lifetime
            // spend are the same.
            if (PlayerData.Now_Gold < GameData.Skill_Price(Number, PlayerData.Skill_LV[1, Number]))
            {
                SoundManager.me.Warning();
                popup_NO_Gold.SetActive(true);
                UI_Number = 13;
            }
            else
            {
                SoundManager.me.Gold_Spend();
                PlayerData.Now_Gold = PlayerData.Now_Gold - GameData.Skill_Price(Number, PlayerData.Skill_LV[1, Number]);
                PlayerData.All_Spend_Gold_ToUpgrade = PlayerData.All_Spend_Gold_ToUpgrade + GameData.Skill_Price(Number, PlayerData.Skill_LV[1, Number]);




                PlayerData.Skill_LV[1, Number] = PlayerData.Skill_LV[1, Number] + 1;
                PlayerData.Save_Fight();


                // Only these skill numbers can unlock the next skill in the list. Reaching
                // SkillUP_LV exactly unlocks skill Number + 1 at level 1 if it is still locked.
                // For example, when skill 3 reaches its threshold, skill 4 opens. Later upgrades
                // past the threshold do not trigger it again.
                if (Number == 0 || Number == 1 || Number == 3 || Number == 4 || Number == 6 || Number == 7 || Number == 9 || Number == 10)
                {

                    if (PlayerData.Skill_LV[1, Number] == GameData.SkillUP_LV[1, Number] && PlayerData.Skill_LV[1, Number + 1] == 0)
                    {
                        Open_New_Skill(Number + 1);
                        PlayerData.Skill_LV[1, Number + 1] = 1;
                    }

                }

                Skill_Popup[Number].Update_Unlock();
                for (int i = 0; i < skill_button.Length; i++)
                {
                    skill_button[i].Icon_Update();
                }

                // Spawns the upgrade effect at the popup's price label.
                Now_Data.Make_OBJ(Now_Data.me.effect_Upgrade, ref Now_Data.effect_Upgrade_Number, Skill_Popup[Number].Skill_Price.gameObject.transform.position);
                GoldUpdate();
            }
        }
    }






    /// <summary>
    /// Opening an item popup also clears the Selected highlight on every item button. A second tap
    /// on the open popup attempts the purchase.
    /// </summary>
    public void Item_Popup_Open(int ItemNumber)
    {
        if (GS == GameState.Play)
        {
            if (!item_Popup[ItemNumber].gameObject.active)
            {
                StartCoroutine("Close_Popup");
                SoundManager.me.Click();
                item_Popup[ItemNumber].gameObject.SetActive(true);
                for (int i = 0; i < item_Button.Length; i++)
                {
                    item_Button[i].Selected.SetActive(false);
                }

            }
            else
            {
                Item_Buy(ItemNumber);
            }
        }
    }

    /// <summary>
    /// Acts only on items not yet owned, and a repeat call on an owned item does nothing. Items
    /// below 9 cost gold and count toward All_Spend_Gold_ToItem. Items 9 and up cost crystals from
    /// the same Item_Price table. This method does not check GS.
    /// </summary>
    public void Item_Buy(int ItemNumber)
    {
        if (PlayerData.Item_Having[ItemNumber] == 0)
        {
            if (ItemNumber < 9)
            {
                if (PlayerData.Now_Gold < GameData.Item_Price(ItemNumber))
                {
                    SoundManager.me.Warning();
                    popup_NO_Gold.SetActive(true);
                    UI_Number = 13;
                }
                else
                {
                    SoundManager.me.Gold_Spend();
                    PlayerData.Now_Gold = PlayerData.Now_Gold - GameData.Item_Price(ItemNumber);
                    PlayerData.All_Spend_Gold_ToItem = PlayerData.All_Spend_Gold_ToItem + GameData.Item_Price(ItemNumber);
                    PlayerData.Item_Having[ItemNumber] = 1;
                    PlayerData.Item_Buy_count[ItemNumber] += 1;
                    PlayerData.Save();
                    // After the three toggles the buy button ends inactive, and Buy_Fin takes its
                    // place.
                    item_Popup[ItemNumber].item_Button.gameObject.SetActive(false);
                    item_Popup[ItemNumber].item_Button.gameObject.SetActive(true);
                    item_Popup[ItemNumber].item_Button.gameObject.SetActive(false);
                    item_Popup[ItemNumber].Buy_Fin.SetActive(true);
                    item_Button[ItemNumber].Update_Data();
                    GoldUpdate();
                }
            }
            else
            {
                if (PlayerData.Now_Crystal < GameData.Item_Price(ItemNumber))
                {
                    SoundManager.me.Warning();
                    popup_NO_Crystal.SetActive(true);
                    UI_Number = 8;
                }
                else
                {
                    SoundManager.me.Crystal_Spend();
                    PlayerData.Now_Crystal = PlayerData.Now_Crystal - GameData.Item_Price(ItemNumber);
                    PlayerData.Item_Having[ItemNumber] = 1;
                    PlayerData.Item_Buy_count[ItemNumber] += 1;
                    PlayerData.Save();
                    item_Popup[ItemNumber].item_Button.gameObject.SetActive(false);
                    item_Popup[ItemNumber].item_Button.gameObject.SetActive(true);
                    item_Popup[ItemNumber].item_Button.gameObject.SetActive(false);
                    item_Popup[ItemNumber].Buy_Fin.SetActive(true);
                    item_Button[ItemNumber].Update_Data();
                    GoldUpdate();
                }
            }
        }
    }

    /// <summary>
    /// Blocks input for 0.5 s while one popup slides out. Each scan overwrites Target_Pop, so only
    /// the last active popup found is animated and deactivated, and others stay open. The popup
    /// moves to local x -800 over 0.5 s, matching the wait, and is deactivated only after the wait.
    /// </summary>
    public IEnumerator Close_Popup()
    {
        SoundManager.me.Click_2();
        GS = GameState.Pause;
        Target_Pop = null;

        for (int i = 0; i < popup_PowerUpgrade.Length; i++)
        {
            if (popup_PowerUpgrade[i].gameObject.active)
            {
                Target_Pop = popup_PowerUpgrade[i].gameObject;
            }
        }

        for (int i = 0; i < popup_HpUpgrade.Length; i++)
        {
            if (popup_HpUpgrade[i].gameObject.active)
            {
                Target_Pop = popup_HpUpgrade[i].gameObject;
            }
        }

        for (int i = 0; i < popup_CriticUpgrade.Length; i++)
        {
            if (popup_CriticUpgrade[i].gameObject.active)
            {
                Target_Pop = popup_CriticUpgrade[i].gameObject;
            }
        }
        for (int i = 0; i < Skill_Popup.Length; i++)
        {
            if (Skill_Popup[i].gameObject.active)
            {
                Target_Pop = Skill_Popup[i].gameObject;
            }
        }

        for (int i = 0; i < item_Popup.Length; i++)
        {
            if (item_Popup[i].gameObject.active)
            {
                Target_Pop = item_Popup[i].gameObject;
            }
        }

        if (Target_Pop != null)
        {
            iTween.MoveTo(Target_Pop, iTween.Hash("x", -800f, "easetype", "easeInOutSine", "time", .5f, "islocal", true));
        }
        yield return new WaitForSeconds(0.5f);
        if (Target_Pop != null)
        {
            Target_Pop.SetActive(false);
        }
        GS = GameState.Play;
    }

    /// <summary>
    /// The three tab methods each close any open popup and leave exactly one of the Player, Skill
    /// and Item panels active.
    /// </summary>
    public void Player_Panel_Open()
    {
        SoundManager.me.Click();
        StartCoroutine("Close_Popup");
        Skill_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Player_Panel.SetActive(true);
    }

    public void Skill_Panel_Open()
    {
        SoundManager.me.Click();
        StartCoroutine("Close_Popup");
        Item_Panel.SetActive(false);
        Player_Panel.SetActive(false);
        Skill_Panel.SetActive(true);
    }

    public void Item_Panel_Open()
    {
        SoundManager.me.Click();
        StartCoroutine("Close_Popup");
        Player_Panel.SetActive(false);
        Skill_Panel.SetActive(false);
        Item_Panel.SetActive(true);
    }

    public void Close_NoGold()
    {
        SoundManager.me.Click();
        popup_NO_Gold.SetActive(false);
        UI_Number = 0;
    }

    /// <summary>
    /// Sets state 6, the crystal-recharge code, so the next Escape runs the paired recharge closes.
    /// </summary>
    public void Close_NoCrystal()
    {
        SoundManager.me.Click();
        popup_NO_Crystal.SetActive(false);
        UI_Number = 6;
    }

    /// <summary>
    /// Hides the no-gold popup and the crystal panel, so only the gold recharge panel is visible.
    /// </summary>
    public void Open_Gold_Recharge()
    {
        SoundManager.me.Click();
        popup_NO_Gold.SetActive(false);
        panel_Crystal_Recharge.SetActive(false);
        panel_Gold_Recharge.SetActive(true);
        UI_Number = 7;
    }

    public void Close_Gold_Recharge()
    {
        SoundManager.me.Cancel();
        panel_Gold_Recharge.SetActive(false);
        UI_Number = 0;
    }


    public void Open_Crystal_Recharge()
    {
        SoundManager.me.Click();
        popup_NO_Crystal.SetActive(false);
        panel_Gold_Recharge.SetActive(false);
        panel_Crystal_Recharge.SetActive(true);
        UI_Number = 6;
    }

    public void Close_Crystal_Recharge()
    {
        SoundManager.me.Cancel();
        panel_Crystal_Recharge.SetActive(false);
        UI_Number = 0;
    }





    /// <summary>
    /// Checks the crystal balance for the option before showing the confirmation. The same index
    /// picks the crystal cost and the gold amount shown. Too few crystals leads to the no-crystal
    /// popup (state 8) instead.
    /// </summary>
    public void Open_RealBuy(int Select_Option)
    {
        SoundManager.me.Click();
        select_Gold = Select_Option;
        if (PlayerData.Now_Crystal >= GameData.Crystal_Option[Select_Option])
        {
            label_Crystal_Option.text = string.Format("{0:N0}", GameData.Crystal_Option[Select_Option]);
            label_Gold_Option.text = string.Format("{0:N0}", GameData.Gold_Option[Select_Option]);
            popup_RealBuy.SetActive(true);
            UI_Number = 11;
        }
        else
        {
            SoundManager.me.Warning();
            popup_NO_Crystal.SetActive(true);
            UI_Number = 8;
        }
    }

    /// <summary>
    /// Returns Escape handling to the gold recharge panel (7), which is still open behind the
    /// confirmation.
    /// </summary>
    public void Close_RealBuy()
    {
        SoundManager.me.Cancel();
        popup_RealBuy.SetActive(false);
        UI_Number = 7;
    }

    /// <summary>
    /// Trades Crystal_Option[select_Gold] crystals for Gold_Option[select_Gold] gold without
    /// checking the balance again, relying on the check in Open_RealBuy. GoldUpdate saves the
    /// result.
    /// </summary>
    public void Real_Buy()
    {
        SoundManager.me.Congretu();
        panel_Gold_Recharge.SetActive(false);
        popup_RealBuy.SetActive(false);
        PlayerData.Now_Gold = PlayerData.Now_Gold + GameData.Gold_Option[select_Gold];
        PlayerData.Now_Crystal = PlayerData.Now_Crystal - GameData.Crystal_Option[select_Gold];
        GoldUpdate();
        UI_Number = 0;
    }

    /// <summary>
    /// Starts the tip tour. Each Tip step switches to the next tab and moves the highlight from one
    /// tip button to the next, in the order Player, Skill, Item.
    /// </summary>
    public void First_Tip_Open()
    {
        SoundManager.me.Click_2();
        panel_Firt_tip_A.SetActive(true);
    }

    public void Tip_A_Open()
    {
        SoundManager.me.Click();
        Player_Panel_Open();
        panel_Firt_tip_Button.SetActive(false);
        panel_Firt_tip_Button_A.SetActive(true);
    }

    public void Tip_B_Open()
    {
        SoundManager.me.Click();
        Skill_Panel_Open();
        panel_Firt_tip_Button_A.SetActive(false);
        panel_Firt_tip_Button_B.SetActive(true);
    }

    public void Tip_C_Open()
    {
        SoundManager.me.Click();
        Item_Panel_Open();
        panel_Firt_tip_Button_B.SetActive(false);
        panel_Firt_tip_Button_C.SetActive(true);
    }

    /// <summary>
    /// A G_Name of "Paid" shows the paid-user reward panel. G_Name is then cleared and saved, which
    /// stops EventUpdate from starting the tour again.
    /// </summary>
    public void Tip_Close()
    {
        SoundManager.me.Click_2();
        panel_Firt_tip_A.SetActive(false);
        Player_Panel_Open();
        if(PlayerData.G_Name == "Paid"){
            PaidUser_Open();
        }
	PlayerData.G_Name = string.Empty;
        PlayerData.Save();
    }

    public void PaidUser_Open()
    {
        SoundManager.me.Congretu();
        panel_PaidUser.SetActive(true);
    }

    /// <summary>
    /// Grants 10 crystals and sets Get_Crystal_Ten. PaidUser_Close sets the same flags without the
    /// crystals.
    /// </summary>
    public void PaidUser_Get()
    {
	PlayerData.G_Name = string.Empty;
	PlayerData.Get_Crystal_Ten = 1;
        SoundManager.me.Click_2();
        SoundManager.me.GetCrystal();
        PlayerData.Now_Crystal = PlayerData.Now_Crystal + 10;
        GoldUpdate();
        panel_PaidUser.SetActive(false);
        PlayerData.Save();
    }

    public void PaidUser_Close()
    {
        PlayerData.G_Name = string.Empty;
        PlayerData.Get_Crystal_Ten = 1;
        SoundManager.me.Click_2();
        GoldUpdate();
        panel_PaidUser.SetActive(false);
        PlayerData.Save();
    }




    /// <summary>
    /// In the Windows editor the purchase is granted directly through GetCrystal. Elsewhere the
    /// request goes to UM_Billing. GetCrystal and InAppFail are the methods here that set GS back
    /// to Play.
    /// </summary>
    public IEnumerator Buy_Crystal(int Select_Option)
    {
        SoundManager.me.Click();
        select_Gold = Select_Option;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            me.GetCrystal(Select_Option);
            me.GS = GameState.Play;
        }
        else
        {
            UM_Billing.me.BuyItem(Select_Option);
        }
        yield return new WaitForSeconds(0.5f);
    }



    /// <summary>
    /// Adds the cash pack's crystals and increments InApp_count, which Ready_To_Go checks to skip
    /// ads and the Event_B prompt. It also clears G_Name, saves and shows the completion panel
    /// (state 12).
    /// </summary>
    public void GetCrystal(int Select_Option)
    {
        SoundManager.me.GetCrystal();
        PlayerData.Now_Crystal = PlayerData.Now_Crystal + GameData.Crystal_Option_ByCash[Select_Option];
        PlayerData.InApp_count++;
	PlayerData.G_Name = string.Empty;
        PlayerData.Save_Fight();
        Debug.Log("INAPP!!!!---" + PlayerData.InApp_count + " count");
        GoldUpdate();
        panel_InApp_Fin.SetActive(true);
        GS = GameState.Play;
	UI_Number = 12;
    }

    /// <summary>
    /// Returns Escape handling to the crystal recharge state (6).
    /// </summary>
    public void GetCrystal_Close()
    {
	SoundManager.me.Click_2();
        panel_InApp_Fin.SetActive(false);
	UI_Number = 6;
    }

    /// <summary>
    /// Shows the connection-failure panel and re-enables input, but leaves UI_Number unchanged.
    /// </summary>
    public void InAppFail()
    {
        SoundManager.me.Warning();
        panel_InternetBad.SetActive(true);
        GS = GameState.Play;
    }

    public void InAppFail_Close()
    {
        SoundManager.me.Click();
        panel_InternetBad.SetActive(false);
        GS = GameState.Play;
    }


    /// <summary>
    /// Locks input for 0.5 s, then opens a fixed link.
    /// </summary>
    public IEnumerator FaceBook_Open()
    {
        SoundManager.me.Click();
        GS = GameState.Pause;
        yield return new WaitForSeconds(0.5f);
        GS = GameState.Play;
        Application.OpenURL("https://social.example/studio-page");
    }



    public void Info_Open()
    {
        SoundManager.me.Click();
        panel_Info.SetActive(true);
        UI_Number = 1;
    }

    public void Info_Close()
    {
        SoundManager.me.Cancel();
        panel_Info.SetActive(false);
        UI_Number = 0;
    }


    public void Reset_Open()
    {
        SoundManager.me.Warning();
        panel_Real_Reset.SetActive(true);
        UI_Number = 4;
    }

    /// <summary>
    /// Returns Escape handling to the info state (1).
    /// </summary>
    public void Reset_Close()
    {
        SoundManager.me.Cancel();
        panel_Real_Reset.SetActive(false);
        UI_Number = 1;
    }

    /// <summary>
    /// GS End blocks all further handlers. PlayerData is reset before the 1.5 s fade, then the
    /// title scene loads.
    /// </summary>
    public IEnumerator Real_Reset()
    {
        GS = GameState.End;
        black_Screen.SetActive(true);
        PlayerData.Reset();
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("00_Dalnenia_Title");
    }

    /// <summary>
    /// Rank_Open and Architecture_Open only play a sound and hand off to the game-service wrapper.
    /// The share methods below likewise delegate to UM_Social.
    /// </summary>
    public void Rank_Open()
    {
        SoundManager.me.Click_2();
        UM_GameService.me.Show_Board();
        Debug.Log("Rank");
    }

    public void Architecture_Open()
    {
        SoundManager.me.Click_2();
        UM_GameService.me.Show_Arch();
        Debug.Log("Arch");
    }

    public void Share_to_Facebook()
    {
        UM_Social.me.ScreenshotToFacebook();
        Debug.Log("SNS");
    }

    public void Share_to_Twitter()
    {
        UM_Social.me.ScreenshotToTwitter();
        Debug.Log("SNS");
    }

    public void Share_Link_to_Facebook()
    {
        UM_Social.me.ShareLinkToFaceBook();
        Debug.Log("SNS.");
    }

    public void Share_Link_to_Twitter()
    {
        UM_Social.me.ShareLinkToTwitter();
        Debug.Log("SNS");
    }



    public void Option_Open()
    {
        SoundManager.me.Click();
        panel_option.SetActive(true);
        UI_Number = 5;
    }

    public void Option_Close()
    {
        SoundManager.me.Cancel();
        panel_option.SetActive(false);
        UI_Number = 0;
    }

    public void Exit_Open()
    {
        SoundManager.me.Warning();
        Popup_Exit.SetActive(true);
        UI_Number = 3;
    }

    public void Exit_Close()
    {
        SoundManager.me.Click_2();
        Popup_Exit.SetActive(false);
        UI_Number = 0;
    }

    /// <summary>
    /// Restores Time.timeScale from PlayerData.GameSpeed and saves before the fade. It also calls
    /// End_Noti on the notifications wrapper, then loads the "Title" scene after 1.5 s.
    /// </summary>
    public IEnumerator Exit()
    {
        SoundManager.me.Click_2();
        Time.timeScale = PlayerData.GameSpeed;
        black_Screen.SetActive(true);
        PlayerData.Save();
        UM_Notifications.me.End_Noti();
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Title");
    }

    /// <summary>
    /// Slides Basic_UI to local x -1000 and Ready_UI to 0 over one second, and sets Escape to the
    /// ready state (10).
    /// </summary>
    public void Ready_To_Go()
    {
        SoundManager.me.Click();
        StartCoroutine("Close_Popup");

        SelectSkill_Update();

        iTween.MoveTo(Basic_UI, iTween.Hash("x", -1000f, "easetype", "easeInOutSine", "time", 1f, "islocal", true));
        iTween.MoveTo(Ready_UI, iTween.Hash("x", 0, "easetype", "easeInOutSine", "time", 1f, "islocal", true));
        UI_Number = 10;

        // Only for players with no in-app purchases, and only on even play counts. Multiples of 6
        // show the Event_B panel and other even counts show an ad. Counts 6 and 12 (and 0) give
        // the panel, counts 2, 4, 8 and 10 give an ad, and odd counts give nothing.
        if (PlayerData.InApp_count == 0)
        {
            if (PlayerData.All_Play_Count % 2 == 0)
            {
                if (PlayerData.All_Play_Count % 6 == 0)
                {
                    SoundManager.me.Click_2();
                    panel_Event_B.SetActive(true);
                }
                else
                {
                    Debug.Log("Show AD");
                    UM_Ad.me.Post_AD();

                }

            }
        }

    }

    

    /// <summary>
    /// Refreshes the first four skill-select buttons and hides the selection popup. The Escape
    /// handler for state 14 also calls it after committing a choice.
    /// </summary>
    public void SelectSkill_Update()
    {
        for (int i = 0; i < 4; i++)
        {
            skill_select_button[i].ImageUpdate();
        }
        Skill_select_Popup.SetActive(false);
    }

    /// <summary>
    /// Reverses Ready_To_Go's slide, with Basic_UI back to 0 and Ready_UI to 1000, and returns
    /// Escape to the main lobby state.
    /// </summary>
    public void Back_To_Ready()
    {
        SoundManager.me.Click();
        StartCoroutine("Close_Popup");
        iTween.MoveTo(Basic_UI, iTween.Hash("x", 0f, "easetype", "easeInOutSine", "time", 1f, "islocal", true));
        iTween.MoveTo(Ready_UI, iTween.Hash("x", 1000, "easetype", "easeInOutSine", "time", 1f, "islocal", true));
        UI_Number = 0;
    }

    /// <summary>
    /// Starts a run from stage 1 with GoldBonus1F on, saves, and loads the play loading scene after
    /// the 1.5 s fade.
    /// </summary>
    public IEnumerator GotoPlay()
    {
        GS = GameState.End;
        SoundManager.me.GoGoGo();
        PlayerData.GoldBonus1F = true;
        PlayerData.CurrentStage = 1;
        black_Screen.SetActive(true);
        PlayerData.Save();
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Play_Loading");
    }

    /// <summary>
    /// Starts at the first floor of the best stage's hundred-floor block, using the same formula as
    /// Floor_Label_100, with GoldBonus1F off.
    /// </summary>
    public IEnumerator GotoPlay_Recent_100F()
    {
        GS = GameState.End;
        PlayerData.GoldBonus1F = false;
        PlayerData.CurrentStage = (PlayerData.Best_Stage - 1) / 100 * 100 + 1;
        SoundManager.me.GoGoGo();
        black_Screen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Play_Loading");
    }

    /// <summary>
    /// Starts directly at Best_Stage with GoldBonus1F off.
    /// </summary>
    public IEnumerator GotoPlay_RecentF()
    {
        GS = GameState.End;
        PlayerData.GoldBonus1F = false;
        PlayerData.CurrentStage = PlayerData.Best_Stage;
        Debug.Log("PlayerData.CurrentStage---" + PlayerData.CurrentStage);
        SoundManager.me.GoGoGo();
        black_Screen.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("Play_Loading");
    }

    /// <summary>
    /// The skill number is zero-padded to three digits. Skill 7 gives the sprite "Skill_007" and
    /// the keys "Skill_007_Name" and "Skill_007_Word". The popup is shown in state 9.
    /// </summary>
    public void Open_New_Skill(int skill_number)
    {
        SoundManager.me.Congretu();
        popup_NewSkill.skill_Image.spriteName = string.Format("Skill_{0:000}", skill_number);
        popup_NewSkill.skill_Name.key = string.Format("Skill_{0:000}_Name", skill_number);
        popup_NewSkill.skill_Word.key = string.Format("Skill_{0:000}_Word", skill_number);
        popup_NewSkill.gameObject.SetActive(true);
        UI_Number = 9;
    }
    public void Close_New_Skill()
    {
        SoundManager.me.Click();
        popup_NewSkill.gameObject.SetActive(false);
        UI_Number = 0;
    }

    /// <summary>
    /// Shows the not-yet popup in state 2. Both close methods return to the info state (1).
    /// </summary>
    public void Slime_Library_Open()
    {
        SoundManager.me.Warning();
        popup_NotYet.SetActive(true);
        UI_Number = 2;
    }

    public void Slime_Library_Close()
    {
        SoundManager.me.Click();
        popup_NotYet.SetActive(false);
        UI_Number = 1;
    }

    public void NotYet_Close()
    {
        SoundManager.me.Click();
        popup_NotYet.SetActive(false);
        UI_Number = 1;
    }





}
