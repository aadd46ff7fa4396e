// Plays voice-over clips one after another on its own AudioSource (Shape Building, Sense of Space): clips are queued with AddToQueue
// and PlayQueue plays the queue to its end.
using System.Collections.Generic;
using UnityEngine;

public class AudioQueue : MonoBehaviour
{
	List<AudioClip> queue = new List<AudioClip>();
	AudioSource audioSource;
	bool isPlayingQueue;

	void Awake()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	void Update()
	{
		if (isPlayingQueue && !audioSource.isPlaying)
		{
			PlayNext();
		}
	}

	public void AddToQueue(AudioClip _clip)
	{
		if (_clip != null)
		{
			queue.Add(_clip);
		}
	}

	public void AddToQueue(AudioClip[] _clips)
	{
		foreach (AudioClip clip in _clips)
		{
			AddToQueue(clip);
		}
	}

	public void PlayQueue()
	{
		if (!isPlayingQueue)
		{
			PlayNext();
		}
	}

	void PlayNext()
	{
		if (queue.Count == 0)
		{
			isPlayingQueue = false;
			return;
		}
		audioSource.clip = queue[0];
		queue.RemoveAt(0);
		audioSource.Play();
		isPlayingQueue = true;
	}
}
