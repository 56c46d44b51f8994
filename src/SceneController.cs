using UnityEngine;

/// <summary>
/// Asks for the game to be rebuilt; Util hears it once Resetter has registered it.
/// </summary>
public class SceneController : MonoBehaviour {
	public static event System.Action ResetRequested;

	public void Reset () {
		if (ResetRequested != null) {
			ResetRequested ();
		}
	}
}
