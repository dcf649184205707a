/*
 * Effect destroyed when its animation calls OnAnimationFinish; on each frame after rimit seconds
 * it spawns obj at its own position.
 */
using UnityEngine;

public class effect : MonoBehaviour {
	private float timer;
	public float rimit;
	public GameObject obj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if(timer > rimit){
			if(obj != null){
				Debug.Log(obj);
				Instantiate(obj, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
			}
		}
	
	}
	void OnAnimationFinish(){
		Destroy (gameObject);
	}
}
