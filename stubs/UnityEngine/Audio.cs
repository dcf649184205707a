// Stand-in for the Unity engine: audio sources and clips. No sound is made; a source shows what it
// plays through clip, isPlaying, volume and mute, and keeps the clips of PlayOneShot in shots.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		// The host's part: each clip given to PlayOneShot, in order, for the host to read and clear.
		public List<AudioClip> shots = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { shots.Add(clip); }
	}
}
