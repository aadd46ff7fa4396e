// Plays the Sing-Along Song's voice track while its video runs muted (SAS_GameController): Play starts at StartFrame (a video frame)
// and Pause stops it between phrases.
using UnityEngine;

public class SAS_AudioController : MonoBehaviour
{
	AudioSource audioSource;
	int startFrame;

	public int StartFrame
	{
		set { startFrame = value; }
	}

	public bool isPlayingAudio
	{
		get { return audioSource.isPlaying; }
	}

	public void LoadAudioFile()
	{
		audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.clip = Resources.Load(SAS_Constants._SOUNDS + SAS_Constants.STORY_TO_PLAY.Replace(".mp4", "_voiceover")) as AudioClip;
	}

	public void Play()
	{
		audioSource.time = startFrame * AGAllMediaPlayerUtils.FPS / 1000f;
		audioSource.Play();
	}

	public void Pause()
	{
		audioSource.Pause();
	}
}
