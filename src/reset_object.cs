using UnityEngine;

public class reset_object : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("mission1", 0);
		PlayerPrefs.SetInt ("mission2", 0);
		PlayerPrefs.SetInt ("mission3", 0);
		PlayerPrefs.SetInt ("score_now", 0);
		PlayerPrefs.SetInt ("Take", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
