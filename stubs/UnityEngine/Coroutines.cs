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

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		bool stopped, finished;
		object wait;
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
			if (Time.frameCount <= stepFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= until;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			return true;
		}

		internal static void Resume()
		{
			foreach (Coroutine c in running.ToArray())
				if (!c.stopped && c.Ready()) c.Step();
		}
	}
}
