/*
 * Keeps a per-stage top list of scores and names in PlayerPrefs. Start loads the saved list and
 * seeds it from two Resources text assets when slot 0 is empty. It then inserts the last run's
 * score and name, saves the list and writes it into two Text fields. Finally it clears the run's
 * values so that a reload does not insert them twice. ranking and name are parallel arrays used by
 * every step, and five seconds later a Jump or Fire1 press returns to the title scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UI_ranking : MonoBehaviour {

  public int[] ranking;
  public string[] name;
  public string RANKING_PREF_KEY = "ranking";
  public int stage_num = 1;
  public int RANKING_NUM = 10;
  private string ranking_string;
  private string name_name;
  public Text ranking_level;
  public Text ranking_name;
  public string[] txtArray;
  public string[] txtArray2;
  bool on;

  /// <summary>
  /// Scores are split on ';' and names on '|', index by index. The saved strings end with a
  /// separator, so each split has one extra empty entry, and the i &lt; RANKING_NUM bound keeps it
  /// from being parsed.
  /// </summary>
  void getRanking(){
    
    string s = PlayerPrefs.GetString(RANKING_PREF_KEY);
    string n = PlayerPrefs.GetString(RANKING_PREF_KEY + "_name");

    if(s.Length > 0){
      string[] s_split = s.Split(';');
      /*ランキングの配列の長さを設定*/
      ranking = new int[RANKING_NUM];
       
      string[] n_split = n.Split('|');
      name = new string[RANKING_NUM];
      for(int i = 0; i < s_split.Length && i < RANKING_NUM; i++){
        ranking[i] = int.Parse(s_split[i]);
        name[i] = n_split[i];
        Debug.Log("ranking " + name[0]);  
      }
    }
  }

  /*ランキングを並び変える関数*/
  void setRanking(int new_score, string n_name){
    // Carries the new score down the list: wherever a slot holds less, the two swap, and the
    // displaced score and name move on. Example: [50,30,10] with 40 gives [50,40,30] and 10 drops
    // off. A 0 in slot 0 marks an empty list, so the score simply takes that slot.
    if(ranking[0] != 0){
      int temp = 0;
      string tempN = string.Empty;
      for(int i = 0; i < ranking.Length; i++){	
	if(ranking[i] < new_score){
	  temp = ranking[i];
	  ranking[i] = new_score;
	  new_score = temp;
	  Debug.Log("ranking " + ranking[i]);
	  /*スコアの順位に合わせて名前を入れ替える*/
	  tempN = name[i];
	  name[i] = n_name;
	  n_name = tempN;
	}
      }
    }
    else{
      ranking[0] = new_score;
      name[0] = n_name;
    }
  }  

  void saveRanking(){
    for(int i = 0; i < ranking.Length; i++){
      Debug.Log("saving");
      Debug.Log("name[i]= " + name[i]);  
      /*配列をくっつける*/
      ranking_string = ranking_string + ranking[i] + ";";
      name_name = name_name + name[i] +"|";
      Debug.Log("name+ " + name[i]  + " " + name_name); 
      
    }
    Debug.Log("ranking_string " + ranking_string);
    Debug.Log("_name " + name_name);  
    PlayerPrefs.SetString(RANKING_PREF_KEY, ranking_string);
    PlayerPrefs.SetString(RANKING_PREF_KEY + "_name", name_name);
  }
  /*ランキングをリセットする関数*/
  void deleteRanking(){
    PlayerPrefs.DeleteKey(RANKING_PREF_KEY);
    PlayerPrefs.DeleteKey(RANKING_PREF_KEY + "_name");
  }


  void screen_ranking(){
    
    //文字列の追加
    string rank_n = string.Empty;
    for(int i = 0; i < ranking.Length; i++){
      // Every row equal to the run's score, if non-zero, is drawn in magenta, so tied rows all
      // light up.
      if(ranking [i] == PlayerPrefs.GetInt("Score_ALL_"+stage_num,0) && ranking [i] != 0){
	ranking_level.text += rank_n + (i+1) + " <color=magenta>" + name[i] + " </color>\n";
	ranking_name.text += "<color=magenta>" + ranking [i] + " people</color>\n";
      }
      else{
	ranking_level.text += rank_n + (i+1) + " " + name[i] + " \n";
	ranking_name.text += ranking [i] + " people\n";
      }
      Debug.Log ("ranking write" + ranking [i] + "ranking length" + ranking.Length); 
      Debug.Log (rank_n + (i+1) + " " + ranking [i] + " people\n");
    } 
  }
  void Start () {
    // WaitForSeconds in to_stage runs on scaled time, so a timeScale of 0 left by a stop screen
    // would keep it from finishing.
    Time.timeScale = 1;
    ranking = new int[RANKING_NUM];
    name = new string[RANKING_NUM];

    getRanking();
    Debug.Log("ranking " + ranking[0]);
    Debug.Log("name " + name[0]);  

    TextAsset tex = Resources.Load (RANKING_PREF_KEY) as TextAsset;
    // Line breaks after each ';' are folded away so that one Split gives one entry per score.
    txtArray = tex.text.Replace(";\n",";").Split (';');

    TextAsset tex2 = Resources.Load (RANKING_PREF_KEY +"_name") as TextAsset;
    txtArray2 = tex2.text.Replace(";\n",";").Split (';');
    
    if(ranking[0] == 0){
      for(int i = 0; i < txtArray.Length; i++){
	setRanking( 
		   int.Parse (txtArray [i]),
		   txtArray2 [i]
		   );
	Debug.Log("save default " + txtArray[i] +" "+ name[i]);      
  
      }
    }
    
    
    /*get save*/
    /*Scoreを取得するためのオブジェクト*/
    int s_dataB = PlayerPrefs.GetInt("Score_ALL_"+stage_num,0);
    if(s_dataB != 0){
      // '|' is removed because saveRanking uses it to separate names.
      setRanking(s_dataB, PlayerPrefs.GetString ("movie_name_"+stage_num).Replace("|", ""));
    }
    saveRanking();
    
    /*ランキングの順位表示*/
    screen_ranking();
    // Cleared after use so the same run is not ranked again on the next visit.
    PlayerPrefs.SetInt("Score_ALL_"+stage_num, 0);
    PlayerPrefs.SetString("movie_name_"+stage_num, string.Empty);
    StartCoroutine ("to_stage");
  }
  // Update is called once per frame
  void Update () {
    if(Input.GetButtonDown("Jump") || Input.GetButtonDown("Fire1")){
      if(on){
	Application.LoadLevel ("title");
      }
    }
  }

  IEnumerator to_stage(){
    yield return new WaitForSeconds(5);
    on = true;
  } 
}
