/*
 * Runs the in-stage HUD. Each frame it copies the player's point, voltage and weapon from the
 * Player_point and Player components into Text fields and shows the time left. When that time
 * reaches zero it opens the UI_stop_B canvas and removes itself. enable_child and enable_child_off
 * show or hide its child objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_stage : MonoBehaviour {

  public Text aoudience;
  public Text aoudience_now;
  public Text aoudience_high;
  public Text time;
  public Text voltage;
  public Text gun;
  public float f;
  public float timer = 10f;
  public bool uncount;
  public GameObject player;
  void Start () {
    player = GameObject.FindGameObjectWithTag("Player");

    /*今回のスコアを表示*/
    aoudience_now.text = PlayerPrefs.GetInt("score_now").ToString ();
    /*今回の最高スコアを表示*/
    string stage_name = Application.loadedLevelName;
    aoudience_high.text = PlayerPrefs.GetInt("highscore_" + stage_name,0).ToString();

  }
  
  void Update () {
    /*プレイヤーを取得*/
    Player_point PK = player.GetComponent<Player_point>();
    Player PGun = player.GetComponent<Player>();
    
    /*入ったポイントを備えるテキストに表示*/
    aoudience.text = PK.point.ToString ();
    /*入ったミリボルトを備えるテキストに表示*/
    float volt = PK.voltage;
    if(volt >= 100 ){
      voltage.color = Color.magenta;
    }
    else if(volt >= 50 ){
      voltage.color = Color.green;
    }
    else{
      voltage.color = Color.white;
    }     

    voltage.text = volt.ToString () + "%";
    
    //時間
    if(!uncount){
      // Time left, rounded to tenths: timer 10 and playtime 3.46 give round(65.4)/10 = 6.5. While
      // uncount is set, f keeps its last value.
      f = timer - PK.playtime;	
      f = Mathf.Round(f*10)/10f;
    }
    if(f <= 0){
      f = 0;
      // Destroy takes effect at the end of the frame, so the lines below still run this frame.
      destroy();
    }
    else if(f <=10){
      time.color = Color.red;
    }
    else if(f <= 50){
      time.color = Color.yellow;
    }
    time.text = f.ToString ();
    
    //武器
    gun.text = PGun.gun.ToString ();
  }
  
  public void destroy(){
    GameObject UI_stop  = GameObject.Find ("Canvas_UI_Stop");
    UI_stop_B StopMName = UI_stop.GetComponent<UI_stop_B>();
    StopMName.enable_child();
    Destroy(gameObject);
  }
  public void enable_child(){
    foreach (Transform child in transform) {
      GameObject obj = child.gameObject;
      obj.SetActiveRecursively(true);
    }
  }
  public void enable_child_off(){
    foreach (Transform child in transform) {
      GameObject obj = child.gameObject;
      obj.SetActiveRecursively(false);
    }
  }
}
