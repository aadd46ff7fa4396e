// Stand-in for Unity's yield instructions and Coroutine (engine not available here): what a coroutine can wait on; the host resumes them.
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	// Something a coroutine can yield and wait on until keepWaiting turns false (WWW, AsyncOperation implement it).
	internal interface IYieldDone
	{
		bool keepWaiting { get; }
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	// What Resources.UnloadUnusedAssets (and level loads) hand back: already done here.
	public class AsyncOperation : YieldInstruction, IYieldDone
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public bool allowSceneActivation = true;
		bool IYieldDone.keepWaiting { get { return !isDone; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_MethodName;
		internal IEnumerator m_Routine;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Finished;
		// what it waits on now
		internal object m_Wait;
		internal int m_WaitFrame;
		internal float m_WaitUntil;

		internal Coroutine() { }
	}
}
