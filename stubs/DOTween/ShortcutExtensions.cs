// Stand-in for DOTween's shortcut extensions (DOMove, DOLocalRotate, DOScale, DOPath, DOIntensity,
// DOColor, ...): tweeners that read their start value when they start and set the real property
// each step. Axis shortcuts (DOMoveY, DOScaleY, ...) change only their axis.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static readonly Func<float, float, float, float> LerpFloat = (a, b, t) => a + (b - a) * t;
		static readonly Func<Vector3, Vector3, float, Vector3> LerpVector3 = (a, b, t) => a + (b - a) * t;

		static TweenerCore<Vector3, Vector3, NoOptions> V3(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return DOTween.Make<Vector3, NoOptions>(target, getter, setter, endValue, duration, LerpVector3);
		}

		// One axis (0 x, 1 y, 2 z) of a Vector3 property; the other axes keep their current values.
		static Tweener Axis(Component target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, int axis, float endValue, float duration)
		{
			return DOTween.Make<float, FloatOptions>(target, () => { Vector3 v = getter(); return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }, f => {
				Vector3 v = getter();
				if (axis == 0) v.x = f; else if (axis == 1) v.y = f; else v.z = f;
				setter(v);
			}, endValue, duration, LerpFloat);
		}

		/// <summary>
		/// The snapping flag is ignored here and in every other move shortcut of this stub, unlike
		/// DOTween, where true rounds each tweened value to a whole number.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return V3(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.position, v => target.position = v, 0, endValue, duration);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.position, v => target.position = v, 1, endValue, duration);
		}

		public static Tweener DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.position, v => target.position = v, 2, endValue, duration);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration);
		}

		public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Axis(target, () => target.localPosition, v => target.localPosition = v, 2, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
		}

		// Rotations tween Euler angles: Fast takes the shortest way to the end angles, FastBeyond360
		// turns the full difference, LocalAxisAdd turns by endValue around the local axes.
		static Tweener Rotate(Transform target, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
		{
			if (mode == RotateMode.LocalAxisAdd) {
				Quaternion from = Quaternion.identity;
				TweenerCore<Vector3, Vector3, NoOptions> add = V3(target, () => Vector3.zero, v => setter(from * Quaternion.Euler(v)), endValue, duration);
				add.onStartup = () => from = getter();
				return add;
			}
			TweenerCore<Vector3, Vector3, NoOptions> t = V3(target, () => getter().eulerAngles, v => setter(Quaternion.Euler(v)), endValue, duration);
			if (mode == RotateMode.Fast) t.onStartup = () => t.endValue = t.startValue + new Vector3(Shortest(endValue.x - t.startValue.x), Shortest(endValue.y - t.startValue.y), Shortest(endValue.z - t.startValue.z));
			return t;
		}

		static float Shortest(float change)
		{
			change %= 360;
			float abs = Math.Abs(change);
			return abs <= 180 ? change : change > 0 ? -(360 - abs) : 360 - abs;
		}

		// Swings the scale out to punch and back with a decaying oscillation, ending where it began.
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return DOTween.Make<Vector3, NoOptions>(target, () => target.localScale, v => target.localScale = v, punch, duration, (start, p, t) => {
				float w = (float)Math.Sin(t * vibrato * Math.PI) * (1 - t);
				return start + p * (w < 0 ? w * elasticity : w);
			});
		}

		// Shakes the local position along strength in a plain oscillation that ends at the start.
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			// Randomness and snapping are ignored, so every call shakes the same way along
			// strength, unlike DOTween, whose shake picks random directions.
			return DOTween.Make<Vector3, NoOptions>(target, () => target.localPosition, v => target.localPosition = v, strength, duration, (start, s, t) =>
				t >= 1 ? start : start + s * ((float)Math.Sin(t * Math.Max(vibrato, 1) * Math.PI) * (fadeOut ? 1 - t : 1)));
		}

		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
		{
			return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
		}

		// Moves along the waypoints (after the current position) in straight lines at constant speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// PathMode, resolution and gizmoColor are ignored, and PathType offers only Linear in
			// this stub, while DOTween also draws curved paths such as CatmullRom.
			return Path(target, () => target.position, v => target.position = v, path, duration);
		}

		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			return Path(target, () => target.localPosition, v => target.localPosition = v, path, duration);
		}

		static Tweener Path(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3[] path, float duration)
		{
			Vector3[] points = (Vector3[])path.Clone();
			return DOTween.Make<Vector3, NoOptions>(target, getter, setter, points.Length > 0 ? points[points.Length - 1] : Vector3.zero, duration, (start, end, t) => {
				float total = 0;
				Vector3 a = start;
				foreach (Vector3 b in points) { total += (b - a).magnitude; a = b; }
				float left = Math.Max(t, 0) * total;
				a = start;
				foreach (Vector3 b in points) {
					float length = (b - a).magnitude;
					if (left <= length && length > 0) return a + (b - a) * (left / length);
					left -= length;
					a = b;
				}
				return a;
			});
		}

		public static Tweener DOIntensity(this Light target, float endValue, float duration)
		{
			return DOTween.Make<float, FloatOptions>(target, () => target.intensity, f => target.intensity = f, endValue, duration, LerpFloat);
		}

		public static Tweener DOColor(this Material target, Color endValue, float duration)
		{
			return DOTween.Make<Color, NoOptions>(target, () => target.color, c => target.color = c, endValue, duration, DOTween.LerpColor);
		}

		public static Tweener DOOffset(this Material target, Vector2 endValue, float duration)
		{
			return DOTween.Make<Vector2, NoOptions>(target, () => target.mainTextureOffset, v => target.mainTextureOffset = v, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		// Kills the running tweens whose target is this component.
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.Kill(target, complete);
		}
	}

	public static class ShortcutExtensionsTMPText
	{
		public static Tweener DOColor(this TMP_Text target, Color endValue, float duration)
		{
			return DOTween.Make<Color, NoOptions>(target, () => target.color, c => target.color = c, endValue, duration, DOTween.LerpColor);
		}
	}
}
