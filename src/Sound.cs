/*
 * Plays the game's sounds through one instance, made on a new object when there is none. Effects
 * and speech overlap as one-shots; charge is a looping source that callers keep running and pitch.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	protected static Sound instance;
	public AudioSource charge;
	protected AudioSource effects;
	protected AudioSource speech;
	
	public static Sound GetInstance() {
		if(instance == null)
			instance = new GameObject("Sound").AddComponent<Sound>();
		return instance;
	}
	
	void Awake () {
		effects = gameObject.AddComponent<AudioSource>();
		speech = gameObject.AddComponent<AudioSource>();
		charge = gameObject.AddComponent<AudioSource>();
		charge.loop = true;
	}
	
	public void PlaySoundEffect(AudioClip[] clips, float volume) {
		effects.PlayOneShot(clips[Random.Range(0,clips.Length)],volume);
	}
	
	// The pitch is picked within pitch ± pitchRange.
	public void PlaySoundSpeech(AudioClip[] clips, float volume, float pitch, float pitchRange) {
		speech.pitch = pitch + (Random.value*2-1)*pitchRange;
		speech.PlayOneShot(clips[Random.Range(0,clips.Length)],volume);
	}
	
	// Restarts the loop only when the clip changes.
	public void StartCharge(AudioClip clip, float volume) {
		if(charge.clip != clip) {
			charge.clip = clip;
			charge.Play();
		}
		charge.volume = volume;
	}
}
