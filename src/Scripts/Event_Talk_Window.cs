/*
 * Drives the event dialogue window. EventStart and EventEnd switch the backdrop and buttons on and
 * off. Message_Setting fills in one line of dialogue: it points both button messages at the
 * current event panel, hides every speech bubble, and shows only the speaker's bubble, name key
 * and text key. It then plays the sound and animation chosen by the action. It needs the
 * PlayManager.me, Player.me, Player_Magician.me and SoundManager.me singletons to exist before it
 * is called.
 */
using UnityEngine;

public class Event_Talk_Window : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the window; if a second instance wakes, it
	/// overwrites the first.
	/// </summary>
	public static Event_Talk_Window me;

	public UILocalize speaker_name;
	public UILocalize wording;

	public UIButtonMessage Target_Event;
	public UIButtonMessage Target_Event_B;

	public Animator speaker_Animator;

	public GameObject BG;
	public GameObject Main_Window;
	public GameObject button_before;
	public GameObject button_next;

	public void Awake()
	{
		me = this;
	}

	/// <summary>
	/// Shows the backdrop with only the next button; the main window stays hidden until
	/// Message_Setting opens it.
	/// </summary>
	public void EventStart()
	{
		BG.SetActive(true);
		Main_Window.SetActive(false);
		button_before.SetActive(false);
		button_next.SetActive(true);
	}

	public void EventEnd()
	{
		BG.SetActive(false);
		Main_Window.SetActive(false);
		button_before.SetActive(false);
		button_next.SetActive(false);
	}

	/// <summary>
	/// After selects Event_After_Panel instead of Event_Panel; either array is indexed by
	/// PlayManager.me.EventNumber, so that index must be in range for the array used.
	/// </summary>
	public void Message_Setting(Speaker speaker, string message_key, Event_Action action, bool After)
	{
		if (!After)
		{
			Target_Event.target = PlayManager.me.Event_Panel[PlayManager.me.EventNumber];
			Target_Event_B.target = PlayManager.me.Event_Panel[PlayManager.me.EventNumber];
		}
		else
		{
			Target_Event.target = PlayManager.me.Event_After_Panel[PlayManager.me.EventNumber];
			Target_Event_B.target = PlayManager.me.Event_After_Panel[PlayManager.me.EventNumber];
		}
		// Reset here so that only Swordman and Wizard get an animator below; Crystal, Box and Both
		// leave it null.
		speaker_Animator = null;
		// Every bubble and exclamation mark is cleared first so that only the current speaker's
		// bubble is left showing.
		Player.me.Malpung.SetActive(false);
		Player_Magician.me.Malpung.SetActive(false);
		Player.me.Malpung_Exmark.SetActive(false);
		Player_Magician.me.Malpung_Exmark.SetActive(false);
		switch (speaker)
		{
			case (Speaker.Swordman):
				Player.me.Malpung.SetActive(true);
				speaker_name.key = "Swordman";
				speaker_Animator = Player.me.animator;
				break;
			case (Speaker.Wizard):
				Player_Magician.me.Malpung.SetActive(true);
				speaker_name.key = "Wizard";
				speaker_Animator = Player_Magician.me.animator;
				break;
			case (Speaker.Crystal):
				speaker_name.key = "Crystal";
				break;
			case (Speaker.Box):
				speaker_name.key = "Box";
				break;
			case (Speaker.Both):
				speaker_name.key = "Both";
				break;
		}

		wording.key = message_key;

		Main_Window.SetActive(true);

		// Clearing Die and Event before the action switch lets the same speaker's state be set
		// again cleanly on each new line; non-character speakers skip this.
		if (speaker_Animator != null)
		{
			speaker_Animator.SetBool("Die", false);
			speaker_Animator.SetBool("Event", false);
		}

		// JumpJump, Attack, Die and Charge use speaker_Animator directly, so they need a Swordman
		// or Wizard speaker; Both is handled by name only in the None, Jump and Hurt branches.
		switch (action)
		{
			case (Event_Action.None):
				SoundManager.me.Click_2();
				switch (speaker)
				{
					case (Speaker.Swordman):
						speaker_Animator.SetBool("Event", true);
						break;
					case (Speaker.Wizard):
						speaker_Animator.SetBool("Event", true);
						break;
					case (Speaker.Both):
						Player.me.animator.SetBool("Event", true);
						Player_Magician.me.animator.SetBool("Event", true);
						break;
				}
				break;
			// Jump replaces the speech bubble with the exclamation mark and fires ShortJump; with
			// Both, this happens on both characters.
			case (Event_Action.Jump):
				SoundManager.me.Click_2();
				switch (speaker)
				{
					case (Speaker.Swordman):
						Player.me.Malpung.SetActive(false);
						Player.me.Malpung_Exmark.SetActive(true);
						speaker_Animator.SetTrigger("ShortJump");
						break;
					case (Speaker.Wizard):
						Player_Magician.me.Malpung.SetActive(false);
						Player_Magician.me.Malpung_Exmark.SetActive(true);
						speaker_Animator.SetTrigger("ShortJump");
						break;
					case (Speaker.Both):
						Player.me.Malpung.SetActive(false);
						Player.me.Malpung_Exmark.SetActive(true);
						Player.me.animator.SetTrigger("ShortJump");
						Player_Magician.me.Malpung.SetActive(false);
						Player_Magician.me.Malpung_Exmark.SetActive(true);
						Player_Magician.me.animator.SetTrigger("ShortJump");
						break;
				}
				break;
			case (Event_Action.JumpJump):
				SoundManager.me.Click_2();
				speaker_Animator.SetTrigger("LongJump");
				break;
			case (Event_Action.Attack):
				SoundManager.me.Attack_A();
				speaker_Animator.SetTrigger("Attack_A");
				break;
			// Hurt sets Event to true before firing the Hurt trigger, so the character stays in
			// its event state after the hit.
			case (Event_Action.Hurt):
				SoundManager.me.Hurt();
				switch (speaker)
				{
					case (Speaker.Swordman):
						Player.me.Malpung.SetActive(false);
						Player.me.Malpung_Exmark.SetActive(true);
						speaker_Animator.SetBool("Event", true);
						speaker_Animator.SetTrigger("Hurt");
						break;
					case (Speaker.Wizard):
						Player_Magician.me.Malpung.SetActive(false);
						Player_Magician.me.Malpung_Exmark.SetActive(true);
						speaker_Animator.SetBool("Event", true);
						speaker_Animator.SetTrigger("Hurt");
						break;
					case (Speaker.Both):
						Player.me.Malpung.SetActive(false);
						Player.me.Malpung_Exmark.SetActive(true);
						Player.me.animator.SetBool("Event", true);
						Player.me.animator.SetTrigger("Hurt");
						Player_Magician.me.Malpung.SetActive(false);
						Player_Magician.me.Malpung_Exmark.SetActive(true);
						Player_Magician.me.animator.SetBool("Event", true);
						Player_Magician.me.animator.SetTrigger("Hurt");
						break;
				}
					break;
			case (Event_Action.Die):
				SoundManager.me.Cancel();
				speaker_Animator.SetBool("Die", true);
				break;
			// Charge plays no sound and jumps straight to the Magician_Charge_Ready state, using a
			// zero-length crossfade.
			case (Event_Action.Charge):
				speaker_Animator.CrossFade("Magician_Charge_Ready", 0);
				break;
		}
	}
}
