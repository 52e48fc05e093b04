// Stand-in for UnityEngine.MonoBehaviour and the coroutine types (Unity is not here). The player loop
// that calls the scripts lives in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool onEnabled;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.startCoroutine(this, routine); }

		public void StopCoroutine(IEnumerator routine) { EngineHost.stopCoroutines(this, routine); }

		public void StopCoroutine(Coroutine routine) { EngineHost.stopCoroutines(this, routine.root); }

		public void StopAllCoroutines() { EngineHost.stopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1f }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float since;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	public sealed class WaitForEndOfFrame
	{
		public WaitForEndOfFrame() { }
	}

	/// <summary>Scenes are built at once here; the operation still reports its progress over ten frames,
	/// as a loading screen shows it, and has finished from the tenth frame on.</summary>
	public class AsyncOperation
	{
		readonly int started = EngineHost.frameCount;

		public float progress { get { return Mathf.Clamp((EngineHost.frameCount - started) / 10f, 0f, 1f); } }
	}
}
