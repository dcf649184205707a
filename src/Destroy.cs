using UnityEngine;

public class Destroy : MonoBehaviour {
	public GameObject explotion;
	float timer;
	public float time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer+=Time.deltaTime;
		if(timer>(time)){
			if(explotion!=null){
			Instantiate (explotion, new Vector2 (transform.position.x, transform.position.y-0.05f), Quaternion.identity);
			}
					Destroy(gameObject);
		}
	}
}
