// Stand-in for MediaPlayerCtrl (EasyMovieTexture's Android video player component, not shipped here): no file is decoded;
// after Load, Play starts the play position (and prints "video: FILE"), which advances with Time.deltaTime while playing (milliseconds), so frame-synced code runs.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	string fileName;

	float positionMs;
	float volume = 1f;
	bool playing;

	public void Load (string strFileName)
	{
		fileName = strFileName;
		positionMs = 0f;
		playing = false;
	}

	public void Play ()
	{
		playing = true;
		Host.Print ("video: " + fileName);
	}

	public void Pause ()
	{
		playing = false;
	}

	public void Stop ()
	{
		playing = false;
		positionMs = 0f;
	}

	public bool IsPlayingVideo ()
	{
		return playing;
	}

	public void Call_SetSeekPosition (int iSeek)
	{
		positionMs = iSeek;
	}

	public int GetSeekPosition ()
	{
		return (int)positionMs;
	}

	public void SetVolume (float fVolume)
	{
		volume = fVolume;
	}

	void Update ()
	{
		if (playing)
			positionMs += Time.deltaTime * 1000f;
	}
}
