using UnityEngine;
using UnityEngine.UI;

public class UI_pop : MonoBehaviour {
	public Text text;

	float f = 0;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		f += 0.01f;
		text.rectTransform.localPosition = new Vector2(0, f);
	}
}
