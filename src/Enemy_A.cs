/*
 * Ground enemy with physics movement, shooting, kicking, bomb throwing and a hit-counted defeat.
 * Enemy_AI_A sends its actions by name, and each action first checks Damage and move so nothing
 * starts while it is hurt or busy. FixedUpdate refreshes grounded and applies the facing stored in
 * scale. Blink counts hits against max, and the link coroutine plays the fall, the flicker and the
 * removal. Shot, kick and Bomb share one timer, with bullet_time as the cooldown.
 */
using UnityEngine;
using System.Collections;

public class Enemy_A : MonoBehaviour {

	public float spd;
	public float spdM;
	public float jump;
	public float wait;
	private bool Damage;
	public GameObject bullet;
	public GameObject bullet2;
	public float bullet_time;
	protected Animator animator;
	private bool grounded;
	public LayerMask groundlayer;
	private Vector3 scale;
	public bool move;
	private GameObject S;
	private float timer;
	public float b;
	private float timerb;
	private float xx;
	private float yy;
	private float bb;
	public int blink;
	public int max;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent< Animator> ();
		scale = transform.localScale; 
	}


	void FixedUpdate(){
		// Grounded when either short segment near the pivot touches groundlayer; the second
		// segment starts slightly above the pivot.
		bool left = Physics2D.Linecast (transform.position - transform.up * 0.05f, transform.position - transform.up * 0.15f, groundlayer);
		bool right = Physics2D.Linecast (transform.position - transform.up * -0.05f, transform.position - transform.up * 0.15f, groundlayer);
		if (left||right) {		
			grounded = true;} 
		else {
			grounded =false;}
		
		// A defeated enemy spins 30 degrees per physics step while airborne and is held upright
		// otherwise.
		if (Damage &&!grounded) { 
			transform.Rotate (0, 0, 30f);
		} else if (move) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
		} else { 
			transform.rotation = Quaternion.Euler (0, 0, 0);
		}
		// Reapplied every step so the facing chosen in Run_left or Run_right (scale.x of -1 or 1)
		// takes effect.
		transform.localScale = scale;
	}

	void Run_left () {	
			if (!Damage && !move) {
			GetComponent<BoxCollider2D> ().enabled = true;
			rigidbody2D.AddForce (Vector2.right * -spd);
			scale.x = -1;
			Run_all ();
			}
	}
	public void Run_right () {
		if (!Damage && !move) {
			GetComponent<BoxCollider2D> ().enabled = true;
			rigidbody2D.AddForce (Vector2.right * spd);
			scale.x = 1;
			Run_all();	
		}
	}

	public void Run_all (){
		// Caps horizontal speed at spdM and keeps its direction: velocity.x of -5 with spdM 2
		// becomes -2.
		if (Mathf.Abs (rigidbody2D.velocity.x) >spdM) {  
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x)* spdM, rigidbody2D.velocity.y);}
	}

	private void sit(){
		if (!Damage && !move) { 
				GetComponent<Animator> ().SetBool ("sit", true);
				GetComponent<BoxCollider2D> ().enabled = false;
				// move blocks running and attacks until move_off or move_end clears it.
				move = true;
				}
		}


	private void Shot()
	{
		if (!Damage && !move) { 
			timer += Time.deltaTime;
			if (timer >= bullet_time && !move) {
				float x=0f;
				float y=0f;
				// A crouched shot comes out low at (0.05, -0.05) whatever the facing. Standing
				// shots come out 0.05 up, on the facing side.
				if(animator.GetBool("sit"))
				{
					x=0.05f;y=-0.05f;
				}
				else if(scale.x>0)
				{x=0.05f;y=0.05f;}
				else if( scale.x<0)
					{x=-0.05f;y=0.05f;}
			S = Instantiate (bullet, new Vector2 (transform.position.x + x, transform.position.y + y), Quaternion.identity) as GameObject;
			S.name = S.name.Replace ("(Clone)", string.Empty);
			// A 1 degree yaw makes rotation.y positive, which Bullet_B reads to reverse its x
			// speed.
			if (scale.x > 0) {S.transform.Rotate (0, 0, 0);} else if (scale.x < 0) {S.transform.Rotate (0, 1f, 0);}
			timer = 0;
				}
			}	
	}

	private void move_off(){
		move = false;
	}
	
	private void stand(){
		GetComponent<BoxCollider2D> ().enabled = true;
		GetComponent<Animator> ().SetBool ("sit", false);
	}

	private void kick(){
		if (!Damage && !move ) {
			timer += Time.deltaTime;
			if (timer >= bullet_time) {
						GetComponent<Animator> ().SetBool ("kick", true);
				}
			}
	}
	
	private void standing(){
		GetComponent<Animator> ().SetBool ("stand", true);
	}
	private void kick_off(){
		GetComponent<Animator> ().SetBool ("kick", false);
		timer = 0;
	}

	private void kick_throw(){
		timer = 0;
		// Integer range gives 1 or 2, so bullet2 and bullet are each picked half the time. If
		// scale.x is zero, xx, yy and bb keep their old values.
		int target = Random.Range (1, 3);
		if (scale.x > 0) {
			xx = 0.2f;
			yy = 0.05f;
			bb = b;	
				} else if (scale.x < 0) {
						xx = -0.2f;
						yy = 0.05f;
						bb = -b;
				}
		if (target == 1) {S = Instantiate (bullet2, new Vector2 (transform.position.x + xx, transform.position.y + yy), Quaternion.identity) as GameObject;}
		else{S = Instantiate (bullet, new Vector2 (transform.position.x + xx, transform.position.y + yy), Quaternion.identity) as GameObject;}
		S.name = S.name.Replace ("(Clone)", string.Empty);
		S.rigidbody2D.velocity = new Vector2 (bb, 3f);			
		}
	
	private void Bomb(){
		if (!Damage && !move) { 
			timer += Time.deltaTime;
			// Only prepares the throw. Bomb_throw later fires bullet2 with the stored offset and
			// speed, and move_end resets the timer and frees movement.
			if (timer >= bullet_time) {
				move = true;
				animator.SetBool("sit", true);
				animator.SetBool("throw",true);
				if (scale.x > 0) {
					xx = 0.05f;
					yy = 0.05f;
					bb = b;	
					} else if (scale.x < 0) {
					xx = -0.05f;
					yy = 0.05f;
					bb = -b;
				}
			}
		}
	}

	private void move_end(){
		animator.SetBool ("sit", false);
		animator.SetBool ("throw", false);
		timer = 0;
		move = false;
	}

	public void Bomb_throw(){
		S = Instantiate (bullet2, new Vector2 (transform.position.x + xx, transform.position.y + yy), Quaternion.identity) as GameObject;
		S.name = S.name.Replace ("(Clone)", string.Empty);
		S.rigidbody2D.velocity = new Vector2 (bb, 2.5f);	
	}

	void Jump()
	{
		if (!Damage && grounded) {
						Vector2 v = rigidbody2D.velocity;
						v.y = jump;
						rigidbody2D.velocity = v;
				}		
	}

	private void Blink()
	{
		Enemy_p enemy = gameObject.GetComponent <Enemy_p>();  

		// max counts the remaining hits. The last one (max 1) fills Enemy_p's point and voltage to
		// their maximums, and later hits zero them.
		if (max == 1) {
			enemy.point = enemy.point_MAX;  
			enemy.voltage = enemy.voltage_MAX;
		} else if (max < 1) {
			enemy.point = 0;
			enemy.voltage = 0;
		}
		max--;
		if (max < 1) {
			animator.SetBool("damage",true);
			// The Damage guard starts the defeat coroutine only once, even if more hits arrive.
			if(!Damage){
				Damage=true;
				StartCoroutine("link");
			}
		}
	}

	public IEnumerator link(){
		SoundManager.Instance.PlayVoice(15);
		yield return new WaitForSeconds (0.05f);
		// From here on, tag checks for "Ground", including this script's OnCollisionEnter2D on
		// other Enemy_A objects, treat this body as ground.
		gameObject.tag = "Ground";
		while (!grounded) {
			yield return new WaitForSeconds (0.05f);
			renderer.enabled = !renderer.enabled;
				}
		animator.SetBool ("down",true);
		GetComponent<BoxCollider2D> ().enabled = false;
		// blink*20 toggles of 0.05 s last blink seconds: blink 3 gives 60 toggles over 3 s before
		// removal.
		for (int i=0; this.blink*20 >i; i++) {
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds (0.05f);
			}
		renderer.enabled = true;
		Damage=false;
		Destroy (gameObject);
		}


	void OnCollisionEnter2D(Collision2D coll) 
	{
		string tag = coll.gameObject.tag;
		
		if (tag == "Ground") 
		{
			// A landing can end the falling loop in link before the linecasts report ground,
			// though FixedUpdate recomputes grounded on its next step.
			if(Damage){grounded=true;}
			
		}
		
	}
}
