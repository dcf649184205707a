/*
 * Acts as a one-shot spawner. On its first Update it fires tama pairs of bullet copies in a fan
 * that is mirrored about the firing axis, gives each copy its own bullet_up player, and then
 * destroys itself. Start picks the axis from the object's rotation.
 */
using UnityEngine;

public class Bullet_D : MonoBehaviour {
	public float x;
	public float y;
	public bool up;
	public GameObject bullet;
	GameObject player;
	public float kakudo;
	public int tama;
	float yy;
	// Use this for initialization
	void Start () {
		if ((transform.rotation.z)!=0) {
			up=true;
		}
		else if ((transform.rotation.y)>0) {
			// This is checked only when there is no z rotation, so a y-rotated spawner reverses
			// the sign of x.
			x=-x;
		}
	}
	
	// Update is called once per frame
	void Update () {
		bullet_up bu=gameObject.GetComponent<bullet_up>();
		if (up==false) {

			for(int i=0;i<tama;i++){
				GameObject bullett=Instantiate(bullet,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;
				bullet_up b=bullett.GetComponent<bullet_up>();
				b.player=bu.player;

				Debug.Log ("shotgun1" + y);
				bullett.rigidbody2D.velocity=new Vector2(x,y);

				bullett=Instantiate(bullet,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;
				b=bullett.GetComponent<bullet_up>();
				b.player=bu.player;
				bullett.rigidbody2D.velocity=new Vector2(x,-y);

				// Each pair opens wider. With y = 0 and kakudo = 1, the pairs go out at
				// (x,0)/(x,-0), then (x,1)/(x,-1), and so on.
				y+=kakudo;
			}
		}
		else {
			for(int i=0;i<tama;i++){
				GameObject bullett=Instantiate(bullet,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;
				bullet_up b=bullett.GetComponent<bullet_up>();
				b.player=bu.player;

				Debug.Log ("shotgun1" + y);
				bullett.rigidbody2D.velocity=new Vector2(y,x);

				 bullett=Instantiate(bullet,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;
				 b=bullett.GetComponent<bullet_up>();
				b.player=bu.player;
				bullett.rigidbody2D.velocity=new Vector2(-y,x);



				y+=kakudo;
		}
		}
		// Because the spawner is destroyed in the same frame, the fan is fired only once.
		Destroy(gameObject);
	}
}
