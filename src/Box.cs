/*
 * Breakable block. Each player bullet hit while break_on is set counts max down and darkens the
 * sprite by an equal share. Once max reaches zero, Update launches the optional item upward,
 * spawns obj in its place and removes the block.
 */
using UnityEngine;

public class Box : MonoBehaviour {
	SpriteRenderer renderer;
	public  float max=3;
	public GameObject item;
	private float f = 1;
	private float ff;
	public float item_shock=2f;
	public GameObject obj;
	public bool break_on;
	// Use this for initialization
	void Start () {
		renderer = gameObject.GetComponent<SpriteRenderer> ();
		// Darkening step per hit, taken from the starting hit count: max 3 gives ff ≈ 0.333, so f
		// goes 1, 0.667, 0.333, 0.
		ff = 1 / max;
	}
	
	// Update is called once per frame
	void Update () {
		renderer.material.color = new Color (f, f, f,1);
		if (max <= 0) {		
				if(item!=null)
				{
					var S = Instantiate (item, new Vector2 (transform.position.x, transform.position.y + 0.2f), Quaternion.identity) as GameObject;
					S.rigidbody2D.velocity = new Vector2(0,item_shock);
				}
				Instantiate (obj, new Vector2 (transform.position.x, transform.position.y), Quaternion.identity);
				Destroy (gameObject);
				
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Bullet_p" && break_on) {
						Box_point box = gameObject.GetComponent <Box_point> ();
						// The final hit (max still 1) fills the Box_point values to their
						// maximums, and hits after that zero them.
						if (max == 1) {
							box.voltage = box.voltage_MAX;
							box.point = box.point_MAX;
						} else if (max < 1) {
							box.point = 0;
							box.voltage = 0;
						}
						max--;
						f = f - ff;
				}
	}
}
