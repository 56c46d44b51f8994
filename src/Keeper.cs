using UnityEngine;

/// <summary>
/// A class to make Object not destroyed in scene change
/// </summary>

public class Keeper : MonoBehaviour {
	public bool keepAfterTerms;
	void Start () {
		// Without keepAfterTerms the object survives scene loads only until the terms have been
		// accepted.
		if (!keepAfterTerms) {
			if(PlayerPrefs.GetInt("TermsAccepted") == 0) {
				DontDestroyOnLoad(this.gameObject);
			}
		}
		else {
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
}
