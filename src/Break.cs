/*
 * Burst spawner. On start it launches obj_int copies of obj from near its position, one every
 * space seconds. It destroys itself once rimit seconds have passed, which also ends any spawning
 * still in progress.
 */
using UnityEngine;
using System.Collections;

public class Break : MonoBehaviour {

	// Use this for initialization
	public GameObject obj;
	public int obj_int;
	public float x;
	public float y;
	public GameObject player;
	private float timer;
	public float rimit;
	public float space;
	void Start () {
		explotion ();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer > rimit) {
			Destroy(gameObject);
				}
	}

	void explotion(){
		StartCoroutine ("link");
	}

	public IEnumerator link()
	{
		Debug.Log ("break");
		for (int i=0; i< obj_int; i++) {	
						float target = Random.Range (0.3f, 1);
						// Integer Random.Range excludes the upper bound, so target2 is 1, 2 or 3.
						// These give straight up, up-right or up-left, each scaled by target (0.3
						// to 1).
						int  target2 = Random.Range (1, 4);	
						GameObject	S = Instantiate (obj, new Vector2(transform.position.x + Random.Range (-0.05f, 0.05f), transform.position.y + Random.Range (-0.2f, 0.2f)), Quaternion.identity) as GameObject;
						if (target2 == 1) {
								S.rigidbody2D.velocity = new Vector2(0, y * target);
						} else if (target2 == 2) {
								S.rigidbody2D.velocity = new Vector2(x * target, y * target);	
						} else if (target2 == 3) {
								S.rigidbody2D.velocity = new Vector2(-x * target, y * target);		
						}
						yield return new WaitForSeconds(space);	
				} 
	}
}
