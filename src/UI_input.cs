/*
 * Runs the title-entry dialogue as a state machine on MOVE: "input" and "hyouji" type out a text
 * resource, "choice" waits for Y or N, and any other value idles. When a resource ends, setMes
 * picks the next state: the confirmation leads to choice, yarinaoshi reopens the input field, and
 * go_to_ED loads the ending. Input_movie saves the typed title and starts the confirmation.
 */
using UnityEngine;

public class UI_input : MonoBehaviour {

	public UnityEngine.UI.Text inputText;
	public UnityEngine.UI.InputField inputField;
	public UnityEngine.UI.Text message;

	string mes;
	string input_menu = string.Empty;

	public string y_n;	//画像枠内のテキスト
	public string go_to_ED;
	public string yarinaoshi;


	private string MOVE;

	public string[] txtArray;
	int mes_int;
	int mes_array;
	public float mes_spd;
	string s;
	float timer;
	float timer2;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		switch (MOVE) {
		case "choice":
			Choice_on ();
			break;
		case "input":
			setMes (input_menu);
			break;
		case "hyouji":
			Input_end ();
			break;
		default:
			break;
		}

		Debug.Log("input_menu sta " + input_menu + " MOVE = " + MOVE);

	}

	void Choice_on(){

		// GetKey reads held keys, so Y wins if both are down.
		if (Input.GetKey (KeyCode.Y)) {
			message.text = string.Empty;
			Debug.Log("key Y");
			input_menu = go_to_ED;
			MOVE = "input";


		} else if (Input.GetKey (KeyCode.N)) {
			message.text = string.Empty;
			input_menu = yarinaoshi;
			Debug.Log("key N");
			MOVE = "input";
		}


	}
	void Input_end(){

		//入力が終わってもう一度文章を流すときは
		setMes (input_menu);
	}

	void Input_enable(){		//入力画面を表示させる
		//InputField
		foreach (Transform child in transform) {
			GameObject g = child.gameObject;
			g.SetActiveRecursively(true); // 子以下のゲームオブジェクトを表示する
		}
	}

	void Input_movie(){		//入力から映画名を読み取る

		Debug.Log ("input");
		mes = inputField.text;
		
		string s = Application.loadedLevelName;
		int len = s.Length;
		// The stage number is the scene name's last character; e.g. "Stage_2" saves under
		// movie_name_2, which the ending reads for [????].
		string sub = s.Substring (len - 1);
		if (mes == string.Empty) {
			mes = "NoTitle";
		}
		
		Debug.Log (" player pref is movie_name_" + sub + " set String" + mes);
		
		PlayerPrefs.SetString ("movie_name_" + sub, mes);
		
		//InputFieldはけす
		GameObject field_object = GameObject.Find("InputField");
		field_object.SetActiveRecursively(false); // 対象の子以下のゲームオブジェクトを全て消す
		message.text = string.Empty;
		
		MOVE = "hyouji";
		input_menu =  y_n;
	}
	

	void setMes(string str){	//txt文を読みこんでくる

		// The resource is reloaded and re-split on every frame that text plays.
		TextAsset srcText = Resources.Load(str) as TextAsset;
		txtArray = srcText.text.Replace(";\n",";").Split(';');
		
		// mes_array passes the last segment only after its hold, so the reset happens on the
		// following frame.
		if (mes_array >= txtArray.Length) {	//終了ページだったら
			
			
			//入力からもう一度選べるようにするか、阻止するか
			MOVE = "input";
			mes_array = 0;
			mes_int = 0;
			if(input_menu == y_n){
				MOVE = "choice";
			}else if(input_menu == yarinaoshi){
				MOVE = string.Empty;
				Input_enable();
			}else if(input_menu == go_to_ED){
				MOVE = string.Empty;
				sen_change();
			}


		} else if (mes_array < txtArray.Length) {	//終了でなく、話が続くとき
			
			txtArray[mes_array] = txtArray[mes_array].Replace("[????]" , mes);
			s = txtArray[mes_array];

			timer2 += Time.deltaTime;
			// Types one character every mes_spd seconds with voice 18 or 19, then holds a finished
			// segment for three times mes_spd.
			if(mes_int >= s.Length){	//s文のすべて読み込んだら
				if(timer2 > mes_spd * 3){	//少し待つ
					timer2 = 0;
					mes_int = 0;
					mes_array ++;
					// The last segment stays on screen until the state changes.
					if(mes_array < txtArray.Length){	//まだ話が続くので
						message.text =  string.Empty;
					}				
				}
						
			}else if(timer2 > mes_spd){
				message.text += s[mes_int];
				//voice
				int v = Random.Range(18,20);
				SoundManager.Instance.PlayVoice(v);

				mes_int ++;
				timer2 = 0;
				
				
			}
			
			timer = 0;
		}
	}
	
	void sen_change(){

		string s = Application.loadedLevelName;
		int len = s.Length;
		string sub = s.Substring (len - 1,1);
		Application.LoadLevel ("Ending_" + sub);
		
	}
}
