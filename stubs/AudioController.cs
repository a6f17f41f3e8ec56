// Replacement for the audio toolkit (AudioController, AudioObject; namespace DarkTonic.MasterAudio): a plain
// stand-in for the sound device that prints what it plays and at what volume, and keeps the global volume.
using UnityEngine;

// The game's files name this namespace in a using; a namespace exists once it holds a type.
namespace DarkTonic.MasterAudio { static class Marker { } }

public class AudioObject : Object
{
	public float pitch = 1f;
}

public static class AudioController
{
	static float globalVolume = 1f;

	// A muted device plays nothing, so nothing is printed then.
	public static AudioObject Play(string audioID)
	{
		if (globalVolume > 0) Debug.Log("[sound] " + audioID);
		return new AudioObject();
	}

	public static AudioObject Play(string audioID, Transform parentObj) { return Play(audioID); }

	public static void PlayAmbienceSound(string audioID, float volume)
	{
		if (globalVolume > 0) Debug.Log("[ambience] " + audioID + " at " + volume);
	}

	public static void StopAmbienceSound() { Debug.Log("[ambience] stop"); }

	public static void SetGlobalVolume(float volume)
	{
		globalVolume = volume;
		Debug.Log("[volume] " + volume);
	}
}
