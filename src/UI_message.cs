/*
 * Types resource text one character per tick, treating semicolons as sentence breaks. Update calls
 * setMes once more than mes_spd seconds accumulate; each call appends a character with a random
 * voice, or at a sentence's end pauses, clears and advances. Past the last sentence, sen_change
 * hands off to staff_wall or activates child objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_message : MonoBehaviour {
	public Text message;

	private int mes_file = 1;

	public string mes;

	public float mes_spd;
	
	private int mes_int;
	private int mes_array;
	
	private string mes_now;

	private int num;

	private string s;

	private float timer;
	private float timer2;
	public string[] txtArray;

	public bool crank_up = false;

	void Start () {
	}
	
	void Update ()
	{
		timer += Time.deltaTime;
		if ( mes_spd < timer ) { setMes(); }

	}
	void setMes ()
	{
		string message_text = (Resources.Load (mes) as TextAsset).text;
		// Dropping the newline after each semicolon keeps it out of the start of the next
		// sentence.
		txtArray = message_text.Replace (";\n", ";").Split (';');

		if (mes_array >= txtArray.Length){
			sen_change();
		} else if (mes_array < txtArray.Length){
			s = txtArray[mes_array];

			if(mes_int >= s.Length){
				// timer here is just over mes_spd, so with mes_spd 0.1 the total passes 0.3 after
				// about three calls.
				timer2 += timer;
				if (timer2 > mes_spd * 3) {
					timer2 = 0;
					mes_int = 0;
					mes_array++;
					// Clearing only when another sentence follows keeps the final one on screen.
					if(mes_array < txtArray.Length){
						message.text = string.Empty;
					}
				}
			} else {
				message.text += s[mes_int];
				int num = Random.Range( 18, 20 );
				SoundManager.Instance.PlayVoice( num );
				mes_int++;
			}
			timer = 0;


		}
	}

	void sen_change ()
	{
		if( crank_up == false ){
			GameObject ic = GameObject.Find("staff_wall");
			staff_wall sc = ic.GetComponent<staff_wall>();
			sc.sen_change();

		} else {
			
			foreach(Transform tra in transform)
			{
				GameObject go = tra.gameObject;
				go.SetActiveRecursively(true);		
				Destroy(this);
			}
			
		}


	}
}
