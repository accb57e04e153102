/*
 * Moves one of two player characters from input, picked by PlayerNumber (0 for Player, 1 for
 * Player_Magician). Each frame, while the game is in Play or Start and the target is Normal,
 * Update sends control to the touch stick when Controlling is set and otherwise to click-to-move.
 * The Move methods translate the target by move_Speed scaled by Drag_X or Drag_Y. On the first
 * frame of a direction they also set facing and the Move animator flag. The four Move flags are
 * shared: All_Stop clears drag and animation only once all are false, and MoveEnd resets
 * everything.
 */
using UnityEngine;
using UnityEngine.UI;

public class Joystick : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake; the last Joystick to wake is the one stored.
	/// </summary>
	public static Joystick me;
	public int PlayerNumber;

	public GameObject target_gameObject;
	public Animator target_animator;

	public float move_Speed;

	/// <summary>
	/// Index passed to Input.GetTouch; nothing here changes it from 0.
	/// </summary>
	int fingerNumber = 0;

	public bool Move_Left;
	public bool Move_Right;
	public bool Move_Up;
	public bool Move_Down;
	public float Drag_Y;
	public float Drag_X;

	public bool Controlling = false;



	private Vector2 TouchBeganPosition;
	private Vector2 TouchNowPosition;
	private Vector2 TouchEndPosition;

	private float Look_x;
	private float Look_y;

	public GameObject stick;
	/// <summary>
	/// Rest position of the stick; its z of -20 matches the z that Touch_Input forces, so drag
	/// direction ignores z.
	/// </summary>
	Vector3 Default_Joystick_Position=new Vector3(0,0,-20);

	RaycastHit hit;

	public Vector3 Target_Position;

	public bool Moving;


	public void Awake()
	{
		me = this;

		// Reads Player.me and Player_Magician.me, so those must already be assigned when this
		// Awake runs.
		switch (PlayerNumber) {

		  case 0:
			target_gameObject = Player.me.gameObject;
			target_animator = Player.me.animator;
			move_Speed = GameData.Move_Speed [0];
			break;
		  case 1:
			target_gameObject = Player_Magician.me.gameObject;
			target_animator = Player_Magician.me.animator;
			move_Speed = GameData.Move_Speed [1];
			break;
		}
		PlayerCheck (PlayerNumber);
	}

	/// <summary>
	/// Clears the four flags before All_Stop so the old animator's Move flag is switched off before
	/// the target changes.
	/// </summary>
	public void PlayerCheck(int Target_Number)
	{
		Move_Left=false;
		Move_Right=false;
		Move_Up=false;
		Move_Down=false;
		All_Stop ();
		PlayerNumber = Target_Number;

		switch (PlayerNumber) {

		case 0:
			target_gameObject = Player.me.gameObject;
			target_animator = Player.me.animator;
			move_Speed = GameData.Move_Speed [0];
			break;
		case 1:
			target_gameObject = Player_Magician.me.gameObject;
			target_animator = Player_Magician.me.animator;
			move_Speed = GameData.Move_Speed [1];
			break;
		}
	}

	/// <summary>
	/// Any PlayerNumber other than 0 or 1 falls back to Player's state.
	/// </summary>
	public PlayerState target_PS
	{
		get
		{
			switch (PlayerNumber) 
			{
			case 0:
				return Player.me.PS;
			case 1:
				return Player_Magician.me.PS;
			}

			return Player.me.PS;
		}
	}

	void Update () {
	
	if (PlayManager.me.GS == GameState.Play || PlayManager.me.GS==GameState.Start)
	if(target_PS==PlayerState.Normal){
	if (Controlling == true)
		Touch_Input ();
	else
		Mouse_Input();
	
	}
	}

	public void Right_Move()
	{
		Left_Stop ();

		// Direction comes from the sign of Drag_X. For example, speed 4, Drag_X 0.5 and deltaTime
		// 0.02 move 0.04 units, or 0.08 when Fast.
		if (!Now_Data.me.Fast) {target_gameObject.transform.Translate	(move_Speed*Vector3.right*Drag_X*Time.deltaTime);
			} else {target_gameObject.transform.Translate(move_Speed*Vector3.right*Drag_X*Time.deltaTime*2);}
		

		// The flag guard means facing and animation are set once per move, not every frame.
		if (Move_Right == false) {
			switch(PlayerNumber)
			{
			case 0:
				Player.me.direction= CH_Direction.Right;
				break;
			case 1:
				Player_Magician.me.direction  = CH_Direction.Right;
				Player_Magician.me.Charging_Particle.SetActive (false);
				break;
			}
			// The sign of x in localScale mirrors the sprite: positive faces right, negative faces
			// left.
			target_animator.gameObject.transform.localScale = new Vector3 (2, 2, 1);
			target_animator.SetBool ("Move", true);
			Move_Right = true;
		}
	}

	public void Left_Move()
	{
		Right_Stop ();
		if (!Now_Data.me.Fast) {target_gameObject.transform.Translate	(move_Speed*Vector3.right*Drag_X*Time.deltaTime);
		} else {target_gameObject.transform.Translate(move_Speed*Vector3.right*Drag_X*Time.deltaTime*2);}



		if (Move_Left == false) {
			switch(PlayerNumber)
			{
			case 0:
				Player.me.direction= CH_Direction.Left;
				break;
			case 1:
				Player_Magician.me.direction  = CH_Direction.Left;
				Player_Magician.me.Charging_Particle.SetActive (false);
				break;
			}
			target_animator.gameObject.transform.localScale = new Vector3 (-2, 2, 1);
			target_animator.SetBool ("Move", true);
			Move_Left = true;
		}
	}

	public void Up_Move()
	{
		// When not Fast, vertical speed is half of horizontal; Fast doubles it to full speed.
		if (!Now_Data.me.Fast) {target_gameObject.transform.Translate	(move_Speed*0.5f*Vector3.up*Drag_Y*Time.deltaTime);
		} else {target_gameObject.transform.Translate(move_Speed*Vector3.up*Drag_Y*Time.deltaTime);}
		if (Move_Up == false) {

			if (PlayerNumber == 1) {
				Player_Magician.me.Charging_Particle.SetActive (false);
			}
			target_animator.SetBool ("Move", true);
			Move_Up = true;
		}
	}

	public void Down_Move()
	{
		// Shares Up_Move's formula; a negative Drag_Y is what moves the target down.
		if (!Now_Data.me.Fast) {target_gameObject.transform.Translate	(move_Speed*0.5f*Vector3.up*Drag_Y*Time.deltaTime);
		} else {target_gameObject.transform.Translate(move_Speed*Vector3.up*Drag_Y*Time.deltaTime);}
		if (Move_Down == false) {

			if (PlayerNumber == 1) {
				Player_Magician.me.Charging_Particle.SetActive (false);
			}
			target_animator.SetBool ("Move", true);
			Move_Down = true;
		}
	}

	public void Right_Stop()
	{
		Move_Right = false;
		All_Stop ();
	}

	public void Left_Stop()
	{
		Move_Left = false;
		All_Stop ();
	}

	public void Up_Stop()
	{
		Move_Up = false;
		All_Stop ();
	}

	public void Down_Stop()
	{
		Move_Down = false;
		All_Stop ();
	}

	public void All_Stop()
	{
		// While any direction is still held, drag and the Move animation are kept.
		if (Move_Left == false && Move_Up == false && Move_Down==false && Move_Right == false) {
			Drag_X = 0;
			Drag_Y = 0;
			if (target_animator != null) {

				target_animator.SetBool ("Move", false);

			}
		}
	}

	public void Keyboard_Input()
	{

		// Any new arrow press cancels a click-to-move or stick drag first.
		if ((Input.GetKeyDown(KeyCode.LeftArrow) ||Input.GetKeyDown(KeyCode.RightArrow) ||Input.GetKeyDown(KeyCode.UpArrow)||Input.GetKeyDown(KeyCode.DownArrow)))
		{MoveEnd();
		}

		// Left wins when both horizontal keys are held.
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			Drag_X=-1;
			Left_Move();
		}else
		if (Input.GetKey(KeyCode.RightArrow))
		{
			Drag_X=1;
			Right_Move();
		}
		
		if (Input.GetKey(KeyCode.UpArrow))
		   {
            Drag_Y=1;
			// Clears the opposite vertical flag so reversing direction does not leave a stale
			// flag.
			Down_Stop();
			Up_Move();
          
		   }else
		if (Input.GetKey(KeyCode.DownArrow))
		{
			Drag_Y=-1;
			Up_Stop();
			Down_Move();

		}

		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
		
			Left_Stop ();

		} 

		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			Right_Stop ();
		} 

		if (Input.GetKeyUp (KeyCode.UpArrow)) {
			Up_Stop ();
		} 

		if (Input.GetKeyUp (KeyCode.DownArrow)) {
			Down_Stop ();
		} 

		// Always calls Player's attack, whichever PlayerNumber is active.
		if (Input.GetKeyDown (KeyCode.LeftShift)) {

			Player.me.Attack_Setting ();
		}

		 
	}

	public void Mouse_Input()
	{

		if (Input.GetMouseButton (0)) {
		
			if (Now_Data.me.Auto == false) {
				
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)){


					// Only hits on objects tagged Ctrlzone set a destination.
					if(hit.transform.gameObject.tag=="Ctrlzone"){


				// Resetting the flags first makes the facing block below run again for each new
				// click.
				MoveEnd ();
				Moving = true;

					// x is clamped to [-4,4] and y to [-2,3], and z is half the clamped y. A hit
					// at (6,-3) gives (4,-2,-1).
					Target_Position = new Vector3 (Mathf.Clamp(hit.point.x,-4,4),Mathf.Clamp(hit.point.y,-2,3),Mathf.Clamp(hit.point.y,-2,3)*0.5f);

						// Turning the effect off then on restarts it at each click.
						Now_Data.me.Click_EF.SetActive (false);
						Now_Data.me.Click_EF.SetActive (true);
						Now_Data.me.Click_EF.transform.position = Target_Position;


		// When x is equal, the right branch is taken.
		if (Target_Position.x < target_gameObject.transform.position.x) { //좌로이동
						if (Move_Left == false) {
				Right_Stop ();
							switch(PlayerNumber)
							{
							case 0:
								Player.me.direction= CH_Direction.Left;
								break;
							case 1:
								Player_Magician.me.direction  = CH_Direction.Left;
								Player_Magician.me.Charging_Particle.SetActive (false);
								break;
							}

							target_animator.gameObject.transform.localScale = new Vector3 (-2, 2, 1);
							target_animator.SetBool ("Move", true);
							Move_Left = true;
						}

		} else { //우로이동
						if (Move_Right == false) {
				Left_Stop ();
							switch(PlayerNumber)
							{
							case 0:
								Player.me.direction= CH_Direction.Right;
								break;
							case 1:
								Player_Magician.me.direction  = CH_Direction.Right;
								Player_Magician.me.Charging_Particle.SetActive (false);
								break;
							}
							target_animator.gameObject.transform.localScale = new Vector3 (2, 2, 1);
							target_animator.SetBool ("Move", true);
							Move_Right = true;
						}
		}
						}
			}
			}
		}

				// Keeps moving after the button is released. MoveTowards lands exactly on the
				// target once within one step, so the exact x and y equality ends the move on the
				// next frame.
				if (Moving) {

						if (target_gameObject.transform.position.x == Target_Position.x) {
								if (target_gameObject.transform.position.y == Target_Position.y) {
										MoveEnd ();
								}
						}
			target_gameObject.transform.position = Vector3.MoveTowards (target_gameObject.transform.position, Target_Position, move_Speed * Time.deltaTime);
		}
	}

	public void Touch_Input()
	{

		if (Controlling == true) {

			// Only the touch at fingerNumber is read.
			if (Input.touchCount > 0) {  
									
			if (Input.GetTouch (fingerNumber).phase == TouchPhase.Began || Input.GetTouch (fingerNumber).phase == TouchPhase.Moved){

						// Finger movement is amplified 2.5 times. The added z is discarded by the
						// clamp that follows.
						stick.transform.localPosition += new Vector3 (Input.GetTouch (fingerNumber).deltaPosition.x*2.5f, Input.GetTouch (fingerNumber).deltaPosition.y*2.5f, -20);
					
					// Keeps the stick inside a square 50 units on each side of centre.
					stick.transform.localPosition = new Vector3(Mathf.Clamp(stick.transform.localPosition.x,-50,50)
					                                            ,Mathf.Clamp(stick.transform.localPosition.y,-50,50),-20);
					    // Drag is the unit direction from rest, so speed ignores how far the stick
					    // is pushed. A stick at (30,40) gives Drag_X 0.6 and Drag_Y 0.8.
					    Drag_X = -(Default_Joystick_Position-stick.transform.localPosition).normalized.x;
						Drag_Y= -(Default_Joystick_Position-stick.transform.localPosition).normalized.y;


					if (Drag_Y>0)
					{Down_Stop();
						Up_Move();

					}
					else if (Drag_Y<0)
					{Up_Stop ();
						Down_Move();
						
					}
					// No stop call is needed here because Right_Move and Left_Move clear the
					// opposite flag themselves.
					if (Drag_X>0)
					{
						Right_Move();
						
					}
					else if (Drag_X<0)
					{
						Left_Move();
					}
					}
				}
			}
		}

	/// <summary>
	/// MoveEnd clears Controlling, so Controlling must be set only after the MoveEnd call.
	/// </summary>
	public void MoveStart()
	{
		if(Controlling==false){
		MoveEnd ();
		Controlling=true;
		
		}

	}
	
	public void MoveEnd()
	{

		Controlling=false;
		Moving = false;
		Move_Up = false;
		Move_Down = false;
		Move_Right = false;
		Move_Left = false;


		// The flags are already false here, so All_Stop always switches the Move animation off.
		All_Stop ();
		if (stick != null) {
		
			stick.transform.localPosition = Default_Joystick_Position; 
		}
		Drag_X = 0;
		Drag_Y = 0;

		return;
	}


}
