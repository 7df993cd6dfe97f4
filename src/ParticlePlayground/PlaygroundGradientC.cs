using UnityEngine;

namespace ParticlePlayground{
	/// <summary>
	/// Playground gradient.
	/// </summary>
	[System.Serializable]
	public class PlaygroundGradientC {
		/// <summary>
		/// The gradient.
		/// </summary>
		public Gradient gradient = new Gradient();
		
		/// <summary>
		/// Copies to the specified copy.
		/// </summary>
		/// <param name="copy">Copy.</param>
		public void CopyTo(PlaygroundGradientC copy){
			// Writes the keys into copy's own Gradient instead of sharing the reference, so each
			// can be edited separately. copy.gradient must be non-null.
			copy.gradient.SetKeys(gradient.colorKeys, gradient.alphaKeys);
		}
	}
}
