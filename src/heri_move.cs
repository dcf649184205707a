/*
 * Flying enemy that every think seconds pushes itself toward the player sideways and toward a
 * height above them, and its sprite darkens with each hit. When the hit count runs out it falls
 * and switches on its voltage_area child. On its next collision with anything but a player bullet,
 * it drops item and bomb, counts mission3 and removes itself.
 */
using UnityEngine;

public class heri_move : MonoBehaviour {

	public float spd;
	public float spdy;
	public float spdM;
	private bool Damage;
	protected Animator animator;
	private Vector3 scale;
	public bool move;
	SpriteRenderer renderer;
	private float fc=1f;
	private float ff;
	private GameObject player;
	public float dis;
	public float dis2;
	private float timer;
	public float think;
	public int  max;
	public GameObject item;
	public float item_shock=2f;
	public GameObject bomb;
	public bool mission3;
	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer> ();
		// The float cast avoids integer division: max 4 gives ff 0.25, so fc steps 1, 0.75, 0.5,
		// 0.25, 0.
		ff = 1 / (float)max;
		animator = GetComponent<Animator>();
		scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.color = new Color (fc, fc, fc,1);
		player = GameObject.FindGameObjectWithTag ("Player");
		Vector2 V = player.transform.position;
		Vector2 V2 = gameObject.transform.position;
		float target = V.x - V2.x;
		float target2 = V.y - V2.y;
		timer += Time.deltaTime;
		if (timer > think) {
			float target3=Random.value;

			// About 90% of decisions chase sideways, and only when the player is more than dis
			// away; facing uses scale.x of ±1.2.
			if (target3>0.1f)
			{
				if (target > dis) {
					rigidbody2D.AddForce (Vector2.right * spd);
					scale.x = 1.2f;
				} else if (target < -dis) { 
					rigidbody2D.AddForce (Vector2.right * -spd);
					scale.x = -1.2f;
				}
			}

			// Holds station dis2 above the player. With dis2 1, a player 0.5 below gives target2
			// -0.5, which is above -1, so it pushes up.
			if (target2 > -dis2) {
				rigidbody2D.AddForce (Vector2.up * spdy*0.2f);
			} else if (target2 < -dis2) {
				rigidbody2D.AddForce (Vector2.up * -spdy*0.2f);
			}
			Run_all ();	
			timer = 0;
		}

		if (Damage) {
			transform.Rotate (0, 0, 5f);
		} else if (move) {
			transform.rotation = Quaternion.Euler (0, 0, 0);
		} else { 
			transform.rotation = Quaternion.Euler (0, 0, 0);
		}
		transform.localScale = scale;
	}

	public void Run_all(){
		if (Mathf.Abs (rigidbody2D.velocity.x) >spdM) {  
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x)* spdM, rigidbody2D.velocity.y);}
	}

	private void Blink()
	{
		Enemy_p enemy = gameObject.GetComponent <Enemy_p>();  
		// The last hit fills only point and leaves voltage unchanged.
		if (max == 1) {		
			enemy.point = enemy.point_MAX;  
		} else if (max < 1) {
			enemy.point = 0;
			enemy.voltage = 0;
		}

		max--;
		if (max < 1) {
			if(!Damage){
				Damage = true;
				gameObject.rigidbody2D.velocity = (new Vector2 (0, -2));
				// FindChild searches direct children by name; the area's renderer and collider
				// switch on only at defeat.
				var voltage_area = gameObject.transform.FindChild("voltage_area").gameObject;
				voltage_area.renderer.enabled=true;
				voltage_area.GetComponent<CircleCollider2D>().enabled = true;
			}
		}

		fc = fc-ff;
	}

	void OnCollisionEnter2D(Collision2D col)
	{
		if (Damage) {
			Debug.Log(col.gameObject.tag);
			if(col.gameObject.tag!="Bullet_p"){
				if(item!=null)
				{
					var S = Instantiate (item, new Vector2 (transform.position.x, transform.position.y + 0.1f), Quaternion.identity) as GameObject;
					S.rigidbody2D.velocity = new Vector2(0,item_shock);
				}
				Instantiate (bomb, new Vector2 (transform.position.x, transform.position.y-0.2f), Quaternion.identity);
				if(mission3)
				{
					int get = PlayerPrefs.GetInt ("mission3",0);
					PlayerPrefs.SetInt ("mission3",get+=1);

				}
				Destroy (gameObject);
			}
		}
	}
}
