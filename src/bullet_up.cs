/*
 * Credits hits to whoever fired: touching an Enemy or Object gives the owner's Player_point the
 * target's voltage and point, and a nonzero pop is sent to this object's own on message. With
 * player unset and explotion set, every player found at Start is credited instead. At Start the
 * sprite turns 180 degrees about y when the owner faces left.
 */
using UnityEngine;

public class bullet_up : MonoBehaviour {
	public GameObject player;
	private GameObject[] players;
	private Vector3 scale;
	public bool explotion;
	// Use this for initialization
	void Start () {
		if(explotion){
		// Players are gathered once here, so players created later are not credited by an
		// explosion.
		players = GameObject.FindGameObjectsWithTag("Player");
		}
		if(player != null){
			scale = player.transform.localScale;
			//画像を反転させる
			if(scale.x < 0f) {     
				scale = transform.localScale;
				transform.Rotate(0,180,0);
			}
		}

	}
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.gameObject.tag == "Enemy"){
			if(player != null){
			Player_point P1 = player.gameObject.GetComponent<Player_point>();
			Enemy_p En_p = col.gameObject.GetComponent<Enemy_p>();
			int po = En_p.point;
			float vo = En_p.voltage;
			P1.Voltage(vo);
			P1.Point(po);
			Debug.Log(" exGCC.Point "+P1.point);
			if(P1.pop != 0){
				SendMessage("on", P1.pop);
			}}else if(explotion && players != null){
				for(int i=0;i<players.Length;i++){
					Player_point P2 = players[i].gameObject.GetComponent<Player_point>();
					Enemy_p En_p = col.gameObject.GetComponent<Enemy_p>();
					int po = En_p.point;
					float vo = En_p.voltage;
					P2.Voltage(vo);
					P2.Point(po);
					if(P2.pop != 0){
						SendMessage("on", P2.pop);
					}
				}}
		}
		if(col.gameObject.tag == "Object"){
			if(player != null){
			Player_point P1 = player.gameObject.GetComponent<Player_point>();
			Box_point B1 = col.gameObject.GetComponent<Box_point>();
			int po1 = B1.point;
			float vo1 = B1.voltage;
			// Only boxes worth points credit the owner or, with no owner, an explotion's players.
			if(B1.point >0){
			P1.Voltage(vo1);
			P1.Point(po1);
			if(P1.pop != 0){
				SendMessage("on", P1.pop);
					}}}
			else if(explotion && players != null){
				for(int i=0;i<players.Length;i++){
					Player_point P2 = players[i].gameObject.GetComponent<Player_point>();
					Box_point B1 = col.gameObject.GetComponent<Box_point>();
					int po = B1.point;
					float vo = B1.voltage;
					if(po >0){
					P2.Voltage(vo);
					P2.Point(po);
					if(P2.pop != 0){
						SendMessage("on", P2.pop);
					}}
				}}
		}
	}
}
