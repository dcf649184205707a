using UnityEngine;

public class Frameshower : MonoBehaviour {
	Vector3 scale;
	float timer;
	public float up;
	// Use this for initialization
	void Start () {
		scale=transform.localScale;
		scale.x = 0;
		scale.y = 0;
		transform.localScale = scale;
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		if(timer>up){
		if (scale.x <= 1) {
			scale.x += 0.1f;
			scale.y += 0.1f;
			transform.localScale = scale;
		}
		}
	}
}
