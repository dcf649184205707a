/*
 * Shows a count from 1 to 5, one step per second of UI_stage.f, and plays sound effect 8 once as
 * each number first appears.
 */
using UnityEngine;

public class UI_count : MonoBehaviour {

	public UnityEngine.UI.Text count;
	bool[] one = new bool[5];	//tureになったか1-4

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		UI_stage up = this.gameObject.GetComponent<UI_stage>();
		float f = up.f;	//タイトルから現在何秒かを取得(float)

		//一秒ごとに数値を変える
		if (f <= 1) {
			count.text = "1";
			sound(0);
				
		} else if (f <= 2) {
			count.text = "2";
			sound(1);
				
		} else if (f <= 3) {
			count.text = "3";
			sound(2);
				
		} else if (f <= 4) {
			count.text = "4";
			sound(3);

		} else if (f <= 5) {
			count.text = "5";
			sound(4);
		}
	}
	void sound(int i){		//一回以上soundが鳴らないように

		// Update calls this on every frame of that second, so the flag limits each number to a
		// single sound.
		if(!one[i]){	//まだ鳴っていない場合
			SoundManager.Instance.PlaySE (8);
			Debug.Log ("one" + i);
			one [i] = true;	//soundが鳴った

		}
	}
			

}
