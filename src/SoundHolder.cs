/*
 * Only stores five clip arrays, set in the inspector, by sound category.
 */
using UnityEngine;

public class SoundHolder : MonoBehaviour{

	public AudioClip[] attackSounds;
	public AudioClip[] defendSounds;
	public AudioClip[] hitSounds;
	public AudioClip[] deathSounds;
	public AudioClip[] effortSounds;

}
