/*
 * Turns the object once at start to a random whole-degree yaw with bounds 0 and -60.
 */
using UnityEngine;

public class Casarao : MonoBehaviour {

	void Start () {
		float rotationFactor = UnityEngine.Random.Range(0, -60);
		transform.localRotation = Quaternion.Euler(0, rotationFactor, 0);
	}

	void Update () {
	
	}
}
