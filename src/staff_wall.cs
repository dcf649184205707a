/*
 * Wall that reacts to player contact: normally it loads another scene after one second; with
 * time_hard it runs the game at triple speed until the player leaves.
 */
using UnityEngine;
using System.Collections;

public class staff_wall : MonoBehaviour {
	private string str;
	public bool time_hard;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D col){
		//プレイヤーを感知したら
		if(col.gameObject.tag == "Player"){
			if(!time_hard){
				StartCoroutine("mes_change");
			}else{
				Timehard();
			}
		}

	}
	void OnCollisionExit2D(Collision2D col){
		//プレイヤーを感知したら
		if(col.gameObject.tag == "Player"){
			// Leaving always restores normal time scale, also in the scene-change mode.
			Timenormal();
		}
	}
	//1秒止まってシーン遷移する
	private IEnumerator mes_change(){
		yield return new WaitForSeconds(1.0f);
		sen_change ();
	}
	public void sen_change(){
		str = Application.loadedLevelName;
		// The target is the first nine characters of the current scene name; Substring throws when
		// the name is shorter than nine characters.
		Debug.Log(str.Substring(0,9));
		Application.LoadLevel(str.Substring(0,9));
	}
	private void Timehard(){
		Time.timeScale = 3.0f;
	}
	private void Timenormal(){
		Time.timeScale = 1.0f;	
	}
}
