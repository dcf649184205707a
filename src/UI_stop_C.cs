/*
 * Runs the pause screen. enable_child pauses the game, shows the attempt and stage, and reads the
 * player's current point into new_s. Update then fills the mission bonuses between 0.4 and 0.75
 * seconds, adds them to new_s once after 0.75, and from 1 second on offers CONTINUE, RETRY or
 * GIVE. Unlike on the results screen, the totals are only shown and are never written to
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_stop_C : MonoBehaviour {

 public Text mission_1;
  public Text mission_2;
  public Text mission_3;
  public Text mission_11;
  public Text mission_22;
  public Text mission_33;
  public Text Scere;
  public Text take;
  public int take_rimit = 15;
  int take_num;
  GameObject player;
  public int nokori_stage;
  string stage_name;
  double cosTimer;
  bool timer_on;
  public Text[] ne_re_give;
  public Image[] ne_re_give_image;
  string retry;
  public Text aoudience;
  public Text aoudience_new;
  public Text aoudience_high;
  private bool[] sound = new bool[99];
  public int m3int = 50000;
  int m1;
  int m2;
  int m3;
  int new_s;
  int now_s;
  int high_s;
  // Use this for initialization
  void Start () {
    
  }
  
  // Update is called once per frame
  void Update () {
    float x_ = Input.GetAxisRaw("Horizontal");
    float y_ = Input.GetAxisRaw("Vertical");
    
    if(timer_on){
      cosTimer += GARNETORTimer.Instance.deltaTime;
    }
    // The mission values are recomputed every frame inside the 0.4 to 0.75 window and then stay
    // fixed. score_all adds them once, guarded by sound[11], which enable_child clears so that
    // each pause totals again.
    if(cosTimer > 0.75){
      score_all();
    }else if(cosTimer > 0.4f){
      mission1();
      mission2();
      mission3();
    }
    if(cosTimer > 1d){
      key(6);
      int take_num = PlayerPrefs.GetInt("Take",0);
      if(x_ > 0) {
	retry = "CONTINUE";
	retry_on(1);

	for(int i = 0; i < 2; i++){
	  ne_re_give[i].enabled = true;
	}
	ne_re_give[2].enabled = false;
      }
      else if(x_ < 0 && nokori_stage <= take_rimit - take_num){
	retry = "RETRY";
	retry_on(0);
	
	for(int i = 0; i < 2; i++){
	  ne_re_give[i].enabled = true;
	}
	ne_re_give[2].enabled = false;
      }
      else if(y_ < 0){
	retry = "GIVE";
	retry_on(2);
	for(int i = 0; i < 2; i++){
	  ne_re_give[i].enabled = false;
	}
	ne_re_give[2].enabled = true;
	
      }
     
      // The Pouse button also confirms; with no direction chosen, it acts as CONTINUE.
      if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Pouse") ||Input.GetButtonDown("Fire1")){
	
	SoundManager.Instance.PlaySE(2);
	if(retry == null){retry = "CONTINUE";}
	switch(retry){
	case "CONTINUE":
	  enable_child_off();
	  break;
	case "RETRY":
	  Time.timeScale = 1;
	  Application.LoadLevel (Application.loadedLevel);
	  break;
	  
	case "GIVE":

	  // As on the results screen, index 6 of the scene name picks the GAMEOVER scene.
	  string stage_int  = Application.loadedLevelName.Substring(6,1);
	    
	  Debug.Log (stage_int);
	  Time.timeScale = 1;
	  Application.LoadLevel("GAMEOVER_"+stage_int);
	  break;
	}
      }
      Debug.Log (retry);
    }
  }
  /// <summary>
  /// Runs once per component, since enable_child clears sound[11] but not sound[6].
  /// </summary>
  void key(int a){
    if(!sound[a]){
      ne_re_give_image[1].enabled = true;
      for(int i = 0; i < 2; i++){
	ne_re_give[i].enabled = true;
      }
      sound[a] = true;
    }
  }
  void retry_on(int num){
    for(int i  = 0; i < ne_re_give.Length; i++){
      ne_re_give_image[i].enabled = false;
    }
    ne_re_give_image[num].enabled = true;
  }
  /*ベースとなる点数の表示*/
  void score_all(){
    if(!sound[11]){
      // new_s starts from the point read in enable_child, and adding m1 to m3 gives the shown
      // total: 12000 plus a mission1 bonus of 40000 gives 52000.
      new_s = new_s + m1 + m2+m3;

      /*所持ポイントの表示*/
      aoudience.text = new_s.ToString ();

      now_s = PlayerPrefs.GetInt("score_now",0);
      /*今回の最高スコアを表示*/
      high_s = PlayerPrefs.GetInt("highscore_" + stage_name,0);
      if(new_s > now_s){
	aoudience_new.text = new_s.ToString();
	aoudience_new.color = Color.magenta;
      }
      else{
	/*今回のスコアを表示*/
	aoudience_new.text = now_s.ToString ();
      }
      if(new_s > high_s){
	aoudience_high.text = new_s.ToString ();
	aoudience_high.color = Color.magenta;
      }
      else{
	aoudience_high.text = high_s.ToString();
      }
    }
    sound[11] = true;
  }
  void sound_on(int a, int i){
    if(!sound[a]){
      SoundManager.Instance.PlaySE(i);    
      sound[a] = true;
    }
  }


  void mission1(){
      /*取ったミサイル分の加算*/
      mission_11.text = "x"+PlayerPrefs.GetInt("mission1",0).ToString();
      m1 = PlayerPrefs.GetInt("mission1",0) * 20000;
      mission_1.text = m1.ToString();
  }
  void mission2(){
    /*取ったミサイル分の加算*/
    mission_22.text = "x"+PlayerPrefs.GetInt("mission2",0).ToString();
    m2 = PlayerPrefs.GetInt("mission2",0) * 50000;
    mission_2.text = m2.ToString();
 
  }
  void mission3(){
    mission_33.text = "x"+PlayerPrefs.GetInt("mission3",0).ToString();
    m3 = PlayerPrefs.GetInt("mission3",0) * m3int;
    mission_3.text = m3.ToString();
  }
  
  /// <summary>
  /// Clearing sound[11] lets score_all total again on this pause. new_s is read fresh from the
  /// player's point below, so bonuses from an earlier pause are not added twice.
  /// </summary>
  public void enable_child(){
    SoundManager.Instance.PlaySE(9);
    sound[11] = false;

    foreach (Transform child in transform) {
      /*子供オブジェクトないのすべてコンポーネントを走査*/
      GameObject obj = child.gameObject;
      obj.SetActiveRecursively(true);
    }

    // cosTimer advances by GARNETORTimer, since Time.deltaTime is 0 while paused.
    Time.timeScale = 0;

    //回数のデータ
    take_num = PlayerPrefs.GetInt("Take",0);
    take.text = take_num + "/" + take_rimit;
    
    //ステージの名前を取得
    stage_name = Application.loadedLevelName;
    int stage_L = stage_name.Length;
    string stage_name_a = stage_name.Substring(stage_L-1);
    Scere.text = stage_name_a;
    
    timer_on = true;

    /*プレイヤーを探す*/
    player = GameObject.FindGameObjectWithTag("Player");
    Player_point pPoint = player.GetComponent<Player_point>();
    
    new_s = pPoint.getPoint();
  }
  /// <summary>
  /// Hides the pause canvas and shows the HUD again through the UI_stage on
  /// "Canvas_UI_score(Clone)". Clearing timer_on and cosTimer makes the next enable_child start the
  /// sequence from zero.
  /// </summary>
  public void enable_child_off(){
    foreach (Transform child in transform) {
      GameObject obj = child.gameObject;
      obj.SetActiveRecursively(false);
    }
    GameObject canvas  = GameObject.Find ("Canvas_UI_score(Clone)");
    UI_stage stage = canvas.GetComponent<UI_stage>();
    stage.enable_child();
    Time.timeScale = 1;
    timer_on = false;
    cosTimer = 0;
  }
}
