/*
 * Hit object whose targets depend on pbj_tag: "Enemy" hits enemies, "Player" hits players and "Ex"
 * hits both. A hit launches the target upward at shock speed, calls its Blink and starts link,
 * which spawns the explosion a little below and destroys this object when deth is set. Objects are
 * launched too when gravity acts on them.
 */
using UnityEngine;
using System.Collections;

public class bullet_shock : MonoBehaviour {
	public float shock;		// 踏みつける度の跳ね返る力
	public bool ground; //地面で爆発する
	public bool deth = true;
	public GameObject explotion;//爆発の効果
	public string pbj_tag;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnTriggerEnter2D(Collider2D col){
		// When ground is set, Ground contact ends the object and skips all other checks; otherwise
		// Ground reaches the else branch, matches none of its tags and is ignored.
		if(col.gameObject.tag=="Ground" && ground){
			StartCoroutine("link");
		}else{
			if(pbj_tag == "Enemy" || pbj_tag == "Ex"){
				if(col.gameObject.tag =="Enemy"){
					// Only enemies affected by gravity are launched; the Blink message is sent
					// either way.
					if(col.gameObject.rigidbody2D.gravityScale != 0){
						col.gameObject.rigidbody2D.velocity = Vector2.up*shock;
					}
					col.gameObject.SendMessage("Blink");
					
					StartCoroutine("link");
				}
			}
			if(pbj_tag == "Player" || pbj_tag == "Ex"){
				if(col.gameObject.tag =="Player"){
					Player Pla = col.gameObject.GetComponent<Player>();
					//ローリングしてない間
					if(!Pla.rolling && !Pla.muteki){
						col.gameObject.rigidbody2D.velocity = Vector2.up*shock;
						//スタックする
						Pla.Blink();
						StartCoroutine("link");
					}
				}
			}
			if(col.gameObject.tag =="Object"){
			   		if(col.gameObject.rigidbody2D.gravityScale != 0){
							col.gameObject.rigidbody2D.velocity = Vector2.up*shock;
					}
			StartCoroutine("link");
			}
		}
		
	}
	public IEnumerator link(){
		// Even this short wait moves the explosion and destruction to a later frame.
		yield return new WaitForSeconds(0.000000001f);
		if(explotion != null){Instantiate(explotion, 
			                                      new Vector2(transform.position.x, transform.position.y-0.05f), 
			                                      Quaternion.identity);}
			if(deth){
			Destroy (gameObject);
			}
		}
}
