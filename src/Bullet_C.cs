using UnityEngine;

public class Bullet_C : MonoBehaviour {
	public float x;
	public float y;
	public bool up;
	// Use this for initialization
	void Start () {
		if ((transform.rotation.z)!=0) {
			up=true;
		}
		if((transform.rotation.y)>0){
			x=-x;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (up==false) {
			gameObject.rigidbody2D.AddForce(new Vector2(x, y));
		}
		else {
			gameObject.rigidbody2D.AddForce(new Vector2(y, x));
		}
	}
	
	void OnBecameInvisible(){
		Destroy(gameObject);
	}



}
