/*
 * Performs an enemy's attacks when messaged: Shot spawns a bullet aimed by the sit and up animator
 * flags and the facing side, Bomb starts the throw animation and stores the offset and speed that
 * Bomb_throw uses later, and move_end clears the flags and move. Facing comes from localScale read
 * once in Start, so later flips of the scale are not seen.
 */
using UnityEngine;

public class Enemy_move : MonoBehaviour {
	public GameObject bullet; // プレハブ弾１
	public GameObject bullet2; // プレハブ弾２

	protected Animator animator;

	private bool grounded = false; // 地面に接しているか
	public LayerMask groundlayer;
	public bool move;
	public bool to_move;
	private GameObject S;
	public float b;
	private float timerb;
	private float xx;
	private float yy;
	private float bb;
	private Vector3 scale;
	private void Start () {
		animator = GetComponent<Animator>();
		scale = transform.localScale;

	}
	private void Update () {

	}
	private void Shot () {
		float x =0f;
		float y =0f;
		if(animator.GetBool("sit")){
			x = 0.05f;
			y = -0.05f;
		} else if(scale.x > 0f) {
			x = 0.05f;
			y = 0.05f;
		} else if(scale.x < 0f) {
			x = -0.05f;
			y = 0.05f;
		}
		S = Instantiate(bullet, new Vector2(transform.position.x + x, transform.position.y + y), Quaternion.identity) as GameObject;
		S.name = S.name.Replace ("(Clone)", string.Empty);
		bullet_A B = S.GetComponent<bullet_A>();
		// The prefab speed is taken as the rightward value and negated when facing left, so 0.1
		// becomes -0.1; with up set the bullet moves vertically instead.
		float ru = B.x;
		if(animator.GetBool("up")){
			B.up =true;
		} else if(scale.x > 0f) {
			B.x = ru;
		} else if(scale.x < 0f) {
			B.x = -ru;
		}
	}
	private void move_on(){
	}
	private void Bomb(){
		animator.SetBool("sit", true);
		animator.SetBool("throw", true);
		// With scale.x exactly 0 neither branch runs and the previous offsets and speed remain.
		if(scale.x > 0f) {
			xx = 0.05f;
			yy = 0.05f;
			bb = b;
		} else if(scale.x < 0f) {
			xx = -0.05f;
			yy = 0.05f;
			bb = -b;
		}
	}
	//弾の終了
	private void move_end(){
		//弾を発射するアニメーションを終了して
		animator.SetBool("sit", false);
		animator.SetBool("throw", false);
		
		//動けるようにする
		move =false;
	}
	public void Bomb_throw (){
		S = Instantiate(bullet2, new Vector2(transform.position.x + xx, transform.position.y + yy), Quaternion.identity) as GameObject;
		S.name = S.name.Replace ("(Clone)", string.Empty);
		S.rigidbody2D.velocity = new Vector2(bb, 2.5f);
	}
}
