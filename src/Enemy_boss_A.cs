/*
 * Carries out a boss's actions when they arrive as messages, with Damage and move as gates: most
 * actions do nothing once Damage is set or while move is true. Update checks the ground, spins the
 * body while it falls after defeat, applies the tint f and the facing scale, and starts link when
 * max runs out. Bomb and sit set move. move_end clears it and sends reset_move so a new action can
 * be chosen. link plays the defeat sequence, then records a score or removes the boss.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy_boss_A : MonoBehaviour {	

	public float spd;
	public float spdM;
	public float jump;
	public float wait;
	public GameObject[] bulletA;
	public GameObject[] bulletB;
	public GameObject voltage;
	public LayerMask groundlayer;
	SpriteRenderer renderer;
	public float bullet_time;
	public bool Damage;
	public bool move;
	protected Animator animator;
	bool grounded;
	Vector3 scale;
	float f=1;
	float ff;
	public bool jump_x;
	float timer;
	float xx;
	float yy;
	float bb;
	public float throw_pow;
	public float shot_pow;
	float dx;
	public int blink;
	public bool Enemy_Spawn;

	public int max;

	void Start () {
		animator = GetComponent<Animator>();
		scale = transform.localScale;
		renderer=gameObject.GetComponent<SpriteRenderer>();
		ff=1/(float)max;
	}
	void Update () {
		Debug.Log ("ground = " + grounded);
		bool left = Physics2D.Linecast (transform.position-transform.up*0.05f,transform.position-transform.up*0.2f,groundlayer);
		// Either cast hitting groundlayer counts as grounded. Both end 0.2 below the pivot, and
		// the second starts 0.05 above it.
		bool right = Physics2D.Linecast (transform.position-transform.up*-0.05f,transform.position-transform.up*0.2f,groundlayer);
		if (left || right) {
			grounded = true;
				
		}else{
			grounded = false;
		}
		if (Damage == true && grounded==false) {
			transform.Rotate(0,0,30);
		}else if (move==true) {
			transform.rotation=Quaternion.Euler(0,0,0);
		}else {
			transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
		}
		renderer.material.color = new Color (f,f,f,1);
		// The stored scale is the only facing source. The run and kick methods edit that copy, and
		// this line applies it every frame.
		transform.localScale = scale;

		if (max <= 0&&(Damage==false)) {
			animator.SetTrigger("damage");
			// link sets Damage before its first yield, so the coroutine is started only once.
			StartCoroutine("link");
			
		}
	}

	void Run_left(){
		if (Damage==false&&move==false){
			Debug.Log ("lesft");
			GetComponent<BoxCollider2D>().enabled=true;
			rigidbody2D.AddForce (Vector2.right * -spd);
			scale.x=1f;
			Run_all();

		}
	}
	
	void Run_right(){
		if (Damage==false&&move==false){
			GetComponent<BoxCollider2D>().enabled=true;
			rigidbody2D.AddForce (Vector2.right * spd);
			scale.x=-1f;
			Run_all();
		}
	}
	public void Run_all(){
		// Clamps horizontal speed to spdM and keeps its sign, so -5 with spdM = 3 becomes -3.
		if (Mathf.Abs (rigidbody2D.velocity.x) > spdM) {
			rigidbody2D.velocity = new Vector2 (Mathf.Sign (rigidbody2D.velocity.x) * spdM, rigidbody2D.velocity.y);
		}
	}
	void sit(){
		if (Damage==false&&move==false) {
			GetComponent<BoxCollider2D>().enabled=false;
			move = true;
		}
	}
	void Jump(){
		if (Damage==false&&move==false) {
		// jump_x allows a jump even when not grounded.
		if (grounded || jump_x) {
			Vector2 v = rigidbody2D.velocity;
			v.y = jump;
			rigidbody2D.velocity = v;
				}
			}	
	}
	void Bomb(){
		if (Damage==false&&move==false){
		animator.SetTrigger ("throw");
		timer+=Time.deltaTime;
		move=true;
		
		}
	}
	void Bomb_throw(){

			if (Damage==false){
			SoundManager.Instance.PlaySE (16);
			// Positive scale.x is what Run_left sets, so the spawn offset and the throw speed
			// point toward negative x.
			if (scale.x > 0) {
				xx = -0.1f;
				yy = 0.05f;
				bb =-throw_pow;
			} else if (scale.x < 0) {
				xx = 0.1f;
				yy = 0.05f;
				bb =throw_pow;
			}
			for (int i = 0; i < bulletB.Length; i++) {
				int q = Random.Range (0, bulletB.Length);
				GameObject bullet =Instantiate (bulletB[q], new Vector2 (transform.position.x + xx, transform.position.y + yy), Quaternion.identity) as GameObject;
				bullet.name = bullet.name.Replace ("(Clone)", string.Empty);
				// Pieces are picked at random with repeats. Later ones go farther and lower: with
				// 3 pieces and throw_pow = 2, the velocities are (0.2, 2.1), (2.2, 1.8) and (4.2,
				// 1.5).
				bullet.rigidbody2D.velocity=new Vector2(bb*(i+0.1f),1.2f+0.3f*(bulletB.Length-i));
				
	
			}
				}
	}
	void move_end(){
		Debug.Log ("move_end");
		timer = 0;
			move=false;
			animator.SetTrigger("run");
		gameObject.SendMessage("reset_move");

	}
	void Shot(){
		if (Damage==false&&move==false) {
		animator.SetTrigger ("shot");
		timer+=Time.deltaTime;
		if (timer>=bullet_time&&move==false) {
				}
			}
	}
	void Shot_A(){
		if (Damage==false&&move==false) {
			Debug.Log("shotA");
			SoundManager.Instance.PlaySE (6);

			float d=0;
			float yyy=0;
			if (scale.x>0) {
				d=-0.05f;
				yyy=0.05f;
				bb =-shot_pow;
				

			}
			else if(scale.x < 0){
				d=0.05f;
				yyy=0.05f;
				bb =shot_pow;
			}
			GameObject bullet =Instantiate (bulletA[0], new Vector2 (transform.position.x+d, transform.position.y+0.04f), Quaternion.identity) as GameObject;
			bullet.name = bullet.name.Replace ("(Clone)", string.Empty);
			bullet.rigidbody2D.velocity=new Vector2(bb,0);
			
			
			
		}
	}
	void Shot_B(){
		Debug.Log("shotB");
		if (Damage==false&&move==false){
			SoundManager.Instance.PlaySE (6);

			float d=0;
			float yyy=0;
			
			if (scale.x>0) {
				d=0.05f;
				yyy=0.05f;
				bb=-shot_pow;
				

			}
			else if(scale.x < 0){
				d=-0.05f;
				yyy=0.05f;
				bb=shot_pow;
			}		
			// Shot_B spawns 0.07 below the pivot on the side opposite Shot_A's offset, while
			// Shot_A spawns 0.04 above it.
			GameObject bullet =Instantiate (bulletA[0], new Vector2 (transform.position.x+d, transform.position.y-0.07f), Quaternion.identity) as GameObject;
			bullet.name = bullet.name.Replace ("(Clone)", string.Empty);
			bullet.rigidbody2D.velocity=new Vector2(bb,0);
			
		}
		
	}

	void kick(){
		if (Damage==false&&move==false) {			
			if (scale.x>0) {
				xx=-0.3f;
				yy=0.05f;
				bb=-shot_pow;
				
				
			}
			else if(scale.x < 0){
				xx=0.3f;
				yy=0.05f;
				bb=shot_pow;
			}
			
			GameObject bullet =Instantiate (bulletA[1], new Vector2 (transform.position.x+xx, transform.position.y+yy), Quaternion.identity) as GameObject;
			bullet.name = bullet.name.Replace ("(Clone)", string.Empty);
			bullet.rigidbody2D.velocity=new Vector2(5*bb,3);
		}
	}
	void kick_A(){
		if (Damage==false&&move==false) {
			animator.SetTrigger("kick");

			// Reverses the stored facing, which Update applies next frame.
			scale.x=-scale.x;
			GameObject bullet =Instantiate (voltage, new Vector2 (transform.position.x, transform.position.y), Quaternion.identity) as GameObject;
			bullet.name = bullet.name.Replace ("(Clone)", string.Empty);

		}
	}
	
	void hi_kick(){
		if (Damage==false&&move==false) {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Vector2 playerpos = player.transform.position;
		Vector2 enemypos = gameObject.transform.position;
		dx =playerpos.x - enemypos.x;
		float fy = playerpos.y - enemypos.y;
		// A hit needs the player within 0.2 on both axes. The player is then knocked away from the
		// boss at twice shot_pow horizontally and 6 upward.
		if (dx <= 0.2f&&fy <= 0.2f&&dx >= -0.2f&&fy >= -0.2f) {
				SoundManager.Instance.PlaySE (15);
				
			player.SendMessage("Blink");
				player.rigidbody2D.velocity=new Vector2(Mathf.Sign(dx)*2*shot_pow,6);
				
				
				
			}
		}
	}

	void move_choice(){
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Vector2 playerpos = player.transform.position;
		Vector2 enemypos = gameObject.transform.position;
		dx =playerpos.x - enemypos.x;
		timer = 0;
		move=false;
		animator.SetTrigger("run");
		// The player's side decides the choice sent: dx < 0 sends "right_run", dx > 0 sends
		// "left_run", and dx = 0 sends nothing.
		if(dx < 0){
			gameObject.SendMessage("choice" ,"right_run");
		}else if(dx > 0){
			gameObject.SendMessage("choice" ,"left_run");
		}
		
	}
	void Blink(){
		Enemy_p p=gameObject.GetComponent<Enemy_p>();
		// On the last hit (max = 1), the Enemy_p point and voltage are set to their maxima before
		// the count reaches 0.
		if (max==1){
			p.point=p.point_MAX;
			p.voltage=p.voltage_MAX;
		}else if (max<1){
			p.point=0;
			p.voltage=0;
		}
		max--;

		f=f-ff;


		

	}	
	public IEnumerator link()
	{

		Damage=true;
		SoundManager.Instance.PlayVoice (15);
	    animator.SetTrigger("damage");
		yield return new WaitForSeconds(0.05f);
		gameObject.tag = "Ground";

		// The boss blinks every 0.05 s until the ground casts report grounded, and only then is
		// the collider disabled.
		while (!grounded) {
			yield return new WaitForSeconds(0.05f);
			renderer.enabled=!renderer.enabled;}
		GetComponent<BoxCollider2D>().enabled=false;
		animator.SetTrigger ("down");
		// This makes blink × 20 toggles at 0.05 s each, so blink = 2 gives 40 toggles over 2 s.
		for(int i=0; this.blink *20>i; i++)
		{
			renderer.enabled=!renderer.enabled;

			yield return new WaitForSeconds(0.05f);
		}
		renderer.enabled=true;
		if (Enemy_Spawn==false) {
			GameObject GOC=GameObject.Find("Canvas_UI_score(Clone)");
			UI_stage GOCf=GOC.GetComponent<UI_stage>();
			float gf=GOCf.f;
			// The stored value is 100 minus f rounded up, so f = 37.2 stores 62.
			int gi=100-Mathf.CeilToInt(gf);
			
			PlayerPrefs.SetInt ("mission3",gi);
			GOCf.destroy();
			
		}else{
			Destroy(gameObject);
		}
	}

}
