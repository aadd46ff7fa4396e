// Stand-in for Unity's UnityEngine.ParticleSystem (engine not available here): it keeps its settings and whether it plays, on Time.time; no particles are simulated.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		public bool playOnAwake = true;
		public float startDelay;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float playbackSpeed = 1f;
		public float emissionRate = 10f;
		public bool enableEmission = true;
		public int maxParticles = 1000;

		bool m_Playing;
		bool m_Paused;
		float m_Time;			// system time at the moment m_Since
		float m_Since;			// Time.time when m_Time was taken
		int m_Emitted;			// particles given by Emit, alive for startLifetime

		public float time
		{
			get { return m_Playing && !m_Paused ? m_Time + (Time.time - m_Since) * playbackSpeed : m_Time; }
			set { m_Time = value; m_Since = Time.time; }
		}

		// A system that does not loop stops once its last particles have lived out (duration + startLifetime).
		public bool isPlaying
		{
			get
			{
				if (m_Playing && !m_Paused && !loop && time >= startDelay + duration + startLifetime) {
					m_Playing = false;
					m_Time = 0f;
					m_Emitted = 0;
				}
				return m_Playing && !m_Paused;
			}
		}
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !isPlaying && !m_Paused; } }

		public int particleCount { get { return isPlaying ? Math.Min(maxParticles, m_Emitted) : 0; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (!isPlaying) {
				if (!m_Paused)
					m_Time = 0f;
				m_Since = Time.time;
				m_Playing = true;
				m_Paused = false;
			}
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Play(false);
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_Playing = false;
			m_Paused = false;
			m_Time = 0f;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Stop(false);
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			if (isPlaying) {
				m_Time = time;
				m_Paused = true;
			}
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Pause(false);
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			m_Emitted = 0;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Clear(false);
		}

		public void Emit(int count) { m_Emitted += Math.Max(0, count); }

		ParticleSystem[] Children()
		{
			ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>();
			return Array.FindAll(all, p => (object)p != this);
		}
	}
}
