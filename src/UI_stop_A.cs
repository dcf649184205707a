/*
 * Shows a start banner. It pauses the game, counts this attempt in the "Take" entry, shows it
 * against take_rimit along with the scene name's last character and the scores, and resets the
 * three mission counters. About three seconds later it spawns the UI_score prefab, resumes time,
 * starts the BGM and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_stop_A : MonoBehaviour {


  public Text aoudience;
  public Text aoudience_high;
  public Image mission_2_image;
  public Text Scere;
  public Text take;
  public int take_rimit = 15;
  int take_num;
  double cosTimer;
  public GameObject UI_score;
  public int msc;
  
  //スタートロジック
  void Start () {
    //スタートしたときに、停止させる。
    Time.timeScale = 0;

    //回数のデータ
    take_num = PlayerPrefs.GetInt("Take",0);
    take_num++;
    PlayerPrefs.SetInt("Take",take_num);
    take.text = take_num + "/" + take_rimit;

    //ステージの名前を取得
    string stage = Application.loadedLevelName;
    int stage_L = stage.Length;
    string stage_name = stage.Substring(stage_L-1);
    Scere.text = stage_name;

    //今回のスコア取得
    PlayerPrefs.SetInt("mission1",0);
    PlayerPrefs.SetInt("mission2",0);
    PlayerPrefs.SetInt("mission3",0);
    aoudience.text = PlayerPrefs.GetInt("score_now",0).ToString ();
    
    /*今回の最高スコアを表示*/
    aoudience_high.text = PlayerPrefs.GetInt("highscore_" + stage,0).ToString();

    //音を鳴らす
    SoundManager.Instance.PlayVoice(0);


  }
	
  // Update is called once per frame
  void Update () {
    //一定秒以上経ったら消す
    cosTimer += GARNETORTimer.Instance.deltaTime;

    // Time.deltaTime is 0 while timeScale is 0, so cosTimer counts GARNETORTimer's deltaTime
    // instead.
    if(cosTimer > 3d){
      Instantiate(UI_score,new Vector2(transform.position.x,transform.position.y),Quaternion.identity);
      Time.timeScale = 1;
      SoundManager.Instance.PlayVoice(1);
      SoundManager.Instance.PlayBGM(msc);
      Destroy(gameObject);
    }
    
  }
}
