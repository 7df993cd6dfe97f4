// Stand-in for the half of Particle Playground that src/ParticlePlayground lacks: the manager with
// its global delta time, the particle system component (takes its emission switch, draws
// nothing), the event particle and its delegate, and the enums the src pieces name.
using UnityEngine;

namespace ParticlePlayground
{
	public class PlaygroundC : MonoBehaviour
	{
		/// <summary>
		/// The frame time Playground's timers add up; taken from Time.deltaTime each frame.
		/// </summary>
		public static float globalDeltaTime;

		private void Update()
		{
			globalDeltaTime = Time.deltaTime;
		}
	}

	public class PlaygroundParticlesC : MonoBehaviour
	{
		public void Emit(bool setEmission)
		{
		}
	}

	public class PlaygroundEventParticle
	{
	}

	public delegate void OnPlaygroundParticle(PlaygroundEventParticle particle);

	public enum MATHMANIPULATORTYPE { Sin, Cos, Lerp, Add, Subtract }
	public enum MATHMANIPULATORCLAMP { None, ClampInValue, ClampOutValue }
	public enum MATHMANIPULATORPROPERTY { }
	public enum EVENTTYPEC { }
	public enum EVENTBROADCASTC { }
	public enum EVENTINHERITANCEC { }
	public enum VALUEMETHOD { }
	public enum MINMAXVECTOR3METHOD { }
	public enum BRUSHDETAILC { }
}
