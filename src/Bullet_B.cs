using UnityEngine;

public class Bullet_B : MonoBehaviour {

	// Use this for initialization
	bool on;
	public float x;
	public float y;
	public bool up;
	void Start () {
		if (transform.rotation.z != 0) {
			up = true;

				} else if (transform.rotation.y > 0f) 
						x *= -1;
		if (!up) 
				gameObject.rigidbody2D.velocity = new Vector2 (x, y);
		else
			gameObject.rigidbody2D.velocity = new Vector2 (0.1f*y, x);
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnBecameInvisible(){
		Destroy (gameObject);
	}
}
