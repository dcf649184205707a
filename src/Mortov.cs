/*
 * A projectile that spins 3 degrees per frame. On collision it spawns the explotion effect and
 * destroys itself, unless it hit its own side.
 */
using UnityEngine;

public class Mortov : MonoBehaviour {

	public GameObject explotion; // 爆破エフェクト
	string tag_name;	//タグ

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0,0,3);
	}
	void OnCollisionEnter2D(Collision2D coll) {
		tag_name = coll.gameObject.tag;
		// An enemy shot ignores Enemy objects and a player shot ignores the Player; an object with
		// any other tag is never exploded here.
		if (tag_name != "Enemy" && gameObject.tag == "Bullet_e") {	//接触したオブジェクトにEnemyタグを含まない場合、かつ自分が『Bullet_e』タグだった場合

			Instantiate(explotion, new Vector2(transform.position.x, transform.position.y-0.1f), Quaternion.identity);
			Destroy (this.gameObject);
			
		}
		if (tag_name != "Player" && gameObject.tag == "Bullet_p") {	//接触したオブジェクトにPlayerタグを含まない場合、かつ自分が『Bullet_p』タグだった場合

			Instantiate(explotion, new Vector2(transform.position.x, transform.position.y-0.1f), Quaternion.identity);
			Destroy (this.gameObject);
			
		}

	}
}
