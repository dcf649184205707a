/*
 * While run is set, it tracks the player every frame and probes for ground and walls toward them.
 * It drives the body by sending method names. The current MOVE command is resent every frame until
 * right or left replaces it, which happens once every rimit seconds.
 */
using UnityEngine;

public class Enemy_AI_A : MonoBehaviour {
	GameObject player;
	public bool run;
	private float timer;
	public float rimit;
	public LayerMask groundlayer;
	public LayerMask jumplayer;
	bool dis_on;
	public float dis;
	int dis_prus=1;
	string MOVE;
	float f;
	bool wall;
	bool holl;
	public bool Bomb;
	// Use this for initialization
	void Start () {

	}

	void Update () {
				if (run) {
						player = GameObject.FindGameObjectWithTag ("Player");
						timer += Time.deltaTime;
						Vector2 V = player.transform.position;
						Vector2 V2 = gameObject.transform.position;
						f = V.x - V2.x;
						// dis_prus is -1 when the player is to the right, which points these
						// probes toward the player. dis_on looks for ground within dis, wall for a
						// jump-layer obstacle within 0.25, and holl for jump-layer floor just
						// ahead.
						dis_on = Physics2D.Linecast (transform.position - transform.up * 0.1f, transform.position - transform.right * dis*dis_prus, groundlayer);
						wall = Physics2D.Linecast (transform.position - transform.up * 0.1f, transform.position - transform.right * 0.25f*dis_prus, jumplayer);
						holl = Physics2D.Linecast (transform.position - transform.up * 0.15f, transform.position - transform.right * 0.1f*dis_prus, jumplayer);
						if (f >= 0) {dis_prus=-1;right();}
						else if (f <= 0) {dis_prus=1;left();}
						// Jumps at a wall or where no floor lies ahead.
						if (wall||!holl) {gameObject.SendMessage("Jump");}
						switch (MOVE) {
						case "left_run":
								gameObject.SendMessage ("Run_left");
								break;
						case "right_run":
								gameObject.SendMessage ("Run_right");
								break;
						case "shot":
								gameObject.SendMessage ("Shot");
								break;
						case "bomb":
								gameObject.SendMessage ("Bomb");
								break;
						case "jump":
							gameObject.SendMessage ("Jump");
							break;
						default:
								break;
						}
				}
		}


	private void right(){
		if (timer >= rimit) {
						float target = Random.value;
						// With ground within dis toward the player, half the time it steps toward
						// them once and attacks, and otherwise it runs the other way. Without that
						// ground it attacks 30% of the time and otherwise keeps running toward the
						// player.
						if (dis_on) {
								if (target < 0.5f) {
										gameObject.SendMessage ("Run_right");
										move_choice ();
								} else {
										MOVE = "left_run";
									dis_prus=1;
								}
						} else if (target < 0.3f) {
								gameObject.SendMessage ("Run_right");
								move_choice ();
						} else {
								MOVE = "right_run";
						}
				
						timer = 0;}
		
	}

	private void left(){
		float target = Random.value;
		if (timer >= rimit) {
			if (dis_on) {
				if (target < 0.5f) {
					gameObject.SendMessage ("Run_left");
					move_choice ();
				} else {
					MOVE = "right_run";
					dis_prus=-1;
				}
			} else if (target < 0.3f) {
				gameObject.SendMessage ("Run_left");
				move_choice ();
			} else {
				MOVE = "left_run";
				}
			timer = 0;
				}
	}


	private void move_choice(){
		if (Bomb) {
			MOVE = "bomb";
		} else {MOVE = "shot";}
		}

	private void reset_move(){
		Debug.Log ("reset_move");
	}
}
