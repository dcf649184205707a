/*
 * Sets IsFinish to true when OnAnimationFinish is called; nothing here clears it again.
 */
using UnityEngine;

public class test_yellow : MonoBehaviour {
	public bool IsFinish;
	
	public void OnAnimationFinish(){
		IsFinish = true;
	}
}
