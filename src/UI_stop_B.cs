/*
 * Runs the end-of-stage results screen. UI_stage calls enable_child when time runs out, which
 * pauses the game and starts cosTimer. Update then reveals the result step by step: mission
 * bonuses at 1.5, 2.5 and 3.5 seconds, the totals and grades at 4.5, and a NEXT, RETRY or GIVE
 * menu from 6. The sound array doubles as once-only flags, so each step runs a single time
 * although Update reaches it every frame, and new_s carries the total from mission1 through
 * score_all.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_stop_B : MonoBehaviour {

  public Text Scere;
  public Text take;
  public int take_rimit = 15;
  int take_num;
  
  public Text mission_1;
  public Text mission_2;
  public Text mission_3;
  public Text mission_11;
  public Text mission_22;
  public Text mission_33;
  public Text aoudience;
  public Text aoudience_new;
  public Text aoudience_high;
  private GameObject player;
  public Text[] ne_re_give;
  public Image[] ne_re_give_image;
  public int nokori_stage;
  private string stage_name;
  public string next_stage;

  double cosTimer;
  bool timer_on;

  string retry;
  int rs;
  /// <summary>
  /// Flags by index: 0 to 2 for the missions, 6 for the menu setup, 10 for the grade sound and 11
  /// for the score totals.
  /// </summary>
  private bool[] sound = new bool[99];
  public int m3int = 50000;
  int m1;
  int m2;
  int m3;
  int new_s;
  int now_s;
  int high_s;
  public int[] rank;
  public Text rank_A;
  public Text rank_B;
  
  // Use this for initialization
  void Start () {
    
  }
  
  // Update is called once per frame
  void Update () {
    float x_ = Input.GetAxisRaw("Horizontal");
    float y_ = Input.GetAxisRaw("Vertical");
    
    
    if(timer_on){
      
      SoundManager.Instance.StopBGM();
      cosTimer += GARNETORTimer.Instance.deltaTime;
    }

    if(cosTimer > 1.5){
      mission1();    
    }

    if(cosTimer > 2.5){
      mission2();

    }
    if(cosTimer > 3.5){

      mission3();
    }
    // From here both grades are redrawn every frame; only their sound is limited to once.
    if(cosTimer > 4.5){
      score_all();
      rank_up(rank_B, new_s);
      rank_up(rank_A, now_s);
    }
    if(cosTimer > 6d){
      int take_num = PlayerPrefs.GetInt("Take",0);
      key(6);
    
      if(x_ > 0) {
	retry = "NEXT";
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
      
      
      if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1")){
	
	// With no direction chosen, confirm means NEXT.
	if(retry == null){retry = "NEXT";}
	switch(retry){
	case "NEXT":
	  PlayerPrefs.SetInt("mission1",0);
	  PlayerPrefs.SetInt("mission2",0);
	  PlayerPrefs.SetInt("mission3",0);
	  PlayerPrefs.SetInt("score_now",0);

	  // The run's best score is stored under the scene's own name. timeScale is restored because
	  // it carries over into the loaded scene.
	  PlayerPrefs.SetInt(Application.loadedLevelName, now_s);
	  Time.timeScale = 1;
	  Application.LoadLevel (next_stage);
	  break;
	  
	case "RETRY":
	  Time.timeScale = 1;
	  Application.LoadLevel (Application.loadedLevel);
	  break;
	  
	case "GIVE":

	  // Takes the character at index 6 of the scene name. For "Stage_2-1_S", the form UI_title
	  // builds, this is "2", which loads "GAMEOVER_2".
	  string stage_int  = Application.loadedLevelName.Substring(6,1);
	    
	  Debug.Log (stage_int);
	  Time.timeScale = 1;
	  Application.LoadLevel("GAMEOVER_"+stage_int);
	  break;
	}
      }
    }
  }
  /// <summary>
  /// Reads the player's point as the base of new_s, then adds 20000 per mission1 count: 12000
  /// points and a count of 2 give 52000. mission2 and mission3 add 50000 and m3int per count in the
  /// same way.
  /// </summary>
  void mission1(){
    if(!sound[0]){
      /*プレイヤーを探す*/
      player = GameObject.FindGameObjectWithTag("Player");
      Player_point pPoint = player.GetComponent<Player_point>();
    
      new_s = pPoint.getPoint();

      /*取ったミサイル分の加算*/
      mission_11.text = "x"+PlayerPrefs.GetInt("mission1",0).ToString();
      m1 = PlayerPrefs.GetInt("mission1",0) * 20000;
      mission_1.text = m1.ToString();
      if(m1 > 0){
	new_s = new_s + m1;
      
	sound_on(0, 3);    
      }
      sound[0] = true;
    }

  }
  void mission2(){

    if(!sound[1]){

      /*取ったミサイル分の加算*/
      mission_22.text = "x"+PlayerPrefs.GetInt("mission2",0).ToString();
      m2 = PlayerPrefs.GetInt("mission2",0) * 50000;
      mission_2.text = m2.ToString();
      if(m2 > 0){
	new_s = new_s + m2;
	sound_on(1,5);
      }
      sound[1] = true;
    }
 
  }
  void mission3(){

    if(!sound[2]){

      mission_33.text = "x"+PlayerPrefs.GetInt("mission3",0).ToString();
      m3 = PlayerPrefs.GetInt("mission3",0) * m3int;
      mission_3.text = m3.ToString();
      if(m3 > 0){
	new_s = new_s + m3;
      
	sound_on(2,2);
      }
      sound[2] = true;
    }
  }
  
  /// <summary>
  /// Grades n against the rank thresholds. Every index whose threshold n exceeds overwrites the
  /// grade, so the last such index wins: with rank [10000,30000,60000] and n 45000 the result is C.
  /// If n is not above rank[0], the grade is F and the loop stops, and indexes past 6 also give F.
  /// rs picks the grade's sound, which is played once and only for rank_B.
  /// </summary>
  void rank_up(Text tex, int n){
    
    for(int i = 0 ; i < rank.Length; i++){
      if(n > rank[i]){
	switch(i){
	case 0:
	  tex.text = "E";
	  tex.fontSize = 14;
	  tex.color = Color.blue;
	  rs = 8;
	  break;

	case 1:
	  tex.text = "C";
	  tex.color = Color.cyan;
	  tex.fontSize = 28;
	  rs = 8;
	  break;

	case 2:
	  tex.text = "B";
	  tex.color = Color.green;
	  rs = 9;
	  tex.fontSize = 28;
	  break;

	case 3:
	  tex.text = "A";
	  tex.color = Color.magenta;
	  tex.fontSize = 28;
	  rs = 10;
	  break;
	  
	case 4:
	  tex.text = "A+";
	  tex.color = Color.red;
	  tex.fontSize = 36;
	  rs = 11;
	  break;
	  
	case 5:
	  tex.text = "A++";
	  tex.color = Color.red;
	  tex.fontSize = 36;
	  rs = 11;
	  break;
	  
	case 6:
	  tex.text = "S";
	  tex.color = Color.yellow;
	  tex.fontSize = 48;
	  rs = 12;
	  break;
	  
	default:
	  tex.text = "F";
	  tex.fontSize = 14;
	  tex.color = Color.gray;
	  rs = 7;
	  break;
	  
	}

      }
      else if(n <= rank[0]){
	tex.text = "F";
	tex.fontSize = 14;
	tex.color = Color.gray;
	rs = 7;
	break;
      }
    }
    if(tex == rank_B){
      sound_on(10, rs);
    }     
  }
  /*ベースとなる点数の表示*/
  void score_all(){
    /*所持ポイントの表示*/
    if(!sound[11]){
      aoudience.text = new_s.ToString ();

      /*ステージの最高*/
      now_s = PlayerPrefs.GetInt("score_now",0);
      /*今回の最高スコアを表示*/
      
      high_s = PlayerPrefs.GetInt("highscore_" + stage_name,0);
      // score_now holds the best total among this stage's attempts, and a higher new_s replaces it
      // in PlayerPrefs and is highlighted. Below, the same is done against the high score keyed by
      // the stage_name that enable_child set.
      if(new_s > now_s){
	PlayerPrefs.SetInt("score_now",new_s);
	now_s = new_s;
	aoudience_new.text = new_s.ToString();
	aoudience_new.color = Color.magenta;
      }
      else{
	/*今回のスコアを表示*/
	aoudience_new.text = now_s.ToString ();
      }
      if(new_s > high_s){
	/*セーブ*/
	PlayerPrefs.SetInt("highscore_" + stage_name,new_s);
	high_s = new_s;
	/*表示*/
	aoudience_high.text = new_s.ToString ();
	aoudience_high.color = Color.magenta;
      }
      else{
	aoudience_high.text = high_s.ToString();
      }
    }
    sound[11] = true;
  }
  /// <summary>
  /// Plays sound effect i only the first time flag a is used.
  /// </summary>
  void sound_on(int a, int i){
    if(!sound[a]){
      
      SoundManager.Instance.PlaySE(i);    
      sound[a] = true;
    }
  }

  /// <summary>
  /// On the first menu frame only, highlights NEXT and shows the first two labels.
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
  /// <summary>
  /// Highlights one option's image. The loop bound is ne_re_give.Length, so both arrays need the
  /// same size.
  /// </summary>
  void retry_on(int num){
    for(int i  = 0; i < ne_re_give.Length; i++){
      ne_re_give_image[i].enabled = false;
    }
    ne_re_give_image[num].enabled = true;
  }
  public void enable_child(){
    SoundManager.Instance.PlayVoice(2);
    foreach (Transform child in transform) {
      /*子供オブジェクトないのすべてコンポーネントを走査*/
      GameObject obj = child.gameObject;
      obj.SetActiveRecursively(true);
    }

    // cosTimer uses GARNETORTimer's deltaTime rather than Time.deltaTime, which is 0 while paused,
    // so the steps still advance.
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
  }
}
