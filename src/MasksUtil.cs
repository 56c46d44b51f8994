using UnityEngine;

public class MasksUtil : MonoBehaviour {
	
	private bool[] availableMasks = {true, true, true};
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Valid indices are 0 to 2; anything else throws IndexOutOfRangeException.
	/// </summary>
	public bool isAvailable(int i){
		return availableMasks[i];
	}
	public void setAvailable(int i,bool v){
		availableMasks[i]=v;
	}
}
