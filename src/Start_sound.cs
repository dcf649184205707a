/*
 * Plays sound effect s once at start and toggles enabled with on-screen visibility.
 */
using UnityEngine;

public class Start_sound : MonoBehaviour {
	public int s;
	// Use this for initialization
	void Start () {
		SoundManager.Instance.PlaySE (s);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnBecameInvisible(){
		enabled = false;
	}
	
	void OnBecameVisible(){
		enabled = true;
	}
}
