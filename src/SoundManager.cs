/*
 * Publishes itself in Awake; play looks up clips by name and plays each match on this object's
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager _soundManager;

	public AudioClip[] clips;

	void Awake()
	{
		_soundManager = this;
	}

	public void play(string clipName)
	{
		AudioSource source = GetComponent<AudioSource>();
		foreach (AudioClip clip in clips)
		{
			if (clip.name == clipName)
			{
				source.clip = clip;
				source.Play();
			}
		}
	}
}
