/*
 * Destroys its game object once its AudioSource has stopped playing.
 */
using UnityEngine;

public class AutoDestroyAudioObject : MonoBehaviour 
{
	private AudioSource audio;

	void Start()
	{
		audio = GetComponent<AudioSource>();
	}

	void Update()
	{
		if (!audio.isPlaying)
		{
			Destroy(this.gameObject);
		}
	}
}
