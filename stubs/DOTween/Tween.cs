// Stand-in for DOTween's Tween, Tweener, Sequence and TweenerCore: one timeline engine. A tween
// runs its loops of `duration` seconds after its delay; a sequence places tweens and callbacks on
// its own timeline and renders them in order as its time passes.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object id, target;
		internal float delay, elapsedDelay, duration;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal Ease ease;
		internal float position = -1; // time inside the current loop; -1 = nothing rendered in it yet
		internal bool active = true, playing = true, autoKill = true, started, complete;
		internal Sequence parent;
		internal TweenCallback onComplete;

		internal int Loops { get { return loops < 0 ? int.MaxValue : loops; } }
		internal float FullDuration { get { return duration * Loops; } }
		// Settings that only count before the tween starts or is nested (DOTween's creation lock).
		internal bool Locked { get { return started || parent != null; } }

		// Renders the current loop from time `from` to time `to`; false when a destroyed target made it fail.
		internal abstract bool Render(float from, float to, bool fire);
		internal virtual void Startup() { }

		internal virtual void NewCycle() { position = -1; }

		internal virtual void Rewind()
		{
			completedLoops = 0;
			complete = false;
			position = -1;
		}

		internal void Update(float dt)
		{
			if (!playing) return;
			if (elapsedDelay < delay) {
				elapsedDelay += dt;
				if (elapsedDelay < delay) return;
				dt = elapsedDelay - delay;
			}
			if (!Goto((double)completedLoops * duration + Math.Max(position, 0) + dt, true)) DoKill();
		}

		// Moves to `to` seconds past the delay (infinity = the end). With fire false (a jump, as
		// Complete does) the sequence callbacks between are skipped; OnComplete still fires.
		internal bool Goto(double to, bool fire)
		{
			if (complete) return true;
			if (!started) {
				if (Dead) return false;
				started = true;
				try { Startup(); } catch (Exception) { return false; }
			}
			int L = Loops;
			int n = to >= (double)duration * L ? L : (int)(to / duration);
			float pos = n >= L ? duration : (float)(to - (double)n * duration);
			while (completedLoops < n) {
				if (!Render(position, duration, fire)) return false;
				if (Halted) return true;
				if (++completedLoops >= L) {
					complete = true;
					position = duration;
					if (parent == null) playing = false;
					DOTween.Call(onComplete);
					if (autoKill && parent == null) DoKill();
					return true;
				}
				// Zero-length loops and jumps skip the loops between.
				if (!fire || duration <= 0) completedLoops = Math.Max(completedLoops, n - 1);
				NewCycle();
			}
			if (!Render(position, pos, fire)) return false;
			if (!Halted) position = pos;
			return true;
		}

		// Killed or completed meanwhile (by a callback), itself or a sequence holding it.
		internal bool Halted { get { return !active || complete || (parent != null && parent.Halted); } }

		// DOTween's safe mode: a tween whose target was destroyed stops instead of throwing.
		internal bool Dead { get { return target is UnityEngine.Object o && o == null; } }

		internal void DoComplete()
		{
			if (loops == -1 || complete) return;
			if (!Goto(double.PositiveInfinity, false)) DoKill();
			playing = false;
		}

		internal void DoKill()
		{
			active = false;
			playing = false;
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener() { ease = Ease.OutQuad; }

		internal abstract void Apply(float t);

		internal override bool Render(float from, float to, bool fire)
		{
			if (Dead) return false;
			float e = duration > 0 ? DOTween.Evaluate(ease, to / duration) : 1;
			// Incremental loops (its own or its sequence's) move on by the whole change each loop.
			int k = loopType == LoopType.Incremental ? completedLoops : 0;
			if (parent != null && parent.loopType == LoopType.Incremental) k += parent.completedLoops * (loopType == LoopType.Incremental ? Loops : 1);
			try { Apply(e + k); } catch (Exception) { return false; }
			return true;
		}

		internal override void Rewind()
		{
			base.Rewind();
			if (started) Render(-1, 0, false);
		}
	}

	public sealed class Sequence : Tween
	{
		// Tweens and callbacks ordered by start time (insertion order among equal starts).
		readonly List<Item> items = new List<Item>();
		float lastInsert;

		sealed class Item { public float start; public Tween tween; public TweenCallback callback; }

		internal Sequence() { ease = Ease.Linear; }

		internal bool Open { get { return active && !Locked; } }

		internal Sequence Insert(float at, Tween t)
		{
			if (!Open || t == null || !t.active || t.parent != null) return this;
			DOTween.tweens.Remove(t);
			at += t.delay;
			t.delay = t.elapsedDelay = 0;
			t.parent = this;
			lastInsert = at;
			Put(new Item { start = at, tween = t });
			duration = Math.Max(duration, at + t.FullDuration);
			return this;
		}

		internal Sequence InsertCallback(float at, TweenCallback callback)
		{
			if (!Open || callback == null) return this;
			Put(new Item { start = at, callback = callback });
			duration = Math.Max(duration, at);
			return this;
		}

		internal Sequence Join(Tween t) { return Insert(lastInsert, t); }

		void Put(Item item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].start > item.start) i--;
			items.Insert(i, item);
		}

		internal override bool Render(float from, float to, bool fire)
		{
			// At its end a sequence takes every item to its end (an item's float sum may pass it).
			bool end = to >= duration;
			if (ease != Ease.Linear && duration > 0) {
				to = DOTween.Evaluate(ease, to / duration) * duration;
				if (from > 0) from = DOTween.Evaluate(ease, from / duration) * duration;
			}
			for (int i = 0; i < items.Count; i++) {
				Item it = items[i];
				if (it.callback != null) {
					if (fire && from < it.start && it.start <= to) {
						DOTween.Call(it.callback);
						if (Halted) return true;
					}
				}
				else if (to >= it.start && from < it.start + it.tween.FullDuration) {
					double local = to - it.start;
					// A nested tween that fails (destroyed target) leaves the sequence, which goes on.
					if (!it.tween.Goto(end || local >= it.tween.FullDuration ? double.PositiveInfinity : local, fire)) {
						it.tween.DoKill();
						items.RemoveAt(i--);
					}
					if (Halted) return true;
				}
			}
			return true;
		}

		internal override void NewCycle()
		{
			base.NewCycle();
			RewindItems();
		}

		internal override void Rewind()
		{
			base.Rewind();
			RewindItems();
		}

		void RewindItems()
		{
			for (int i = items.Count - 1; i >= 0; i--) {
				if (items[i].tween != null) items[i].tween.Rewind();
			}
		}
	}
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal DOGetter<T2> getter;
		internal DOSetter<T2> setter;
		internal T2 startValue, endValue;
		internal Func<T2, T2, float, T2> evaluate; // (start, end, eased time) -> value
		internal Action onStartup;

		internal override void Startup()
		{
			startValue = getter();
			if (onStartup != null) onStartup();
		}

		internal override void Apply(float t) { setter(evaluate(startValue, endValue, t)); }
	}
}
