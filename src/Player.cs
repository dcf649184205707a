/*
 * Drives the player each physics step: it reads axes and buttons, checks the ground with a short
 * line cast, and turns input into running, crouching, rolling, jumping and firing. Damage is the
 * shared lock: while it is true, movement and firing are skipped and the fire timer stops. Both
 * roll and Blink set it, and their coroutines clear it. After a hit, link sets muteki, and
 * FixedUpdate then counts that down before handing gauge gains back to Player_point through
 * change. A pause press is caught each frame in Update and handled at the next physics step.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {


	public string gun = "gun";        // 撃つ弾
	public float spd; // 速度
	public float spdM; // 最大速度
	public float jump; // ジャンプ
	public float wait;  // 待ち時間
	public bool Damage;	//ダメージ管理

	public GameObject bullet;	//銃
	public float bullet_time; // 連射時間
	protected Animator animator; // アニメーターのキャッシュ

	public bool muteki; //点滅中
	public float muteki_f; // 点滅時間
	float mu_f; // 点滅時間

	bool grounded;
	public LayerMask groundlayer;	//地面と判定するレイヤー
	Vector3 scale;//　ローカルスケール初期値
	GameObject S;//　弾
	float timer; // 待ち時間
	float x;	//仮
	public float roll_spd;	//ローリングスピード
	public float roll_time_rimit;	//ローリング時間限界
	float roll_time;	//ローリング時間
	public bool rolling;	//ローリング中
	bool pouse;	//一時停止ボタンの押下



	void Start () {

		animator = GetComponent<Animator>();    //　アニメーター取得

		timer = bullet_time; // 撃てる状態にする
	}
	void Update () {
		// A press made while time is stopped confirms the pause menu instead.
		if (Input.GetButtonDown ("Pouse") && Time.deltaTime > 0) {
			pouse = true;
		}
	}
	void FixedUpdate () {

		// Only acts when the score canvas clone exists: it hides the score UI and calls
		// enable_child on the pause UI.
		if (pouse) {
			pouse = false;
			//キャンバス取得
			GameObject canvas = GameObject.Find("Canvas_UI_score(Clone)");

			//キャンバスが在ったら非表示に変更
			if(canvas!= null){
				UI_stage up_show = canvas.GetComponent<UI_stage>();
				up_show.enable_child_off();

				GameObject pouse_ui =	GameObject.Find("Canvas_UI_pouse");

				UI_stop_C hyoji = pouse_ui.GetComponent<UI_stop_C>();
				hyoji.enable_child();
			}

		}
		float x = Input.GetAxis("Horizontal");//　→の入力
		float y = Input.GetAxis("Vertical");//　↑の入力
		scale = transform.localScale; // 　ローカルスケール取得


		//地面に触れているか
		bool gs = Physics2D.Linecast(transform.position - transform.right * -0.04f - transform.up * 0.17f, transform.position - transform.right * 0.04f   - transform.up * 0.17f, groundlayer);
		
		// The line cast runs from 0.04 right to 0.04 left of the centre, 0.17 below it, and only
		// hits colliders on groundlayer.
		if(gs) {//引かれた線に地面があったら
			grounded = true;//地面についている
		}
		else {
			grounded = false;//地面に付いていない
		}

		// Ends post-hit invincibility once mu_f passes muteki_f; mu_f only grows while muteki is
		// true, and change is set back so gauge gains count again.
		if (muteki_f < mu_f){
			mu_f = 0;	//点滅時間リセット
			renderer.enabled = true;	//再表示
			muteki = false;	//点滅なしに
			Player_point hi = gameObject.GetComponent<Player_point>();
			hi.change = true;

		} else if (muteki) {
			mu_f += Time.deltaTime;	//無敵タイム
			renderer.enabled = !renderer.enabled;
		}

		if (Damage == false) {
			// The fire timer only advances while unlocked, so rolling or being hit also delays the
			// next shot.
			timer += Time.deltaTime;

			if (x > 0 && y >= 0) {
				rigidbody2D.AddForce (Vector2.right * spd); // 右へ移動
				scale.x = 1.0f;					// ローカルスケール変更　画像反転
				Run ();
			}else if (x < 0 && y >= 0) {
				rigidbody2D.AddForce (Vector2.right * -spd); // 左へ移動
				scale.x = -1.0f;					// ローカルスケール変更　画像反転
				Run ();
			}

			// Down plus Jump starts a roll only when none is running and roll_time is back at 0.
			if (y < 0 && Input.GetButton ("Jump") && rolling == false && roll_time == 0) { // しゃがんで回転する (WもしくはZ)
				animator.SetBool ("sit", true);
				roll ();
			} else if (y < 0) {
				sit ();	//しゃがむ(Sもしくは↓)
				animator.SetBool ("sit", true);	// しゃがみモーション
				animator.SetBool ("up", false);	// 上に弾を撃つモーションを解除
			} else if(y > 0) {
				animator.SetBool ("up", true);	// 上に弾を撃つモーション
				animator.SetBool ("sit", false);	// しゃがみモーションを解除
			}else{
				GetComponent<BoxCollider2D>().enabled = true;
				animator.SetBool ("sit", false);	// しゃがみモーションを解除
				animator.SetBool ("up", false);	// 上に弾を撃つモーションを解除
			}
			
			// Requiring y >= 0 makes down plus Jump roll instead of jump, and the else-if skips
			// firing on any step that jumps.
			if (Input.GetButton ("Jump") && grounded && y >= 0) {	// スペースキーでジャンプ (Xキー)
				Jump ();
			} else if (Input.GetButton ("Fire1")) 		// Zキー
			{
				Shot ();	// 弾を撃つメソッドを呼び出し
			}
		}

		// Spins 30 degrees each step while knocked into the air by a hit; otherwise the player is
		// forced back upright.
		if (Damage && grounded == false && rolling == false && muteki == false) {	//ダメージを受けていて空中に居るとき
			transform.Rotate (0, 0, 30);
		} else {
			transform.rotation = Quaternion.Euler (0, 0, 0);	//ダメージを受けてステージの上
		}
		//ローカルスケール変更　画像反転
		transform.localScale = scale;

	}

	void Run(){	//移動

		GetComponent<BoxCollider2D>().enabled = true;	//衝突判定をつける
		// Clamps horizontal speed to spdM and keeps vertical speed; e.g. with spdM 2, a velocity x
		// of -3.5 becomes -2.
		if (Mathf.Abs (rigidbody2D.velocity.x) > spdM){	//走っている時画面端についたまま走り続けたら
			rigidbody2D.velocity = new Vector2(Mathf.Sign(rigidbody2D.velocity.x) * spdM, rigidbody2D.velocity.y);
		}
	}
	void sit(){
		GetComponent<BoxCollider2D> ().enabled = false;	//（しゃがんだ時に当たり判定消すため）
	}
	
	void Shot(){

		// With bullet_time 0.2, about five shots a second are possible.
		if (timer >= bullet_time) {			
			//銃を決める
			float a;	//銃の位置
			float b;

			if(animator.GetBool("sit")){	//「しゃがんで」MTを撃つ
				a = 0f;
				b = -0.05f;
			}else if(animator.GetBool("up")){
				a = 0f;
				b = 0.1f;
			}else{

				if(scale.x == 1){	//右向き
					a = 0.02f;
					b = 0.05f;				}
				else{				//左向き
					a = -0.02f;
					b = 0.05f;	
				}
			}


						//銃を撃つ位置を決める
					S = Instantiate (bullet, new Vector2 (transform.position.x + a, transform.position.y + b), Quaternion.identity)as GameObject;


				S.name = S.name.Replace("(Clone)", string.Empty);
				bullet_up gun2 = S.GetComponent<bullet_up>();
				gun2.player = this.gameObject;	//弾の移動スピードと向きのため

				//銃の向きを決める
				if (animator.GetBool ("up") && scale.x > 0) {	// 右向きで上に弾を撃つ場合
					S.transform.Rotate (0f, 0f, 90f);
					// 弾を90度回転
				} else if (animator.GetBool ("up") && scale.x < 0) {	//左向きで上に弾を撃つ場合
					S.transform.Rotate (0f, 0f, -90f);	// 弾を-90度回転
				} else if (scale.x > 0) {	// 右を向いている場合
					S.transform.Rotate (0f, 0f, 0f);	// 弾を0度回転
				} else if (scale.x < 0) {	// 左を向いている場合
					S.transform.Rotate (0f, 1f, 0f);	// 弾をY軸に1度回転
				}
				timer = 0f; // 撃てない状態にする
		}
	}

	void Jump(){
		Vector2 v = rigidbody2D.velocity;
		// Sets vertical speed directly instead of adding force, so every jump starts with the same
		// upward speed.
		v.y = jump;
		rigidbody2D.velocity = v;
	}
	void roll(){//前方に回転移動

		Debug.Log ("roll = ok" + x);

		// Damage is borrowed as the input lock, so a roll blocks running, shooting and the fire
		// timer until roll_E clears it.
		rolling = true;	//回転移動中
		Damage = true;	//移動中に出来る行動に制限がつく
		animator.SetBool ("roll", true);	//rollのモーション

		if (scale.x > 0) {	//右向き
			gameObject.rigidbody2D.velocity = Vector2.right * roll_spd;	//右へ移動
		} else {
			gameObject.rigidbody2D.velocity = Vector2.right * -roll_spd;	//左へ移動
		}
		StartCoroutine ("roll_E");	//点滅開始

	}

	public IEnumerator roll_E(){

		// Each pass adds 0.05 and waits 0.05 s; e.g. roll_time_rimit 0.4 takes about 8 passes, and
		// the roll animation stops once roll_time passes 0.3.
		while (roll_time_rimit > roll_time) {
			roll_time += 0.05f;
			yield return new WaitForSeconds (0.05f);
			renderer.enabled = !renderer.enabled;	//中にはいる時だけ表示だとは限らないので
			
			
			if (roll_time_rimit * 3 / 4 < roll_time) {	//回転が終わり立ち上がる所でモーションを戻す
				animator.SetBool ("roll", false);	//rollのモーションから戻す
			}

		}



		renderer.enabled = true;
		Damage = false;	//攻撃できるようになる。可動域が広がる。
		rolling = false;
		
		// This wait before zeroing roll_time is the cooldown that the roll condition in
		// FixedUpdate checks.
		yield return new WaitForSeconds (0.5f);
		roll_time = 0;	//ローリングクールタイム

	}
	
	public void Blink(){	//点滅の処理

		// Hits are ignored while rolling or during post-hit invincibility; change false stops
		// gauge gains in Player_point.Voltage.
		if (rolling == false && muteki == false) {
			
			
			Player_point down = gameObject.GetComponent<Player_point>();
			down.change = false;
			
			animator.SetBool ("damage", true);

			// A true Damage here means link is already running, so it isn't started twice.
			if (!Damage) {	//まだダメージ受けてないので点滅開始
				Damage = true;
				StartCoroutine ("link");	//点滅開始
			} 
		}
	}
	
	public IEnumerator link(){                           // 点滅処理
		yield return new WaitForSeconds (0.05f);
		
		
		SoundManager.Instance.PlayVoice(15);

		while (!grounded) { // 地面に着いてない間は点滅
			yield return new WaitForSeconds (0.05f);
			Debug.Log("blink = ok");
			renderer.enabled = !renderer.enabled;	//見えるか透明かきめる
		}                          // 下を向くアニメーション

		animator.SetBool ("down", true);
		GetComponent<BoxCollider2D>().enabled = false;	//点滅中は当たり判定を消す

		int i = 0;
		// Runs blink*20 passes of 0.05 s, which is blink seconds; blink 2 gives 40 toggles with
		// the collider off.
		while (blink*20 > i) {                         // blink秒の間点滅
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds (0.05f);
			i++;
		}

		renderer.enabled = true;	//最後に見えるように
		animator.SetBool ("damage", false);	//点滅モーションをとめる
		animator.SetBool ("down", false);	//下を向いているモーションを止める
		GetComponent<BoxCollider2D>().enabled = true;	//点滅が終わったら当たり判定を付ける

		Damage = false;	//ダメージを与えれるように
		// Hands over to the invincibility countdown in FixedUpdate.
		muteki = true;
	}




	public int blink;
}
