/*
 * Fades this sprite in from transparent to opaque, waits 1.5 seconds and then loads the scene
 * named start.
 */
using UnityEngine;
using System.Collections;

public class Surf_rogo : MonoBehaviour {
	private SpriteRenderer renderer;
	public string start = "title";
	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer>();
		go();
	}
	public void go(){
		Debug.Log ("rogo2");
		StartCoroutine("kettei");
	}
	private IEnumerator kettei(){
		float num = 0.0f;
		// num runs from 0 to 10, so alpha rises 0, 0.1, up to 1.0 in 11 steps 0.04 seconds apart,
		// about 0.44 seconds in all.
		while(num < 11.0f){
			float a = num * 0.1f;
			renderer.color = new Color (1,1,1, a);
			Debug.Log (a+ " rogo4 " +num);
			yield return new WaitForSeconds(0.04f);
			num += 1.0f;
		}
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel(start);
	}
}
