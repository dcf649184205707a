/*
 * Moves a bullet x units per physics step, vertically when up is set, and destroys it once no
 * camera sees it unless invisible is set.
 */
using UnityEngine;

public class bullet_A : MonoBehaviour {
	//移動スピード
	public float x;
	public bool up;
	public bool invisible;
	//立ち上がり
	void Start () {
		//角度が０じゃなかったら
		if(transform.rotation.z != 0){
			up = true;
		}
		if(transform.rotation.y >0){
			x = -x;
		}
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(!up){
			Vector2 pos = transform.localPosition;
			pos.x += x;
			transform.localPosition = pos;
		}else{
			Vector2 pos = transform.localPosition;
			pos.y += x;
			transform.localPosition = pos;
		}
	}
	//画面アウトで消滅
	void OnBecameInvisible(){
		if(!invisible){
			Destroy (gameObject);
		}
	}
}
