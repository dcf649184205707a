/*
 * Enemy projectile that, on touching a player who is not rolling, launches the player upward at
 * shock speed, calls the player's Blink and destroys itself. Rolling players are passed through;
 * any Ground or Object destroys it.
 */
using UnityEngine;

public class bullet_E : MonoBehaviour {
	public float shock;		// 踏みつける度の跳ね返る力
	public bool ground; //地面で爆発する
	public GameObject explotion;//爆発の効果
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag=="Player") {
			Player Pla = coll.gameObject.GetComponent<Player>();
			//ローリングしてない間
			if(!Pla.rolling){
				coll.gameObject.rigidbody2D.velocity = Vector2.up*shock;
				//スタックする
				Pla.Blink();
				Destroy (gameObject);
			}
		}
		if(coll.gameObject.tag=="Ground" || coll.gameObject.tag=="Object") {
			Destroy (gameObject);
		}
	}
}
