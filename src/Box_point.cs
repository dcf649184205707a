using UnityEngine;

public class Box_point : MonoBehaviour {
	public int point;
	public int point_MAX;
	public float voltage;
	public float voltage_MAX;
	public GameObject player;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
