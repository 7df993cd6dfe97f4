using UnityEngine;

namespace ParticlePlayground{
	/// <summary>
	/// Animation curve extensions.
	/// </summary>
	public static class AnimationCurveExtensions {

		#region Reset
		/// <summary>
		/// Reset the specified animationCurve.
		/// </summary>
		/// <param name="animationCurve">Animation curve.</param>
	    public static void Reset(this AnimationCurve animationCurve)
	    {
	        if (animationCurve == null)
	            animationCurve = new AnimationCurve();
	        // Two default keyframes give a flat line at value 0 from time 0 to time 1, with zero
	        // tangents.
	        var keyframes = new Keyframe[2];
	        keyframes[1].time = 1;
	        // Assigning keys replaces every existing key on the curve.
	        animationCurve.keys = keyframes;
	    }
		/// <summary>
		/// Reset1 the specified animationCurve.
		/// </summary>
		/// <param name="animationCurve">Animation curve.</param>
		public static void Reset1(this AnimationCurve animationCurve)
	    {
	        if (animationCurve == null)
	            animationCurve = new AnimationCurve();
	        // Same two keys raised to value 1, giving a flat line at one over 0..1.
	        var keyframes = new Keyframe[2];
	        keyframes[1].time = 1;
	        keyframes[0].value = 1;
	        keyframes[1].value = 1;
	        animationCurve.keys = keyframes;
	    }
		/// <summary>
		/// Reset01 the specified animationCurve.
		/// </summary>
		/// <param name="animationCurve">Animation curve.</param>
		public static void Reset01(this AnimationCurve animationCurve)
	    {
	        if (animationCurve == null)
	            animationCurve = new AnimationCurve();
	        // Ramp from 0 at time 0 to 1 at time 1. The zero tangents make it ease in and out
	        // rather than run straight.
	        var keyframes = new Keyframe[2];
	        keyframes[1].time = 1;
	        keyframes[0].value = 0;
	        keyframes[1].value = 1;
	        animationCurve.keys = keyframes;
	    }
		#endregion
	}
}
