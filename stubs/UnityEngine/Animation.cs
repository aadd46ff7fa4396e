// Stand-in for Unity's animation types (UnityEngine.Animation, AnimationState, AnimationClip, PlayMode, Animator, AnimatorStateInfo, RuntimeAnimatorController; engine not available here): clips have a length and play for it on Time.time; nothing moves.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationClip : Object
	{
		public float length = 1f;		// a placeholder clip lasts one second
		public float frameRate = 60f;
		public WrapMode wrapMode = WrapMode.Default;
		public bool legacy = true;

		public AnimationClip() { name = ""; }
	}

	public class AnimationState
	{
		internal Animation m_Animation;
		AnimationClip m_Clip;
		string m_Name;
		bool m_Enabled;
		float m_Time;			// time at the moment m_Since
		float m_Since;			// Time.time when m_Time was taken
		float m_Speed = 1f;

		public float weight;
		public int layer;
		public WrapMode wrapMode;

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			m_Animation = animation;
			m_Clip = clip;
			m_Name = name;
			wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
		}

		internal AnimationState Copy(Animation animation)
		{
			AnimationState copy = (AnimationState)MemberwiseClone();
			copy.m_Animation = animation;
			return copy;
		}

		public AnimationClip clip { get { return m_Clip; } }
		public string name { get { return m_Name; } set { m_Name = value; } }
		public float length { get { return m_Clip != null ? m_Clip.length : 0f; } }

		public bool enabled
		{
			get { Refresh(); return m_Enabled; }
			set
			{
				Refresh();
				if (value == m_Enabled)
					return;
				float t = time;
				m_Enabled = value;
				Rebase(t);
			}
		}

		public float speed
		{
			get { return m_Speed; }
			set { float t = time; m_Speed = value; Rebase(t); }
		}

		public float time
		{
			get
			{
				Refresh();
				return m_Enabled ? m_Time + (Time.time - m_Since) * m_Speed : m_Time;
			}
			set { Rebase(value); }
		}

		public float normalizedTime
		{
			get { float l = length; return l > 0f ? time / l : 0f; }
			set { time = value * length; }
		}

		internal WrapMode EffectiveWrapMode
		{
			get
			{
				WrapMode mode = wrapMode;
				if (mode == WrapMode.Default && m_Animation != null)
					mode = m_Animation.wrapMode;
				return mode == WrapMode.Default ? WrapMode.Once : mode;
			}
		}

		internal void Start()
		{
			if (!m_Enabled) {
				m_Enabled = true;
				Rebase(m_Speed < 0f && m_Time <= 0f ? length : m_Time);
			}
			weight = 1f;
		}

		internal void Stop()
		{
			m_Enabled = false;
			Rebase(0f);
		}

		void Rebase(float t)
		{
			m_Time = t;
			m_Since = Time.time;
		}

		// A clip that plays once stops, rewound, when its time runs out.
		void Refresh()
		{
			if (!m_Enabled || EffectiveWrapMode != WrapMode.Once)
				return;
			float t = m_Time + (Time.time - m_Since) * m_Speed;
			if ((m_Speed > 0f && t >= length) || (m_Speed < 0f && t <= 0f))
				Stop();
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_States = new List<AnimationState>();
		AnimationClip m_Clip;
		WrapMode m_WrapMode = WrapMode.Default;

		public bool playAutomatically = true;
		public bool animatePhysics;

		List<AnimationState> States { get { return m_States; } }

		internal override void OnCloned(Component original)
		{
			List<AnimationState> copies = new List<AnimationState>();
			foreach (AnimationState s in ((Animation)original).m_States)
				copies.Add(s.Copy(this));
			m_States = copies;
		}

		// The default clip; it is made one of the states if it is not one already (as the Inspector lists it).
		public AnimationClip clip
		{
			get { return m_Clip; }
			set
			{
				m_Clip = value;
				if (value != null && Find(value.name) == null)
					AddClip(value, value.name);
			}
		}

		// Also sets every state's wrap mode, as Unity does.
		public WrapMode wrapMode
		{
			get { return m_WrapMode; }
			set
			{
				m_WrapMode = value;
				foreach (AnimationState s in States)
					s.wrapMode = value;
			}
		}

		public AnimationState this[string name] { get { return Find(name); } }

		AnimationState Find(string name)
		{
			foreach (AnimationState s in States)
				if (s.name == name)
					return s;
			return null;
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.enabled;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
				return;
			List<AnimationState> states = States;
			AnimationState old = Find(newName);
			if (old != null)
				states.Remove(old);
			states.Add(new AnimationState(this, clip, newName));
			if (m_Clip == null)
				m_Clip = clip;
		}
		/// <summary>
		/// The frame range, and the loop-frame flag of the next overload, are ignored in this stub:
		/// the whole clip is added, unlike Unity, which adds only the frames from firstFrame to
		/// lastFrame.
		/// </summary>
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }

		public int GetClipCount() { return States.Count; }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			if (m_Clip == null)
				return false;
			return Play(m_Clip.name, mode);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		// An animation that is already playing goes on from where it is; the others stop.
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = Find(animation);
			if (state == null) {
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' to this animation.");
				return false;
			}
			foreach (AnimationState s in States)
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer) && s.enabled)
					s.Stop();
			state.Start();
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// The fade length is ignored in this stub: the animation switches at once as with Play,
		/// unlike Unity, which blends the weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Stop()
		{
			foreach (AnimationState s in States)
				s.Stop();
		}
		public void Stop(string name)
		{
			AnimationState s = Find(name);
			if (s != null)
				s.Stop();
		}

		// Applying a pose: nothing is posed here.
		public void Sample() { }

		public IEnumerator GetEnumerator() { return new List<AnimationState>(States).GetEnumerator(); }
	}

	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { name = ""; }
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;
		internal float m_NormalizedTime;
		internal float m_Length;
		internal bool m_Loop;

		public bool IsName(string name) { return name == m_Name || (m_Name != null && name.EndsWith("." + m_Name)); }
		/// <summary>
		/// Always false in this stub, unlike Unity, which compares the tag given to the current
		/// state.
		/// </summary>
		public bool IsTag(string tag) { return false; }
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public bool loop { get { return m_Loop; } }
		public int nameHash { get { return Animator.StringToHash(m_Name ?? ""); } }
		public int shortNameHash { get { return nameHash; } }
		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + (m_Name ?? "")); } }
	}

	// Keeps its parameters and the state last asked for by Play; there is no state machine to run, so triggers stay set until reset.
	public class Animator : Behaviour
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		string m_State = "";
		float m_StateStart;

		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		internal override void OnCloned(Component original)
		{
			m_Floats = new Dictionary<string, float>(m_Floats);
			m_Ints = new Dictionary<string, int>(m_Ints);
			m_Bools = new Dictionary<string, bool>(m_Bools);
		}

		public static int StringToHash(string name)
		{
			int h = 0;
			foreach (char c in name)
				h = h * 31 + c;
			return h;
		}

		public void SetTrigger(string name) { m_Bools[name] = true; }
		public void ResetTrigger(string name) { m_Bools[name] = false; }
		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
		public void SetInteger(string name, int value) { m_Ints[name] = value; }
		public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		/// <summary>
		/// The damping arguments are ignored in this stub and the value is set at once, unlike
		/// Unity, which moves the parameter toward the value over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_State = stateName;
			m_StateStart = Time.time - normalizedTime;
		}

		// A state lasts one second, like a placeholder clip.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			// The layer index is ignored in this stub: each layer reports the same state, unlike
			// Unity, which reports the state of the layer asked for.
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.m_Name = m_State;
			info.m_Length = 1f;
			info.m_NormalizedTime = (Time.time - m_StateStart) * speed;
			return info;
		}
	}
}
