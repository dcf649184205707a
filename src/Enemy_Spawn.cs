/*
 * Spawns one enemy at its own position whenever the last one it made is gone, on is set and the
 * spawn condition holds, waiting rimit seconds between spawns. When dis is nonzero, spawn is
 * recomputed each frame from the player's offset: inside a dis by disy box normally, outside it
 * when reverse is set. With camera_on, entering a Ground or Object trigger switches spawning off
 * until that same object is left.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Spawn : MonoBehaviour {
	private GameObject player;
	public GameObject Enemy;//出したい敵
	public GameObject[] Enemys;//出したい敵
	public bool spawn;
	private GameObject S;
	public bool on;
	public bool camera_on;
	public bool destroy;
	public bool reverse;
	public float dis;
	public float disy;
	private float timer;
	public float rimit;
	private GameObject g;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		//プレイヤーと敵の距離
		if(dis != 0){
			player = GameObject.FindGameObjectWithTag("Player");
			Vector2 playerpos = player.transform.position;
			Vector2 enemypos = gameObject.transform.position;
			float x =  playerpos.x - enemypos.x;
			float y =  playerpos.y - enemypos.y;
			if(!reverse){
				if(dis > x && -dis < x && disy > y && -disy < y){
					spawn = true;
				}else{
					spawn = false;
				}

			}else{
				if(dis < x  || -dis > x || disy < y || -disy > y){
					spawn = true;
				}else{
					spawn = false;
				}
			}

		}
		//もし敵がいなかったら
		if(S==null && spawn && on){
			timer += Time.deltaTime;
			if(rimit == 0 || timer > rimit){
				//配列に入れてなかったら
				if(Enemys.Length == 0){
					S = Instantiate(Enemy, new Vector2(transform.position.x, transform.position.y), Quaternion.identity) as GameObject;
					//配列に入っていたら
				}else{
					// Integer Random.Range excludes the maximum, so any index from 0 to Length-1
					// can be picked.
					int su = UnityEngine.Random.Range(0,Enemys.Length);
					S = Instantiate(Enemys[su], new Vector2(transform.position.x, transform.position.y), Quaternion.identity) as GameObject;
				}

				//destroyにチェックを入れていたら消滅
				if(destroy){Destroy (gameObject);}
				timer=0;
			}

		}
	}
	private void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag =="Ground" && camera_on){
			// g remembers which collider switched spawning off, so leaving a different object does
			// not switch it back on.
			g = col.gameObject;
			on=false;
			StartCoroutine("link");
		}
		if(col.gameObject.tag =="Object" && camera_on){
			g = col.gameObject;
			on=false;
			StartCoroutine("link");
		}
	}
	private void OnTriggerExit2D(Collider2D col){
		if(col.gameObject.tag =="Ground" && camera_on && g == col.gameObject){
			on=true;
			g=null;
		}
		if(col.gameObject.tag =="Object" && camera_on && g == col.gameObject){
			on=true;
			g=null;
		}
	}
	public IEnumerator link(){
		yield return new WaitForSeconds(0.05f);
		if(g != null){on = false;}
	}

}
