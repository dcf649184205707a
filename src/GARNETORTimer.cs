/*
 * Gives the real time of the last frame, unaffected by Time.timeScale, for the screens that count
 * while time is stopped.
 */
using UnityEngine;

public class GARNETORTimer {
	public static readonly GARNETORTimer Instance = new GARNETORTimer();

	public float deltaTime {
		get { return Time.unscaledDeltaTime; }
	}
}
