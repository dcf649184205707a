/*
 * While a player stays in this trigger, it adds 1 voltage to that player's Player_point every ff
 * seconds.
 */
using UnityEngine;

public class bullet_p : MonoBehaviour {
	private float timer;
	public float ff;
	private bool on;
	private bool up;
	private	GameObject coll;
	// Use this for initialization
	void Start () {
	
	}
	void FixedUpdate() {
		if(on){
			timer += Time.deltaTime;
			//オブジェクトが存在したら
			if(timer > ff && coll != null){
				Player_point player_p = coll.GetComponent<Player_point>();
				player_p.Voltage(1);
				link();
				if(up){
					//プレイヤーとの当たり判定の解除
					if(!coll.GetComponent<BoxCollider2D>().enabled){
						on = false;
					}
				}
			}
		}
	}
	private void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Player"){
			if(col.gameObject.transform.position.y < transform.position.y){
				up = true;
			}
			on = true;
			coll = col.gameObject;
		}
	}
	//リンクから離れたらもどす
	private void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag == "Player"){
			on = false;
		}
	}
	public void link(){
		timer = 0;
	}
}
