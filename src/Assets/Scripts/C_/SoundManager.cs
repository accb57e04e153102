/*
 * Plays the game's sounds through one method per clip for effects and one per track for background
 * music, all reached through the static me that Awake sets. Because me holds whichever instance
 * woke last, calls made before any Awake find null. Effects go to the SE source and music to BGM,
 * each gated by its own PlayerData setting.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager me;

	public AudioSource SE;	// 효과음
	public AudioSource BGM;	// 배경음

	public AudioClip attack_A, attack_B, attack_C, boss_Kill, breakIce, buff_End, cancel, charge, clear, click, click_2,
		confusion, confusion_End, congretu, counting, counting_Fin, createGem, createItem, createMonster, crystal_Spend,
		explosion, gameOver, getCoin, getCoins, getCrystal, getJam, goGoGo, gold_Spend, hp_Get, hurt, ice, itemGet,
		make_Ball, meteo, monster_Die_A, monster_Die_C, setting, shield, starting, warning;
	/// <summary>
	/// Skill and Slime_Attack index these arrays, which hold 12 and 6 clips.
	/// </summary>
	public AudioClip[] skill = new AudioClip[12];
	public AudioClip[] slime_Attack = new AudioClip[6];
	public AudioClip bgm_Lobby, bgm_Play, bgm_Event, bgm_Danger, bgm_End;

	void Awake () {
		me = this;
	}

	// 효과음은 Sound 0, 배경음은 BGM 0 일때 켜짐.
	void Play (AudioClip clip) {
		// With sound switched on, each effect is a one-shot on SE, so effects can overlap and none
		// cuts off another.
		if (PlayerData.Sound == 0)
			SE.PlayOneShot(clip);
	}

	void PlayBGM (AudioClip clip) {
		// The old track is stopped and the new one stored and looped even while music is off, so a
		// track change made while muted gives silence rather than the previous music.
		BGM.Stop();
		BGM.clip = clip;
		BGM.loop = true;
		if (PlayerData.BGM == 0)
			BGM.Play();
	}

	/// <summary>
	/// One public wrapper per clip, with no parameters or a single int, so any of them can be
	/// called by name as a message, for example through Build.Send.
	/// </summary>
	public void Attack_A () { Play(attack_A); }
	public void Attack_B () { Play(attack_B); }
	public void Attack_C () { Play(attack_C); }
	public void Boss_Kill () { Play(boss_Kill); }
	public void BreakIce () { Play(breakIce); }
	public void Buff_End () { Play(buff_End); }
	public void Cancel () { Play(cancel); }
	public void Charge () { Play(charge); }
	public void Clear () { Play(clear); }
	public void Click () { Play(click); }
	public void Click_2 () { Play(click_2); }
	public void Confusion () { Play(confusion); }
	public void Confusion_End () { Play(confusion_End); }
	public void Congretu () { Play(congretu); }
	public void Counting () { Play(counting); }
	public void Counting_Fin () { Play(counting_Fin); }
	public void CreateGem () { Play(createGem); }
	public void CreateItem () { Play(createItem); }
	public void CreateMonster () { Play(createMonster); }
	public void Crystal_Spend () { Play(crystal_Spend); }
	public void Explosion () { Play(explosion); }
	public void GameOver () { Play(gameOver); }
	public void GetCoin () { Play(getCoin); }
	public void GetCoins () { Play(getCoins); }
	public void GetCrystal () { Play(getCrystal); }
	public void GetJam () { Play(getJam); }
	public void GoGoGo () { Play(goGoGo); }
	public void Gold_Spend () { Play(gold_Spend); }
	public void HP_Get () { Play(hp_Get); }
	public void Hurt () { Play(hurt); }
	public void Ice () { Play(ice); }
	public void ItemGet () { Play(itemGet); }
	public void Make_Ball () { Play(make_Ball); }
	public void Meteo () { Play(meteo); }
	public void Monster_Die_A () { Play(monster_Die_A); }
	public void Monster_Die_C () { Play(monster_Die_C); }
	public void Setting () { Play(setting); }
	public void Shield () { Play(shield); }
	public void Starting () { Play(starting); }
	public void Warning () { Play(warning); }
	/// <summary>
	/// Number must be from 0 to 11 here and from 0 to 5 in Slime_Attack, the sizes of the two
	/// arrays; any other value throws.
	/// </summary>
	public void Skill (int Number) { Play(skill[Number]); }
	public void Slime_Attack (int Number) { Play(slime_Attack[Number]); }

	/// <summary>
	/// Each of these swaps the looping track on BGM for its own clip.
	/// </summary>
	public void PlayBGM_Lobby () { PlayBGM(bgm_Lobby); }
	public void PlayBGM_Play () { PlayBGM(bgm_Play); }
	public void PlayBGM_Event () { PlayBGM(bgm_Event); }
	public void PlayBGM_Danger () { PlayBGM(bgm_Danger); }
	public void PlayBGM_End () { PlayBGM(bgm_End); }
}
