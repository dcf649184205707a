/*
 * Holds the point and voltage an enemy awards when hit, with their maximums; bullet_up reads point
 * and voltage.
 */
using UnityEngine;

public class Enemy_p : MonoBehaviour {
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
