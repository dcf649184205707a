/*
 * A pickup that reacts only to the Player. A weapon item hands its bullet prefab, fire interval
 * and gun name to Player. Any other item plays a sound and may count toward mission2. Every item
 * adds its point and gauge values to Player_point and then destroys itself.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public string gun;
	public float gun_time;
	public GameObject bullet;	//銃
	public int point_item;
	public float voltage_item;
	public int gun_voice;
	public bool mission2;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionEnter2D(Collision2D col){
		Debug.Log (gun + " = point");
		if (col.gameObject.tag == "Player") {
			//もし武器だったら（弾だったら）
			if(bullet != null){

				Player player = col.gameObject.GetComponent<Player> ();	//プレイヤの弾を取得
				player.bullet_time = gun_time;
				player.gun = gun;
				player.bullet = bullet;
				
				//SE
				SoundManager.Instance.PlaySE(2);
				// Voice
				SoundManager.Instance.PlayVoice(gun_voice);
			}else{
				SoundManager.Instance.PlaySE(5);

				if(mission2){	// 食料だったら
					// Counts food pickups across scenes in PlayerPrefs; the ending and game-over
					// screens set this key back to 0.
					int i = PlayerPrefs.GetInt("mission2",0);
					PlayerPrefs.SetInt("mission2",++i);
					Debug.Log("mission2");
				}
			}


			Player_point points = col.gameObject.GetComponent<Player_point> ();
			points.point = points.point + point_item;
			points.voltage = points.voltage + voltage_item;

			// Uses the same scale as Player_point.Point: with point_item 10, voltage 100 gives
			// 1000, voltage 50 gives ceil(500/10) = 50, and voltage at or below 1 gives 10.
			int num;	//上昇する数値
			if( points.voltage == 100){
				num = Mathf.CeilToInt(point_item * points.voltage);
			}else if(points.voltage <= 1){
				num = Mathf.CeilToInt(point_item);
		    }
			else{
				num = Mathf.CeilToInt(point_item * points.voltage / 10);
			}
			// The message goes to components on this item itself, not on the player.
			SendMessage("on", num);
			Destroy (this.gameObject);

		}
	}
}
