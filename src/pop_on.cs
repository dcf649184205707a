/*
 * Spawns the pop prefab here and writes the received number into its first child Text. Values of
 * 10000 and up are shown in yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class pop_on : MonoBehaviour {

	// Use this for initialization
	public GameObject pop;
	void Start () {
	
	}

	void on(int i){
		var H = Instantiate (pop, new Vector2 (transform.position.x, transform.position.y), Quaternion.identity) as GameObject;
		H.name = H.name.Replace ("(Clone)", string.Empty);
		Text text=H.GetComponentInChildren<Text>();
		Debug.Log (text);
		text.text = i.ToString();
		if(i>=10000)
		{
			text.color=Color.yellow;
		}
	}
}
