/*
 * Smoothly moves the camera so the target sits centered horizontally and 30% up the view. It
 * follows only x when xx is set, only y when yy is set (xx wins if both are set), and both axes
 * otherwise.
 */
using UnityEngine;

public class FollowingCameraScript : MonoBehaviour {
	
	public Transform target;
	public bool yy;
	public bool xx;
	public float dampTime = 0.15f;
	private Vector3 velocity = Vector3.zero;
	
	
	void Update () 
	{
		if (xx) 
		{if (target) 
			{
				Vector3 point = camera.WorldToViewportPoint(target.position);
				Vector3 x = new Vector3(0.5f, 0.3f, point.z);
				// World offset between the target and the spot it should occupy. Adding it to the
				// camera position gives the destination that SmoothDamp approaches over about
				// dampTime.
				Vector3 delta = target.position - camera.ViewportToWorldPoint(x);
				Vector3 destination = transform.position + delta;
				// The unfollowed axis is pinned to 0 rather than kept at its current value.
				transform.position = Vector3.SmoothDamp(transform.position,new Vector3(destination.x, 0, destination.z), ref velocity, dampTime);
			}
		}

		else if(yy)
		{
			if (target) 
			{
				Vector3 point = camera.WorldToViewportPoint(target.position);
				Vector3 x = new Vector3(0.5f, 0.3f, point.z);
				Vector3 delta = target.position - camera.ViewportToWorldPoint(x);
				Vector3 destination = transform.position + delta;
				transform.position = Vector3.SmoothDamp(transform.position, new Vector3(0, destination.y, destination.z), ref velocity, dampTime);
			}
		}

		else 
		{
			if (target) 
			{
				Vector3 point = camera.WorldToViewportPoint(target.position);
				Vector3 x = new Vector3(0.5f, 0.3f, point.z);
				Vector3 delta = target.position - camera.ViewportToWorldPoint(x);
				Vector3 destination = transform.position + delta;
				transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
			}
		}	
	}

}
