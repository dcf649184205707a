/*
 * Once 0.05 seconds have passed since start, the renderer is toggled every frame, so the object
 * flickers.
 */
using UnityEngine;

public class blink : MonoBehaviour {
	private float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > 0.05f){
			renderer.enabled = !renderer.enabled;
		}
	
	}
}
