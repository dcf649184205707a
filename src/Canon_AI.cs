/*
 * Runs a fixed turret that fires only while the Player-tagged object is within ±dis horizontally
 * and ±disy vertically. Update toggles on every think seconds and calls Shot on the frames in
 * between. Shot adds to a second timer and dispatches on the AI string, and each routine fires
 * when on is true and that timer exceeds rimit. Blink counts hits down from max, dims the sprite
 * by 1/max each time, and swaps in the bomb object when the count runs out.
 */
using UnityEngine;

public class Canon_AI : MonoBehaviour {
	
	public GameObject shot;
	public GameObject bomb;
	GameObject player;
	public bool run;
	float timer;
	public float rimit;
	public float think;
	float fx;
	float fy;
	protected Animator animator;
	SpriteRenderer renderer;
	float ff;
	bool Damage;
	GameObject target;
	bool on;
	int dis_prus;
	public float spd =0.1f;
	public float shot_spd =0.1f;
	public float dis =5;
	public float disy =5;
	float timer2;
	public string AI;
	int toh;
	float fc=1;
	public int max;
	
	// Use this for initialization
	void Start () {
		renderer=gameObject.GetComponent<SpriteRenderer>();
		// This is the dimming step per hit. With max = 4, the grey level fc goes 1, 0.75, 0.5,
		// 0.25.
		ff=1/((float)max);
		target = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if (Damage==false) {
			renderer.material.color = new Color (fc, fc, fc, 1);

			player = GameObject.FindGameObjectWithTag ("Player");
			timer+=Time.deltaTime;
			Vector2 playerpos = player.transform.position;
			Vector2 enemypos = gameObject.transform.position;
		fx = playerpos.x - enemypos.x;
		fy = playerpos.y - enemypos.y;
		if(dis>fx&&-dis<fx&&disy>fy&&-disy<fy){
				// The frame that passes think only toggles on, so the turret alternates between
				// think-second spells of firing and silence.
				if (timer>think) {
					timer=0;
					on=!on;
				}else{
					Shot();
				}
			}
		}
	}

	void Shot(){
		timer2+=Time.deltaTime;
		switch (AI) {
		case "CHASE":
			shot_chase();
			break;
			
		case "DOWN":
			shot_down();
			break;
		case "RIGHT":
			shot_right();
			break;
		case "LEFT":
			shot_left();
			break;
		}
		
	}
	
	void shot_down(){
		
		if (timer2 > rimit && on==true) {
			// No velocity is set here, so the shot moves only as its prefab does.
			GameObject bullett=Instantiate(shot,new Vector2(transform.position.x,transform.position.y -0.1f),Quaternion.identity)as GameObject;
			SoundManager.Instance.PlaySE (6);
			timer2=0;
		}
	}
	
	void shot_right(){
		
		transform.rotation = Quaternion.Euler (0, 0, 90);

		if (timer2 > rimit && on==true) {
			SoundManager.Instance.PlaySE (6);
			GameObject bullett=Instantiate(shot,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;
			bullett.rigidbody2D.velocity=new Vector2 (shot_spd,0);
			timer2=0;
			
		}
	}
	
	void shot_left(){
		transform.rotation = Quaternion.Euler (0, 0, -90);
		if (timer2 > rimit && on==true) {
			SoundManager.Instance.PlaySE (6);
			GameObject bullett=Instantiate(shot,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;
			bullett.rigidbody2D.velocity=new Vector2 (-shot_spd,0);
			timer2=0;
			
		}
	}
	void shot_chase(){
		LookAt2D (target);
		if (timer2 > rimit && on==true) {
			SoundManager.Instance.PlaySE (6);
			GameObject bullett=Instantiate(shot,new Vector2(transform.position.x,transform.position.y),Quaternion.identity)as GameObject;

		// The direction is taken at fire time and scaled to shot_spd, so the speed is the same at
		// any range.
		bullett.rigidbody2D.velocity = ( target.transform.position - transform.position).normalized * shot_spd;
		timer2=0;
		
	}
		}
	void Blink(){
		Enemy_p p=gameObject.GetComponent<Enemy_p>();
		if (max==1){
			p.point=p.point_MAX;
		}else if (max<1){
			p.point=0;
			p.voltage=0;
		}

		// The decrement comes after the checks above, so they see the count from before this hit.
		max--;

		if(max<1&&(Damage==false)){
			Damage=true;
			Instantiate(bomb,new Vector2(transform.position.x,transform.position.y),Quaternion.identity);
			Destroy(gameObject);
		}
		fc=fc-ff;
		
	}
	void LookAt2D(GameObject target){   //プレイヤーに向く関数
		
		Vector3	diff = target.transform.position - transform.position;//差分をとる
		float	atan = Mathf.Atan2  (diff.y, diff.x) * Mathf.Rad2Deg;//atan2で計算し、ラジアンを60分法に変換
		Quaternion quaternion;//初期化
		quaternion = new Quaternion ();
		// The +90 turns the sprite's downward side toward the target. A target straight to the
		// right (0°) gives a z rotation of 90.
		quaternion.eulerAngles = new Vector3(0,0,atan+90f);//Quaternion(クオータニオン)のeulerAnglesというプロパティで角度を変更
		transform.rotation = quaternion;
		
	}
	
	

}
