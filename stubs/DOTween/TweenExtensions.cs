// Stand-in for DOTween's TweenSettingsExtensions (settings and sequence building) and
// TweenExtensions (control: Kill, Pause, Play, Restart, Duration). Like DOTween they ignore a null or
// killed tween, and settings that only count before start are ignored once it started or is nested.
using DG.Tweening.Core;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (t != null && t.active) t.ease = ease;
			return t;
		}

		public static T SetId<T>(this T t, object id) where T : Tween
		{
			if (t != null && t.active) t.id = id;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			if (t != null && t.active && !t.Locked) t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t != null && t.active && !t.Locked) t.loopType = loopType;
			return SetLoops(t, loops);
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (t != null && t.active && !t.Locked) t.delay = delay;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			if (t != null && t.active && !t.Locked) t.autoKill = autoKillOnCompletion;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (t != null && t.active) t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			return s == null ? null : s.Insert(s.duration, t);
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			return s == null ? null : s.Join(t);
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			return s == null ? null : s.Insert(atPosition, t);
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			if (s != null && s.Open) s.duration += interval;
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			return s == null ? null : s.InsertCallback(s.duration, callback);
		}
	}

	public static class TweenExtensions
	{
		// Kill(true) first completes the tween (OnComplete fires, sequence callbacks are skipped,
		// as DOTween's Complete() does; infinite loops can't complete).
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active || t.parent != null) return;
			if (complete) t.DoComplete();
			t.DoKill();
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t != null && t.active && t.parent == null) t.playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && t.active && t.parent == null && !t.complete) t.playing = true;
			return t;
		}

		public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
		{
			if (t == null || !t.active || t.parent != null) return;
			if (changeDelayTo >= 0) t.delay = changeDelayTo;
			t.Rewind();
			t.elapsedDelay = includeDelay ? 0 : t.delay;
			t.playing = true;
		}

		public static float Duration(this Tween t, bool includeLoops = true)
		{
			if (t == null || !t.active) return 0;
			if (!includeLoops) return t.duration;
			return t.loops == -1 ? float.PositiveInfinity : t.duration * t.loops;
		}
	}
}
