/*
 * Each frame this enemy finds the player, measures the x and y offset to it, turns toward the
 * player and, once half of the rimit cycle has passed, chooses a shot or a bomb throw depending on
 * Bomb. The chosen action is sent by message to other components on the same object, which play
 * the matching animation or attack.
 */
using UnityEngine;

public class Enemy_AI_B: MonoBehaviour {
	private GameObject player;//プレイヤー取得用
	private float timer=0;
	public float rimit;
	public float dis=3;//検知できるx距離
	public float disy=3;//検知できるy距離
	private int dis_prus =1;
	public LayerMask groundlayer;
	public LayerMask jumplayer;
	private bool dis_on;
	private string MOVE;
	private float fx;
	private float fy;
	private bool wall;
	private bool holl;
	public bool Bomb;
	private void Start () {

	}
	private void Update () {
		//距離や行動条件、行動時間など行動決定
		player = GameObject.FindGameObjectWithTag("Player");
		timer += Time.deltaTime;
		Vector2 playerpos = player.transform.position;
		Vector2 enemypos = gameObject.transform.position;
		fx =  playerpos.x - enemypos.x;
		fy =  playerpos.y - enemypos.y;
		dis_on = Physics2D.Linecast((transform.position-transform.up*0.1f),( transform.position-transform.right*dis*dis_prus), groundlayer);
		MOVE ="sit";
		//移動の方向と固定
		if(fx>0){
			// With the player to the right, dis_prus becomes -1, so the ground linecast made at
			// the start of the next frame reaches dis units to the right, because it subtracts
			// transform.right times dis times dis_prus.
			dis_prus=-1;
			right();
		} else if(fx<0){
			dis_prus=1;
			left();
		}
		//移動する距離
		if(dis<fx || -dis > fx  || disy<fy || -disy > fy){
			if(MOVE=="bomb"){
				MOVE =string.Empty;
			}
		}
		//アニメーション につなげる
		switch(MOVE){
			case"left_run":
				gameObject.SendMessage("Run_left");
				break;
			case"right_run":
				gameObject.SendMessage("Run_right");
				break;
			case"shot":
				gameObject.SendMessage("Shot");
				break;
			case"bomb":
				gameObject.SendMessage("Bomb");
				break;
			case"jump":
				gameObject.SendMessage("Jump");
				break;
			case"sit":
				gameObject.SendMessage("sit");
				break;
			default :
				break;
		}
	}
	private void right(){
		// With rimit 2, frames before timer reaches 1 leave MOVE at "sit"; from 1 on, each frame
		// stops movement, stands unless Bomb, and picks an attack; at 2 the timer resets and the
		// cycle repeats.
		if(timer>=rimit/2){
			gameObject.SendMessage("move_off");
			if(!Bomb){
				gameObject.SendMessage("stand");
			}
			gameObject.SendMessage("Run_right");
			move_choice();
		}else{
			MOVE = "sit";
		}
		if(timer>=rimit){
			timer = 0;
		}
	}
	private void left(){
		if(timer>=rimit/2){
			gameObject.SendMessage("move_off");
			if(!Bomb){
				gameObject.SendMessage("stand");
			}
			gameObject.SendMessage("Run_left");
			move_choice();
		}else{
			MOVE = "sit";
		}
		if(timer>=rimit){
			timer = 0;
		}
		
	}
	private void move_choice(){
		if(Bomb){
			MOVE ="bomb";
		}else{
			MOVE ="shot";
		}
	}
}
