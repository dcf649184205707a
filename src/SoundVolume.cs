/*
 * SoundVolume is a serializable set of volume levels for background music, voice and sound effects
 * plus a mute flag; Init restores every volume to 1 and unmutes.
 */
using UnityEngine;

/// <summary>
/// 音量
/// </summary>
[System.Serializable]

public class SoundVolume
{
	public bool Mute = false;
	public float BGM = 1.0f;
	public float Voice = 1.0f;
	public float SE = 1.0f;
	public void Init(){
		BGM = 1.0f;
		Voice = 1.0f;
		SE = 1.0f;
		Mute = false;
	}
}
