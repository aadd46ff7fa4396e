// Stand-in for Unity's UnityEngine.AudioSource and AudioClip (engine not available here): nothing is heard; playing a clip prints "sound: <clip name>" through Host.Print and the source reports isPlaying for the clip's length in game time.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal float m_Length = 1f;
		internal int m_Frequency = 44100;
		internal int m_Channels = 1;

		// Unity 4 scripts call `new AudioClip()`: a silent clip of the placeholder length.
		public AudioClip() { }
		internal AudioClip(string name) { this.name = name; }

		public float length { get { return m_Length; } }
		public int samples { get { return (int)(m_Length * m_Frequency); } }
		public int frequency { get { return m_Frequency; } }
		public int channels { get { return m_Channels; } }
		public bool isReadyToPlay { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip clip = new AudioClip(name);
			clip.m_Frequency = frequency;
			clip.m_Channels = channels;
			clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return clip;
		}
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return Create(name, lengthSamples, channels, frequency, false, stream); }
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		bool m_Playing;			// started by Play/PlayDelayed and not stopped
		bool m_Paused;
		float m_StartTime;		// Time.time at which the clip (re)started from position 0
		float m_PausedAt;		// clip position when paused
		float m_OneShotEnd = -1f;
		bool m_DelayedPrint;

		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public int priority = 128;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public bool ignoreListenerVolume;
		public bool ignoreListenerPause;
		public bool bypassEffects;
		public float panLevel = 1f;
		public float pan;
		public float dopplerLevel = 1f;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		float ClipLength { get { return m_Clip == null ? 0f : m_Clip.m_Length; } }

		public bool isPlaying
		{
			get
			{
				if (m_OneShotEnd >= 0f && Time.time < m_OneShotEnd) return true;
				if (!m_Playing || m_Paused || m_Clip == null) return false;
				// Pitch is not taken into account in this stub: the clip runs for its length in
				// game time, unlike Unity, where a higher pitch ends the clip sooner.
				return loop || Time.time < m_StartTime + ClipLength;
			}
		}

		public float time
		{
			get
			{
				if (m_Clip == null) return 0f;
				if (m_Paused) return m_PausedAt;
				if (!m_Playing) return 0f;
				float t = Math.Max(0f, Time.time - m_StartTime);
				if (loop && ClipLength > 0f) return t % ClipLength;
				return Math.Min(t, ClipLength);
			}
			set
			{
				if (m_Paused) m_PausedAt = value;
				else m_StartTime = Time.time - value;
			}
		}

		public void Play()
		{
			m_Paused = false;
			m_Playing = m_Clip != null;
			m_StartTime = Time.time;
			m_DelayedPrint = false;
			if (m_Clip != null) Host.Print("sound: " + m_Clip.name);
		}

		public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

		public void PlayDelayed(float delay)
		{
			if (delay <= 0f) { Play(); return; }
			m_Paused = false;
			m_Playing = m_Clip != null;
			m_StartTime = Time.time + delay;
			if (m_Clip == null) return;
			m_DelayedPrint = true;
			Delayed.Add(this);
			if (!s_Hooked) { s_Hooked = true; Host.BeforeUpdate += PrintDelayed; }
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			Host.Print("sound: " + clip.name);
			m_OneShotEnd = Math.Max(m_OneShotEnd, Time.time + clip.m_Length);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_DelayedPrint = false;
			m_OneShotEnd = -1f;
		}

		public void Pause()
		{
			if (!m_Playing || m_Paused) return;
			m_PausedAt = time;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused) return;
			m_Paused = false;
			m_StartTime = Time.time - m_PausedAt;
		}

		// Unity plays a source with playOnAwake and a clip when its object first becomes active (the host calls this then).
		internal void PlayOnAwake()
		{
			if (playOnAwake && enabled && m_Clip != null) Play();
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		/// <summary>
		/// Only prints in this stub, unlike Unity, which creates a temporary object with an
		/// AudioSource at the position and destroys it when the clip ends.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			Host.Print("sound: " + clip.name);
		}

		// PlayDelayed: the line is printed on the frame the sound starts.
		static readonly List<AudioSource> Delayed = new List<AudioSource>();
		static bool s_Hooked;

		static void PrintDelayed()
		{
			for (int i = Delayed.Count - 1; i >= 0; i--)
			{
				AudioSource s = Delayed[i];
				if (s == null || !s.m_DelayedPrint) { Delayed.RemoveAt(i); continue; }
				if (Time.time < s.m_StartTime) continue;
				Delayed.RemoveAt(i);
				s.m_DelayedPrint = false;
				if (s.m_Playing && s.m_Clip != null) Host.Print("sound: " + s.m_Clip.name);
			}
		}
	}
}
