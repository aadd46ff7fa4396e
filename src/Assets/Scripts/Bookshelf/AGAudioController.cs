// Plays a storybook's voice-over while its video runs muted (SB_GameController): one AudioSource, played for one phrase at a time
// from the phrase's StartFrame (SB_DataManager) and paused between phrases; a phrase lasts from its StartFrame to its EndFrame.
using UnityEngine;

public class AGAudioController : MonoBehaviour
{
	static AGAudioController instance;

	SB_DataManager dataManager;
	AudioSource audioSource;

	public static AGAudioController GetInstance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("AGAudioController");
				instance = go.AddComponent<AGAudioController>();
				instance.audioSource = go.AddComponent<AudioSource>();
			}
			return instance;
		}
	}

	public void InitDataManagerInstance()
	{
		dataManager = SB_DataManager.GetInstance;
	}

	public void LoadAudioFile(string _fileName)
	{
		audioSource.clip = Resources.Load(SB_Constants._CLIPS + _fileName) as AudioClip;
	}

	public void Play()
	{
		audioSource.time = dataManager.StartFrame * AGAllMediaPlayerUtils.FPS / 1000f;
		audioSource.Play();
	}

	public void Pause()
	{
		audioSource.Pause();
	}

	public float PhraseDurationInSeconds
	{
		get { return (dataManager.EndFrame - dataManager.StartFrame) * AGAllMediaPlayerUtils.FPS / 1000f; }
	}
}
