/*
 * Debris that spins spd degrees about z each frame and is destroyed once no camera sees it.
 */
using UnityEngine;

public class hahen : MonoBehaviour {
	public float spd;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0,0,spd);
	}
	void OnBecameInvisible(){
		Destroy (gameObject);
	}
}
