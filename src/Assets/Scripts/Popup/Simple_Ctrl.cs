using UnityEngine;

public class Simple_Ctrl : MonoBehaviour 
{
	public float Move_Speed; // 허드 이동속도
	public float Jump_Power; // 허드 점프력
	public bool Jumping; // 현재 점프 중인지 판단하기 위한 변수
	public bool Ground; // 죽기 전까지 땅 위에 있는지 판단하기 위한 변수

	private void Update()
	{
		Keyboard_Input();

		// 점프하는 중 낙하 중일 때의 로직레이어와 충돌 체크 끄기
		if(Jumping)
		{
			if(rigidbody2D.velocity.y < 0 )
			{
				Jumping = false;
				gameObject.layer = 0;
			}
		}
		
	}

	public void Keyboard_Input()
	{
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.Translate(Vector3.left * Move_Speed * Time.deltaTime);
		}
		
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.Translate(Vector3.right * Move_Speed * Time.deltaTime);
		}


		if(Input.GetKeyDown(KeyCode.UpArrow) && Ground)
		{
			rigidbody2D.velocity = Vector2.zero;
			rigidbody2D.AddForce(new Vector3(0,Jump_Power,0) );
			gameObject.layer = 9;
			Jumping = true;
			Ground = false;
		}
	}

	public void OnCollisionEnter2D(Collision2D Target) //충돌을 체크하여 바닥과 충돌 했다면 현재 바닥에 있는것으로 인식한다.
	{
		if(Target.gameObject.layer == 8 && !Jumping)
		{
			Ground = true;
		}
	}
	
}
