/*
 * Sets the target frame rate to fps every frame, and at Start plays background track msc through
 * the SoundManager singleton unless mute is set, in which case music is stopped.
 */
using UnityEngine;
using System.Collections;

public class FPS : MonoBehaviour {
	public int fps = 60;
	public int msc;
	public bool mute;
	public bool on;
	private bool b;
	// Use this for initialization
	void Start () {
		if(!mute || b){
			SoundManager.Instance.PlayBGM(msc);
			b = true;
		}else if(!b){
			SoundManager.Instance.StopBGM();
		}
	}
	void Awake () {
		Debug.Log ("koukoku_off");
	}
	
	// Update is called once per frame
	void Update () {
		Application.targetFrameRate = fps;
	}
	private IEnumerator WaitForIt(){
		yield return new WaitForSeconds(0.8f);
		Debug.Log("koukoku_off");
	}
}
