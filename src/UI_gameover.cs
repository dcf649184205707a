/*
 * Slows time to half speed. After the delay it clears the stage scores, the mission counters and
 * Take, restores normal speed and returns to the title scene.
 */
using UnityEngine;
using System.Collections;

public class UI_gameover : MonoBehaviour {

	public int stage_Langth;
	public string stage_Name;
	public int stage_num;
	// Use this for initialization
	void Start () {
		Time.timeScale = 0.5f;
		StartCoroutine ("to_title");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	IEnumerator to_title(){
		// WaitForSeconds uses scaled time, so at timeScale 0.5 this takes about 7 real seconds.
		yield return new WaitForSeconds (3.5f);
		Debug.Log ("Ranking_" + stage_num);
		for (int i = 0; i <= stage_Langth; i++) {
			PlayerPrefs.SetInt (stage_Name +(i+1), 0);
		}
		PlayerPrefs.SetInt ("mission1", 0);
		PlayerPrefs.SetInt ("mission2", 0);
		PlayerPrefs.SetInt ("mission3", 0);
		PlayerPrefs.SetInt ("Take", 0);
		Time.timeScale = 1f;
		Application.LoadLevel ("title");
	}
}
