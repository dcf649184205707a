/*
 * Pulses the sprite between white and red. Every ff seconds it steps the green and blue channels
 * (ts) by 0.1.
 */
using UnityEngine;

public class Blink_red : MonoBehaviour {
	public float ts=1f;
	private SpriteRenderer renderer;
	private float timer;
	public float ff;
	public bool on;
	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.color = new Color (1, ts, ts,1);
		timer += Time.deltaTime;
		 if (timer > ff) {
			link();
		}
	}

	public void link(){
		// Direction flips only near the ends, so ts sweeps 1, 0.9 … 0.1 and back.
		if (ts >= 0.9f) {
			on = true;} 
		else if (ts <= 0.1f) {
			on =false;}

		if (on) {
			ts -=0.1f;
		}else if(!on)
			{
			ts +=0.1f;
			}

		timer = 0;
	}
}
