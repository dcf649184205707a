/*
 * Each frame, destroys its object once the Player-tagged object is more than dis away horizontally
 * or disy away vertically from it.
 */
using UnityEngine;

public class Distance_out : MonoBehaviour {
	GameObject target;
	public float dis=5;
	public float disy=5;
	float fx;
	float fy;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Vector2 playerpos = player.transform.position;
		Vector2 enemypos = gameObject.transform.position;
		fx = playerpos.x - enemypos.x;
		fy = playerpos.y - enemypos.y;
		if(dis<fx||-dis>fx||disy<fy||-disy>fy){
			Destroy(gameObject);
		}

	}
}
