// Stand-in for Unity's UnityEngine.Time (engine not available here): a fixed step per frame, set by the host.
namespace UnityEngine
{
	public static class Time
	{
		internal static float m_Time, m_DeltaTime, m_Realtime, m_LevelLoadTime;
		internal static int m_FrameCount;
		static float m_TimeScale = 1f;

		public static float time { get { return m_Time; } }
		public static float deltaTime { get { return m_DeltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale {
			get { return m_TimeScale; }
			set { m_TimeScale = value; }
		}
		/// <summary>
		/// Advances only by the host's fixed step each frame in this stub, unlike Unity, which
		/// reads the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return m_Realtime; } }
		public static int frameCount { get { return m_FrameCount; } }
		public static float timeSinceLevelLoad { get { return m_Time - m_LevelLoadTime; } }

		internal static void Advance(float step)
		{
			m_DeltaTime = step * m_TimeScale;
			m_Time += m_DeltaTime;
			m_Realtime += step;
			m_FrameCount++;
		}

		internal static void Reset()
		{
			m_Time = m_DeltaTime = m_Realtime = m_LevelLoadTime = 0f;
			m_FrameCount = 0;
			m_TimeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
