// Stand-in for Unity's coroutines: Coroutine, YieldInstruction and the wait kinds, run by Engine.Frame
// on the simulated clock. A coroutine runs to its first yield at once; null waits one frame; a nested
// IEnumerator or Coroutine is waited for; it stops with its object (inactive or destroyed).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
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
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime;
		float until = -1f;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
				if (Time.realtimeSinceStartup < until) return true;
				until = -1f;
				return false;
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Phase { Fixed, Update, EndOfFrame }
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		bool stopped, finished;
		object wait;
		Phase phase;
		float until;
		int stepFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			running.Add(c);
			c.Step();
			return c;
		}

		internal void Stop() { stopped = true; running.Remove(this); }
		internal static void StopWhere(Predicate<Coroutine> match) { foreach (Coroutine c in running.FindAll(match)) c.Stop(); }

		void Step()
		{
			stepFrame = Time.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (stopped) return;
			if (!more)
			{
				finished = true;
				running.Remove(this);
				foreach (Coroutine p in running.FindAll(p => p.wait == (object)this)) if (!p.stopped) p.Step();
				return;
			}
			wait = routine.Current;
			phase = wait is WaitForFixedUpdate ? Phase.Fixed : wait is WaitForEndOfFrame ? Phase.EndOfFrame : Phase.Update;
			if (wait is WaitForSeconds) until = Time.time + ((WaitForSeconds)wait).seconds;
			else if (wait is IEnumerator && !(wait is CustomYieldInstruction))
			{
				Coroutine child = Start(owner, (IEnumerator)wait);
				wait = child;
				if (child == null || child.finished) Step();
			}
		}

		bool Ready()
		{
			if (wait is Coroutine) return ((Coroutine)wait).finished;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			if (wait is WaitForEndOfFrame) return true;
			if (Time.frameCount <= stepFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			return true;
		}

		internal static void Resume(Phase phase)
		{
			foreach (Coroutine c in running.ToArray())
				if (!c.stopped && c.phase == phase && c.Ready()) c.Step();
		}
	}
}
