/*
 * Turns on each child of its object one by one at 0.1 s intervals, waits 0.5 s, then turns them
 * off in the same order and destroys the object.
 */
using UnityEngine;
using System.Collections;
public class Fire_bar : MonoBehaviour {

	void Start () {
		StartCoroutine("enable_child");
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public IEnumerator enable_child()
	{
		Debug.Log ("fire_bar");
		foreach(Transform child in transform ) {
			yield return new WaitForSeconds (0.1f);
			GameObject obj = child.gameObject;
			obj.SetActiveRecursively (true);
		}
		yield return new WaitForSeconds (0.5f);
		foreach(Transform child in transform ) {
			yield return new WaitForSeconds (0.1f);
			// Skips any child that was destroyed during the wait.
			if(child!=null){
				GameObject obj = child.gameObject;
				obj.SetActiveRecursively (false);
			}
		}
		yield return new WaitForSeconds (0.1f);
		Destroy(gameObject);
		
	}
	
}
