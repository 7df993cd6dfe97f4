// Stand-in for UnityEngine.Video (VideoPlayer, VideoClip): shows nothing; a playing video runs through its clip's length in simulated time, then stops.
namespace UnityEngine.Video
{
	public class VideoClip : Object
	{
		public double length;
		public double frameRate = 24;
		public ulong frameCount => (ulong)(length * frameRate);
	}

	public class VideoPlayer : Behaviour
	{
		public VideoClip clip;
		public bool isPlaying { get; private set; }
		double heldTime, startedAt;

		public double time => isPlaying ? Time.time - startedAt : heldTime;
		public long frame => clip == null ? 0 : (long)(time * clip.frameRate);
		public ulong frameCount => clip == null ? 0 : clip.frameCount;

		public void Play() { if (!isPlaying) { isPlaying = true; startedAt = Time.time - heldTime; } }
		public void Pause() { heldTime = time; isPlaying = false; }

		// Ticked by the engine each frame.
		void Update()
		{
			if (!isPlaying || clip == null || time < clip.length) return;
			heldTime = clip.length;
			isPlaying = false;
		}
	}
}
