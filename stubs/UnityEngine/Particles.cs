// Stand-in for UnityEngine.ParticleSystem: keeps its settings and emits nothing; a played system counts as playing for main.duration of simulated time (unless it loops), then stops.
namespace UnityEngine
{
	public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }
	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

	public class ParticleSystem : Behaviour
	{
		// Unity's defaults for a new system.
		internal float mDuration = 5, mSimulationSpeed = 1;
		internal bool mLoop = true, mUseUnscaledTime;
		internal ParticleSystemStopAction mStopAction;
		bool playing;
		float startedAt;

		public Color startColor = Color.white;
		public float startSpeed = 5;
		public bool useAutoRandomSeed = true;
		public float time { get; private set; }
		public bool isPlaying => playing;
		public float duration => mDuration;
		public MainModule main => new MainModule(this);
		// No particles exist, so a system is alive while it plays.
		public bool IsAlive(bool withChildren = true) => withChildren ? System.Array.Exists(GetComponentsInChildren<ParticleSystem>(), p => p.playing) : playing;

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				if (!p.playing) { p.playing = true; p.startedAt = Time.time - p.time; }
		}

		public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
				if (p.playing) p.Halt();
		}

		// Jumps to a time and leaves the system paused there, as Unity does.
		public void Simulate(float t, bool withChildren = true, bool restart = true)
		{
			foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
			{
				p.time = restart ? t : p.time + t;
				p.playing = false;
			}
		}

		void Halt()
		{
			playing = false;
			time = 0;
			if (mStopAction == ParticleSystemStopAction.Callback) SendMessage("OnParticleSystemStopped");
			else if (mStopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
			else if (mStopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
		}

		void Update()
		{
			if (!playing) return;
			time = Time.time - startedAt;
			if (mLoop) time %= mDuration;
			else if (time >= mDuration) Halt();
		}

		public struct MainModule
		{
			readonly ParticleSystem ps;
			internal MainModule(ParticleSystem ps) { this.ps = ps; }
			public float simulationSpeed { get => ps.mSimulationSpeed; set => ps.mSimulationSpeed = value; }
			public bool useUnscaledTime { get => ps.mUseUnscaledTime; set => ps.mUseUnscaledTime = value; }
			public ParticleSystemStopAction stopAction { get => ps.mStopAction; set => ps.mStopAction = value; }
		}
	}
}
