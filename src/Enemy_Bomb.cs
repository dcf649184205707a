/*
 * Move sets the throw animation flags and, by the facing side, the offset xx, yy and the sideways
 * speed bb (b) with which Bomb_throw spawns a bomb prefab at an upward speed of 2.5.
 */
using UnityEngine;

public class Enemy_Bomb : MonoBehaviour {
	public GameObject bullet2; // プレハブ弾２
	public float b; // 投げる速さ

	protected Animator animator;

	private bool grounded = false; // 地面に接しているか
	private float xx;
	private float yy;
	private float bb;
	private GameObject S;

	private float timer;

	private void Start () {
		animator = GetComponent<Animator>();
	}
	private void Update () {

	}
	public void Move(){
		animator.SetBool("sit", true);
		animator.SetBool("throw", true);
		float s = Mathf.Sign(transform.localScale.x); // 向き
		xx = 0.05f * s;
		yy = 0.05f;
		bb = b * s;
		
	}
	//弾の終了
	private void move_end(){
		//弾を発射するアニメーションを終了して

		animator.SetBool("sit", false);
		animator.SetBool("throw", false);
		
		// Clearing move relies on an Enemy_A component on the same object.
		Enemy_A Ene = gameObject.GetComponent<Enemy_A>();
		
		timer = 0;
		Ene.move = false;
	}
	public void Bomb_throw (){
		S = Instantiate(bullet2, new Vector2(transform.position.x + xx, transform.position.y + yy), Quaternion.identity) as GameObject;
		// Strips the "(Clone)" suffix Unity adds, so the bomb keeps the prefab's name.
		S.name = S.name.Replace ("(Clone)", string.Empty);
		S.rigidbody2D.velocity = new Vector2(bb, 2.5f);
	}
}
