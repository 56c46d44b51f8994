using UnityEngine;

public static class SoundManager {

	/// <summary>
	/// Stops every sound source in the scene.
	/// </summary>
	public static void StopAllSound () {
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource> ()) {
			source.Stop ();
		}
	}
}
