// Stand-in for DOTween's entry points (DG.Tweening.DOTween, callbacks, eases, loop/rotate modes):
// the active tweens run on the engine's simulated clock through DOTween.Tick.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only these eases exist in this stub, while DOTween's Ease enum has many more, such as
	/// OutBack and InOutElastic.
	/// </summary>
	public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InOutQuart, InOutSine, InExpo, OutBounce }

	public enum LoopType { Restart, Incremental }

	public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

	public enum PathType { Linear }

	public enum PathMode { Full3D }

	public static class DOTween
	{
		// Running top-level tweens in creation order (nested ones belong to their sequence).
		internal static readonly List<Tween> tweens = new List<Tween>();

		// Called by the engine once per frame.
		internal static void Tick(float deltaTime)
		{
			foreach (Tween t in tweens.ToArray()) {
				if (t.active && t.parent == null) t.Update(deltaTime);
			}
			tweens.RemoveAll(t => !t.active || t.parent != null);
		}

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			tweens.Add(s);
			return s;
		}

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make<float, FloatOptions>(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Make<Color, NoOptions>(null, getter, setter, endValue, duration, LerpColor);
		}

		// A virtual tween: calls setter with values from startValue to endValue.
		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return To(() => startValue, setter, endValue, duration);
		}

		// Kills the running tweens whose id or target is targetOrId (or the tween itself).
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray()) {
				if (t.active && t.parent == null && targetOrId != null && (targetOrId.Equals(t.id) || targetOrId.Equals(t.target) || targetOrId == t)) {
					t.Kill(complete);
					n++;
				}
			}
			return n;
		}

		public static int KillAll(bool complete = false)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray()) {
				if (t.active && t.parent == null) { t.Kill(complete); n++; }
			}
			return n;
		}

		internal static TweenerCore<T, T, P> Make<T, P>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> evaluate) where P : struct
		{
			TweenerCore<T, T, P> t = new TweenerCore<T, T, P> { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration, evaluate = evaluate };
			tweens.Add(t);
			return t;
		}

		internal static Color LerpColor(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// Safe mode: a callback that throws is logged and the timeline goes on.
		internal static void Call(TweenCallback callback)
		{
			if (callback == null) return;
			try { callback(); }
			catch (Exception e) { Debug.LogWarning("DOTween callback error: " + e); }
		}

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.InOutQuart: return InOut(t, 4);
				case Ease.InOutSine: return (float)(0.5 - 0.5 * Math.Cos(Math.PI * t));
				case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
				default: // OutBounce
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
			}
		}

		static float InOut(float t, int power)
		{
			return t < 0.5f ? 0.5f * (float)Math.Pow(2 * t, power) : 1 - 0.5f * (float)Math.Pow(2 * (1 - t), power);
		}
	}
}
