// Stand-in for Unity's coroutine scheduler and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public float progress;
		/// <summary>
		/// Nothing reads allowSceneActivation. The scene loads at the end of the frame even when it
		/// is false, unlike Unity, which holds the load at a progress of 0.9 until it is set to
		/// true.
		/// </summary>
		public bool allowSceneActivation = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string method;
		internal bool stopped, done;
		internal object wait;
		internal float resumeAt;
	}

	internal static class Coroutines
	{
		internal enum Phase { Fixed, Update, EndOfFrame }
		internal static readonly List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method = null)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner, method = method };
			owner.coroutines.Add(c);
			all.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.stopped || !c.owner) { Finish(c); return; }
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Engine.ReportException(e);
				more = false;
			}
			if (!more) { Finish(c); return; }
			object w = c.routine.Current;
			IEnumerator nested = w as IEnumerator;
			if (nested != null && !(w is CustomYieldInstruction)) w = Start(c.owner, nested);
			WaitForSeconds ws = w as WaitForSeconds;
			if (ws != null) c.resumeAt = Time.time + ws.seconds;
			c.wait = w;
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			c.owner.coroutines.Remove(c);
			all.Remove(c);
		}

		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.wait;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed;
			if (phase != Phase.Update) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			return true;
		}

		internal static void Run(Phase phase)
		{
			foreach (Coroutine c in all.ToList()) {
				if (c.done) continue;
				if (c.stopped || !c.owner || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (Ready(c, phase)) Step(c);
			}
		}
	}
}
