/*
 * Holds the score and the gauge. Update drains the gauge after ff seconds without a gain and
 * counts mission1 while the gauge sits at 100. Voltage and Point apply item gains.
 */
using UnityEngine;

public class Player_point : MonoBehaviour {

	public int point;
	public float voltage;	//ゲージ
	float timer;	//ゲージが減る間隔
	float timer2;	//ゲージが減る間隔
	public float ff;	//ゲージはじめが減るまでの時間
	public float playtime;
	bool rimit;	//ミッションの制限
	float timer3;
	public int pop;
	public bool change = true;	//ダメージを受けているときはtrue

	// Use this for initialization
	void Start () {
	



	}
	
	// Update is called once per frame
	void Update () {

		timer += Time.deltaTime;
		playtime += Time.deltaTime;

		if (point < 0) {
			point = 0;
		}

		if (timer >  ff) {	//ゲージが減るまで

			timer2 += Time.deltaTime;
			// At most one drain happens per frame, and any frame longer than 0.01 s triggers one,
			// so at 60 fps the gauge loses about 6 per second.
			if (timer2 > 0.01f) {	//0.01秒ごとにゲージが減る
				voltage = voltage - 0.1f;
				timer2 = 0;
				timer3 = 0;
			}
		}
		if (voltage <= 0) {
			voltage = 0;
		}
		// Keeps the gauge at one decimal so that the exact comparisons with 100 hold.
		voltage = Mathf.Round (voltage * 10f) / 10f;


		//ミッション
		if (voltage == 100) {
			
			timer3 += Time.deltaTime;
			
			// Every drain resets timer3, so this only counts after more than 3 s pinned at 100.
			if(timer3 > 3){
				int i = PlayerPrefs.GetInt("mission1",0);
				PlayerPrefs.SetInt("mission1",++i);
				Debug.Log("mission1");
				
				timer3 = 0;

				//SOUND
				SoundManager.Instance.PlaySE(19);
			}
		}
	}

	//GUN_ITEM
	public void Voltage(float f){

		if (change && f != 0) {
			voltage = voltage + f;
			timer = 0;

			//SEに従ってvoltage変更
			int se = Random.Range(17,19);
			// The int overload gives 0, 1 or 2, so the sound plays two times in three; se is 17 or
			// 18.
			float r = Random.Range(0,3);
			if(r <= 1){
				SoundManager.Instance.PlaySE(se);
			}
		}
		if(voltage >= 100){
			voltage = 100;
		}


	}

	public void Point(int i){

		if(voltage == 100){
			point = point + Mathf.CeilToInt(i * voltage);		//上昇カウントが0になるとき
			pop = Mathf.CeilToInt(i * voltage);
		}else if(voltage <= 1){	// voltageが１の時、 *voltage/10をすると０になる
			// ceil(0.1) is 1, so a near-empty gauge still earns one point; e.g. i 5 at voltage 30
			// earns 15.
			point = point + Mathf.CeilToInt(0.1f);
			pop = Mathf.CeilToInt(0.1f);
		}
		else{
			point = point + Mathf.CeilToInt(i * voltage / 10);	//通常変数
			pop = Mathf.CeilToInt(i * voltage / 10);
		}


	}
	public int getPoint(){
		return point;
	}
}
