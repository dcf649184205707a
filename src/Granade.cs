/*
 * Once anything touches the grenade, it waits rimit seconds, spawns the explotion effect just
 * below itself and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Granade : MonoBehaviour {
	
	public float rimit;
	string tag_name;//タグ
	public GameObject explotion; // 爆破エフェクト

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D (Collision2D coll){
		
		tag_name = coll.gameObject.tag;		//接触しているオブジェクトのタグを保存
		
		if (tag_name != "Object" || tag_name != "Ground") {
			StartCoroutine ("blink");
		}
		
	} 
	
	/// <summary>
	/// Each collision starts its own countdown, and the first one to finish destroys the object.
	/// </summary>
	IEnumerator blink(){
		yield return new WaitForSeconds(rimit);

		Instantiate(explotion, new Vector2(transform.position.x, transform.position.y-0.1f), Quaternion.identity);
		Destroy(this.gameObject);
	}
}
