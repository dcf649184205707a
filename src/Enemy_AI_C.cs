/*
 * Steers an enemy by sending messages to components on the same object. Outside the ±dis by ±disy
 * box around the player it sets MOVE to "sit", which the switch ignores. Otherwise right or left
 * sends run messages once timer passes half of rimit, and resets timer at rimit. MOVE is then
 * forwarded by SendMessage.
 */
using UnityEngine;

public class Enemy_AI_C : MonoBehaviour {	
	GameObject player;
	float timer;
	public float rimit;
	public LayerMask groundlayer;
	public LayerMask jumplayer;
	bool dis_on;
	int dis_prus=1;
	public float dis;
	public float disy;
	string MOVE;
	float f;
	float fy;
	bool wall;
	bool holl;
	public bool Bomb;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindGameObjectWithTag("Player");
		timer+=Time.deltaTime;
		Vector2 playerpos = player.transform.position;
		Vector2 enemypos = gameObject.transform.position;
		f = playerpos.x - enemypos.x;
		fy = playerpos.y - enemypos.y;
		dis_on = Physics2D.Linecast (transform.position-transform.up*0.1f,transform.position-(transform.right*dis*dis_prus),groundlayer);
		//right or left
		if (dis < f || -dis > f||disy<fy||-disy>fy) {
			//standing
			MOVE="sit";
		}else{
			// dis_prus points the ground linecast toward the player. A value of -1 casts along
			// +right.
			if(f > 0){
		    dis_prus=-1;
			right ();
			}else if(f < 0){
		    dis_prus=1;
			left ();
			}
		}		
		switch (MOVE) {
		case"left_run":
			gameObject.SendMessage ("Run_left");
			break;
		case "right_run":
			gameObject.SendMessage ("Run_right");
			break;
		case "stand":
			gameObject.SendMessage ("standing");
			break;
		case "kick":
			gameObject.SendMessage ("kick");
			break;
		default:
		    break;
		}
		
	}	
	void right(){
		// With rimit = 2, the messages are sent from 1 s to 2 s of each cycle, and MOVE is "stand"
		// during the first second.
		if (timer >= (rimit/2)) {
			gameObject.SendMessage ("move_off");	
			if(Bomb==false){
			gameObject.SendMessage ("stand");
			}
			gameObject.SendMessage ("Run_right");
			move_choice();
		}else {
			MOVE = "stand";
		}
		if(timer >= rimit){
			timer = 0f;
		}
	}
	void left(){
		if (timer >= rimit/2) {
			gameObject.SendMessage ("move_off");
			if(Bomb==false){
			gameObject.SendMessage ("stand");
			}
			gameObject.SendMessage ("Run_left");
			move_choice();
		} else {
			MOVE = "stand";
		}
		if (timer >= rimit) {
			timer = 0f;
		}
	}
	void move_choice(){
		// Only a Bomb enemy switches to "kick". Others keep their last MOVE.
		if(Bomb==true)
		{MOVE="kick";}
		
	}
}
