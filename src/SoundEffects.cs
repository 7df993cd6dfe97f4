/*
 * Plays named clips through one shared AudioSource. Awake indexes the inspector-filled Sound array
 * by name into clip and pitch dictionaries, which playSound then reads.
 */
using UnityEngine;
using System.Collections.Generic;

// ---------------------------------------------------------------------------
// SoundEffects classes
// ---------------------------------------------------------------------------

public class Sounds : MonoBehaviour {
	
	public Sound[] sounds;

	private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();
	private Dictionary<string, float[]> pitches = new Dictionary<string, float[]>();

	public AudioSource source;

	/// <summary>
	/// A duplicate sound name makes Add throw, and an unknown name passed to playSound throws on
	/// lookup.
	/// </summary>
	void Awake(){
		foreach(Sound sound in sounds){
			audioClips.Add(sound.name, sound.clip);
			pitches.Add(sound.name, sound.pitchRange);
		}
	}

	public void playSound(string _name){
		source.clip=audioClips[_name];
		// One value is used as the exact pitch. Two or more values pick a random pitch between the
		// first two, for example 0.9 to 1.1. An empty array resets the pitch to 1.
		if(pitches[_name].Length==1) source.pitch=pitches[_name][0];
		else if (pitches[_name].Length>1) source.pitch=Random.Range(pitches[_name][0], pitches[_name][1]);
		else source.pitch=1f;
		source.Play();
	}
}


[System.Serializable]
public class Sound {
	public string name;
	public AudioClip clip;
	/// <summary>
	/// The default {1, 1} leaves the pitch unchanged.
	/// </summary>
	public float[] pitchRange = new float[2]{1f, 1f};
}
