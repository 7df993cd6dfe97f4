// Stand-in for UnityEngine's audio types (AudioClip, AudioSource, WWW's audio loading, UnityEngine.Audio.AudioMixerSnapshot): they keep their settings and play nothing; a played source counts as playing for its clip's length of simulated time.
namespace UnityEngine
{
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

	public class AudioClip : Object
	{
		public float length;
		public AudioDataLoadState loadState = AudioDataLoadState.Loaded;
	}

	// A local file request, done at once: the clip is Loaded when the file exists, else Failed (no data is decoded).
	public class WWW : CustomYieldInstruction
	{
		readonly string url;
		public WWW(string url) { this.url = url; }
		public override bool keepWaiting => false;
		public AudioClip GetAudioClip(bool threeD)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			return new AudioClip { loadState = System.IO.File.Exists(path) ? AudioDataLoadState.Loaded : AudioDataLoadState.Failed };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1, volume = 1;
		bool playing;
		float startedAt;

		public bool isPlaying => playing && clip != null && (loop || Time.time - startedAt < clip.length);
		public void Play() { playing = true; startedAt = Time.time; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixerSnapshot : Object { }
}
