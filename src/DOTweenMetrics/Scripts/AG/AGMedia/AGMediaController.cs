/*
 * Contract for a video player: create it at a size, optionally positioned, then load videos by
 * name or game/book index and control playback by frame.
 */
using UnityEngine;

public interface AGMediaController
{
	GameObject CreateMediaPlayer(float width, float height);
	void CreateMediaPlayer(float width, float height, Vector3 position);

	void InitializeMediaPlayer();

	void LoadVideoByName(string videoName);

	void LoadVideoByName(string _storyName, AGGameIndex index);

	void LoadVideoByName(string _storyName, AGBookIndex index);
	
	void ChangeVideoPosition(Vector3 pos);

	/// <summary>
	/// Plays frames _startFrame through _endFrame, repeating if asked; _fps is 30 when the caller
	/// omits it.
	/// </summary>
	void PlayChunk(int _startFrame, int _endFrame, bool _shouldRepeat, float _fps = 30);

	void VideoChunkFinishedPlaying();

	void PlayVideo();

	void PauseVideo();
	
	void ResumeVideo();
	
	void StopVideo();

	bool isPlayingVideo();

	void SetCurrentFrame(int _frameNumber);

	void SetVolume(float volume);

	float DelayToPauseVideo();

	int GetCurrentFrame();
}
