/*
 * Figure the player can rescue. The first player touch awards point_item and voltage_item, shows a
 * popup through the "on" message, counts mission3 and swaps sprites. Taking max hits instead
 * spawns human_A, takes back one mission3 count and removes the figure.
 */
using UnityEngine;

public class human : MonoBehaviour {

	public GameObject human_A;
	public int point_item;
	public float voltage_item;
	private bool on;
	public Sprite thank;
	public Sprite thank_B;
	public int max;
	private int toh;
	public bool mission3=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		void OnCollisionEnter2D (Collision2D col)
		{
		if (col.gameObject.tag == "Player") {
			if (!on) {
				SoundManager.Instance.PlaySE(5);
				if(mission3)
				{
				int get = PlayerPrefs.GetInt ("mission3",0);
				PlayerPrefs.SetInt ("mission3",get+=1);
					
				}
				Player_point pp = col.gameObject.GetComponent<Player_point> ();
				pp.point += point_item;
				pp.voltage += voltage_item;
				int taaget;
				// The popup value uses voltage after this pickup. With point_item 50, it gives
				// 5000 at exactly 100, 50 at 1 or less, and 150 at 30 (50×30/10, rounded up).
				if(pp.voltage==100)
				{
					taaget=Mathf.CeilToInt(point_item*pp.voltage);
				}
				else if(pp.voltage<=1)
				{
					taaget=Mathf.CeilToInt(point_item);
				}
				else
				{
					taaget=Mathf.CeilToInt((point_item*pp.voltage)/(10));
				}

				// SendMessage reaches pop_on's private on(int) when that component is attached
				// here.
				SendMessage ("on",taaget);
				foreach (Transform child in transform) {
					SpriteRenderer s =  child.gameObject.GetComponent<SpriteRenderer> ();
					s.sprite = thank;
					s = gameObject.GetComponent<SpriteRenderer> ();
					s.sprite = thank_B;
					}
				on = true;
				}
			}

		}

		private void Blink()
		{
			toh++;
		// With max 3, the second hit fills Enemy_p to its maximums and the third releases human_A.
		if (toh == max-1) {		
			Enemy_p enemy = gameObject.GetComponent <Enemy_p>();  
			enemy.point = enemy.point_MAX;  
			enemy.voltage = enemy.voltage_MAX;
		}
		if (toh >=max) {
			var S = Instantiate (human_A, new Vector2 (transform.position.x, transform.position.y + 0.2f), Quaternion.identity) as GameObject;
			S.name = S.name.Replace ("(Clone)", string.Empty);
			SoundManager.Instance.PlayVoice(16);
			// The spawn point is straight above, so this velocity is (0, 0.5).
			S.rigidbody2D.velocity = ((S.transform.position - transform.position).normalized * 0.5f);
			if(mission3)
			{
				int get = PlayerPrefs.GetInt ("mission3",0);
				PlayerPrefs.SetInt ("mission3",get-=1);
			}
			Destroy (gameObject);
		}
		}
}
