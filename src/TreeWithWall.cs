/*
 * Holds a square drag area of half-width MoveRadius around the object's start position on x and z;
 * TouchTest clamps to it.
 */
using UnityEngine;

public class TreeWithWall : MonoBehaviour {

	public float MoveRadius;
	public Vector3 moveAreaMax;
	public Vector3 moveAreaMin;

	// Use this for initialization
	void Start () {
		moveAreaMax = new Vector3 (transform.position.x + MoveRadius, 0, transform.position.z + MoveRadius);
		moveAreaMin = new Vector3 (transform.position.x - MoveRadius, 0, transform.position.z - MoveRadius);
	}
	
}
