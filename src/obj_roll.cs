/*
 * On trigger contact it leaves obj at its position and disappears. With obj_crash set it stops on
 * the Enemy, Player, Ground or Object tags, and otherwise only on Object.
 */
using UnityEngine;

public class obj_roll : MonoBehaviour {

	// Use this for initialization
	public GameObject obj;
	public  float add_f;
	public LayerMask groundlayer;
	public bool obj_crash;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (obj_crash) {
						if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Player" || col.gameObject.tag == "Ground" || col.gameObject.tag == "Object") {		
								Instantiate (obj, transform.position, Quaternion.identity);
								Destroy (gameObject);
						}
				}
		else	if (col.gameObject.tag == "Object") {		
			Instantiate (obj, transform.position, Quaternion.identity);
			Destroy (gameObject);
		}
	}
}
