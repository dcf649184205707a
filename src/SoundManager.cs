/*
 * Plays background music, sound effects and voices by index, each kind on its own AudioSource at
 * the level that volume gives it, all silent while volume.Mute is set. Instance is the scene's
 * SoundManager, made on a new GameObject when there is none.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public SoundVolume volume = new SoundVolume();
	public AudioClip[] BGM;
	public AudioClip[] SE;
	public AudioClip[] Voice;
	public AudioSource BGMsource;
	public AudioSource SEsource;
	public AudioSource VoiceSource;
	static SoundManager instance;

	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<SoundManager>();
			}
			if (instance == null) {
				instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			}
			return instance;
		}
	}

	void Awake () {
		BGMsource = gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;
		SEsource = gameObject.AddComponent<AudioSource>();
		VoiceSource = gameObject.AddComponent<AudioSource>();
	}

	void Update () {
		level();
	}

	void level(){
		BGMsource.volume = volume.BGM;
		SEsource.volume = volume.SE;
		VoiceSource.volume = volume.Voice;
		BGMsource.mute = SEsource.mute = VoiceSource.mute = volume.Mute;
	}

	public void PlayBGM(int i){
		AudioClip c = clip(BGM, i);
		//同じ曲は最初からにしない
		if (BGMsource.isPlaying && BGMsource.clip == c) {
			return;
		}
		play(BGMsource, c);
	}

	public void StopBGM(){
		BGMsource.Stop();
	}

	//効果音は前の音を止めずに重ねる
	public void PlaySE(int i){
		AudioClip c = clip(SE, i);
		if (c != null) {
			level();
			SEsource.PlayOneShot(c);
		}
	}

	public void PlayVoice(int i){
		play(VoiceSource, clip(Voice, i));
	}

	void play(AudioSource source, AudioClip c){
		if (c == null) {
			return;
		}
		level();
		source.clip = c;
		source.Play();
	}

	//音が無い番号は鳴らさない
	static AudioClip clip(AudioClip[] clips, int i){
		if (clips == null || i < 0 || i >= clips.Length) {
			return null;
		}
		return clips[i];
	}
}
