/*
 * Plays the ending script from a text resource, one segment every change_mes seconds, each with
 * its matching sprite. The entered title and the stage and total scores are filled into each
 * segment. After the last segment it ranks the total and loads the ranking scene. mes_int is the
 * shared current segment, and iii counts the intervals after the last one.
 */
using UnityEngine;

public class UI_ED_1 : MonoBehaviour {
	
	public int stage_Langth;
	public string stage_Name;
	public int stage_num;
	public int[] stg_score;
	public UnityEngine.UI.Text message;
	public UnityEngine.UI.Image image;
	public Sprite[] image_sp;

	float timer;
	int mes_array;
	int mes_int;
	public string mes;
	public float change_mes;
	public string[] txtArray;
	int iii;
	int ALL;
	bool all_b;

	public int[] rank;
	public UnityEngine.UI.Text message_rank;
	int rs;
			// Use this for initialization
	void Start () {
		
		TextAsset srcText = Resources.Load(mes) as TextAsset;
		// Line breaks right after ';' are dropped, then the text is split on ';', so each
		// ';'-terminated chunk is one segment.
		txtArray = srcText.text.Replace(";\n",";").Split(';');
		
		// Reads stage_Langth + 1 saved scores, with keys stage_Name1 upward, so stg_score needs at
		// least that many slots.
		for (int i = 0; i <= stage_Langth; i++) {	//stage_langth分
			stg_score [i] = PlayerPrefs.GetInt (stage_Name + (i + 1), 0);

		}

		mes_replice ();

		message.text = txtArray [mes_int];
	}
	
		// Update is called once per frame
	void Update () {

		Debug.Log ("mes" + txtArray [mes_int] + " " + stg_score [1]);
		timer += Time.deltaTime;


		if (timer > change_mes) {

			if (mes_int >= txtArray.Length-1) { //終わったら
				timer = 0;
				iii++;

				// At iii 1 the music stops and the rank appears; at iii 3 the scene changes, so
				// the rank stays up for two intervals.
				if (iii == 1) {
					SoundManager.Instance.StopBGM ();
					Rank ();
				}
				if (iii == 2) {		// soundをしばらくならしたら

				}

				if (iii == 3) {
					to_ranking ();						// soundを終了
				}



			} else if (mes_int < txtArray.Length) { // 文章をすすめる
				mes_int ++;
				mes_replice ();
				
				message.text = txtArray [mes_int];
				// A null sprite entry hides the image by making it fully transparent.
				if(image_sp[mes_int]){

					image.color = Color.white;
					image.sprite = image_sp[mes_int];
				}else{
					image.color = new Color(0,0,0,0);
				}

				if (mes_int != txtArray.Length - 1) {	// 最後の文章に行くまで文字sizeは変えない
					message.fontSize = 26;
				}else{
					message.fontSize = 36;
				}




				timer = 0;


			}

		}

	}

	void mes_replice(){
		// Only the segment about to be shown is filled in.
		txtArray [mes_int] = txtArray [mes_int].Replace ("[????]", PlayerPrefs.GetString ("movie_name_" + stage_num, "NOTITLE"));

		for (int i = 0; i < stg_score.Length; i++) {
			Debug.Log(" stg_score " + stg_score[i]);
			string score_name = stg_score[i].ToString();
			// Placeholder [n] becomes stage n's score, e.g. [2] takes stg_score[1].
			txtArray[mes_int] = txtArray[mes_int].Replace("[" + (i+1) + "]" , score_name );
			
		}

		//TOTALが計算されていなかったら
		if (!all_b) {
			for (int i = 0; i < stg_score.Length; i++) {
				ALL += stg_score [i];
			}
			all_b = true;
		}

		//TOTALに計算した値を入れる
		string ScoreAll = ALL.ToString();
		txtArray[mes_int] = txtArray[mes_int].Replace("[!!!!]",ScoreAll);

		//Ranking用
		PlayerPrefs.SetInt("Score_ALL_" + stage_num, ALL);
	}

	void Rank(){
		
		// Each threshold the total beats overwrites the grade, so with ascending thresholds the
		// highest one wins; e.g. rank {100,200,300} and total 250 gives E, then C.
		for (int i = 0; i < rank.Length; i++) {
			if(ALL > rank[i]){	//ALLが各ランクより大きい場合

			switch (i) {	//配列i番目
				case 0:
					message_rank.text = "E";
					message_rank.fontSize = 28;
					message_rank.color = Color.blue;
					rs = 8;
					break;
				case 1:
					message_rank.text = "C";
					message_rank.color = Color.cyan;
					message_rank.fontSize = 38;
					rs = 8;
					break;
				case 2:
					message_rank.text = "B";
					message_rank.color = Color.green;
					rs = 9;
					message_rank.fontSize = 48;
					break;
				case 3:
					message_rank.text = "A";
					message_rank.color = Color.magenta;
					message_rank.fontSize = 58;
					rs = 10;
					break;
				case 4:
					message_rank.text = "A+";
					message_rank.color = Color.red;
					message_rank.fontSize = 58;
					rs = 11;
					break;
				case 5:
					message_rank.text = "A++";
					message_rank.color = Color.red;
					message_rank.fontSize = 58;
					rs = 11;
					break;
				case 6:
					message_rank.text = "S";
					message_rank.color = Color.yellow;
					message_rank.fontSize = 58;
					rs = 12;
					break;
				// Indexes from 7 up fall back to F.
				default:
					message_rank.text = "F";
					message_rank.fontSize = 28;
					message_rank.color = Color.gray;
					rs = 7;
					break;

				}
			}else if(ALL <= rank[0]){
				message_rank.text = "F";
				message_rank.fontSize = 28;
				message_rank.color = Color.gray;
				rs = 7;
				break;
			}

		}
		SoundManager.Instance.PlaySE (rs);

	}

	void to_ranking(){
		Debug.Log ("Ranking_" + stage_num);

		//ステージ毎の得点リセット
		for (int i = 0; i <= stage_Langth; i++) {
			// Clears the stage scores and mission counters for a fresh run; mes_replice has
			// already stored the total as Score_ALL_.
			PlayerPrefs.SetInt (stage_Name +(i+1), 0);
		}
		
		//mission失敗からのやり直しを失くす
		PlayerPrefs.SetInt ("mission1", 0);
		PlayerPrefs.SetInt ("mission2", 0);
		PlayerPrefs.SetInt ("mission3", 0);
		PlayerPrefs.SetInt ("Take", 0);
		Application.LoadLevel ("Ranking_" + stage_num);
		

	}
}
