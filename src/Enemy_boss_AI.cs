/*
 * Picks the boss's next action each frame and sends it by SendMessage to components on the same
 * object. A player within 0.2 forces a kick. Hitting walllayer reverses a run or picks a random
 * entry from moving, and hitting jumplayer triggers a jump. move_now latches after a shot, bomb or
 * kick so the action is sent once, until reset_move or choice clears it.
 */
using UnityEngine;

public class Enemy_boss_AI : MonoBehaviour {	
	GameObject player;
	float timer;
	public float rimit;
	public LayerMask jumplayer;
	public LayerMask pla;
	public LayerMask walllayer;
	bool dis_on;
	int dis_prus=1;
	public float dis;
	string MOVE;
	public string[] moving;
	float f;
	bool wall;
	public bool run;
	public bool move_now;
	bool Damage;
	// Use this for initialization
	void Start () {
		// The first action sent is a bomb.
		MOVE="bomb";
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindGameObjectWithTag("Player");
		timer+=Time.deltaTime;
		Vector2 playerpos = player.transform.position;
		Vector2 enemypos = gameObject.transform.position;
		f = playerpos.x - enemypos.x;
		float fy = playerpos.y - enemypos.y;
		dis_on = Physics2D.Linecast (transform.position-transform.up*0.1f,transform.position-(transform.right*dis*dis_prus),pla);
		//right or left
		wall = Physics2D.Linecast (transform.position-transform.up*0.1f,transform.position-transform.right*0.25f*dis_prus,jumplayer);
		bool dis_P=Physics2D.Linecast (transform.position-transform.right*1,transform.position-(transform.right*-0.1f*dis_prus),pla);
		bool wall2 = Physics2D.Linecast (transform.position-transform.up*1,transform.position-transform.right*0.3f*dis_prus,walllayer);

		if (f <= 0.2f&&fy <= 0.2f&&f >= -0.2f&&fy >= -0.2) {
			MOVE = "kick";

		}else if(MOVE =="left_run" &&wall2){
			MOVE ="right_run";
			gameObject.SendMessage ("Run_right");
			// dis_prus tracks facing: 1 casts the wall checks toward -right and -1 toward +right.
			dis_prus=-1;
		}else if(MOVE =="right_run" &&wall2){
			MOVE ="left_run";
			gameObject.SendMessage ("Run_left");
			dis_prus=1;

		}

		else if (wall2) {

			move_random();
		}

		if (wall) {
			gameObject.SendMessage ("Jump");
		}

		// Runs are resent every frame while move_now is false, whereas shot, bomb and kick are
		// sent once.
		if (move_now == false) {
		switch (MOVE) {
			case "left_run":
				gameObject.SendMessage ("Run_left");
				dis_prus=1;
				break;
			case "right_run":
				gameObject.SendMessage ("Run_right");
				dis_prus=-1;
				break;

			case "shot":
				gameObject.SendMessage ("Shot");
				move_now = true;
				break;
			
			case "bomb":
				gameObject.SendMessage ("Bomb");
				move_now=true;
				break;
				
			case "kick":
				gameObject.SendMessage ("kick_A");
				move_now=true;
				break;
		    case "jump":
			gameObject.SendMessage ("Jump");
				
				break;
			default:
				break;
			}
		}
	}


	void reset_move(){
		 move_now=false;
		move_random();
	}
	void move_random(){
		// Integer Random.Range excludes its upper bound, so every entry of moving can be picked.
		int i = Random.Range(0, moving.Length);
		MOVE = moving[i];
	}
	void choice(string s){		
		move_now=false;
		MOVE=s;
	}
}
