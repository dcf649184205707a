/*
 * Runs the title menu. Start resets the attempt count, the five Stage_1 entries, the mission
 * counters and score_now in PlayerPrefs. In Update, left and right pick a movie between 1 and
 * stage_name_rimit, and up or down toggles between playing it and viewing its ranking. The text,
 * sprite and target scene mes follow the choice, and a confirm loads mes two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_title : MonoBehaviour {

  private int stage = 1;
  private float timer;
  public float rimit;
  bool on;
  bool pushed;

  bool ranking;
  string mes;
  public Text text; 

  public Text title; 

  public int stage_name_rimit;
  public Image image;
  public Sprite[] image_in;
  // Use this for initialization
  void Start () {
    /*リトライ回数の数値を置く*/
    PlayerPrefs.SetInt ("Take", 0);

    for(int i  = 0; i <= 4; i++){
      PlayerPrefs.SetInt ("Stage_1-"+ (i+1), 0);
    }
    /*スコアを取得するためのオブジェクトの初期化*/
    /*Scoreを取得するためのオブジェクト*/
    PlayerPrefs.SetInt("mission1",0);
    PlayerPrefs.SetInt("mission2",0);
    PlayerPrefs.SetInt("mission3",0);
    /*今回の最高スコアのスコア初期化*/
    PlayerPrefs.SetInt("score_now",0);
  }
    
  
	
  // Update is called once per frame
  void Update () {
    timer += Time.deltaTime;
    float x = Input.GetAxis("Horizontal");
    float y = Input.GetAxis("Vertical");

    // Stage 2 gives the scene "Ranking_2" or "Stage_2-1_S". image_in needs a sprite for every
    // stage up to stage_name_rimit.
    if(ranking && pushed){
      text.text = "WEEKLY MOVIE " + stage + " RANKING";
      mes = "Ranking_" + stage;
      title.text = string.Empty;
      image.sprite = image_in[stage-1];
    }
    else if(pushed){

      text.text = "MOVIE " + stage;
      mes = "Stage_" + stage + "-1_S";
      title.text = string.Empty;
      image.sprite = image_in[stage-1];
    }

    // Input is read only after rimit seconds have passed since the last accepted input, which
    // time_zero resets, so a held stick steps one value at a time.
    if(timer > rimit && !on){
      Debug.Log ("ok");
      if(x > 0){
	stage++;
	if(stage > stage_name_rimit){stage = stage_name_rimit;}
	time_zero();
      }
      else if(x < 0){
	stage--;
	if(stage < 1){stage = 1;}
	time_zero();
      }
      else if(y >0 || y<0){
	ranking = !ranking; 
	time_zero();
      }
      /*確定キー*/
      else if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Jump")){
	// A confirm before any other input only sets pushed, so mes is always set before to_stage
	// runs.
	if(pushed){
	  SoundManager.Instance.PlaySE(10);
	  on = true;
	  StartCoroutine ("to_stage");
	     
	} 
	time_zero();
			
      }
    }

  }
  void time_zero(){
    SoundManager.Instance.PlaySE(2);
    timer = 0;
    pushed = true;
  }

  IEnumerator to_stage(){
    yield return new WaitForSeconds(2);
    Application.LoadLevel (mes);
  } 
}
