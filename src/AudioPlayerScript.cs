/*
 * Plays one-shot clips through its object's AudioSource, and Awake publishes the latest instance
 * as Instance.
 */
using UnityEngine;

public class AudioPlayerScript : MonoBehaviour
{
	public static AudioPlayerScript Instance;

	void Awake()
	{
		Instance = this;
	}

	public void PlaySound(AudioClip clip)
	{
		GetComponent<AudioSource>().PlayOneShot(clip);
	}
}
