/*
 * Stores the x and z sent with a TouchHit message and returns them through X and Z with fixed
 * offsets added; for example, a stored 1.0 reads back as 1.3.
 */
using UnityEngine;

public class Ladoo : MonoBehaviour, IReceiver {
	private float x, z;
	public float X {
		get {
			return (x + 0.3f);
		}
		set {
			x = value;
		}
	}
	public  float Z {
		get {
			return (z + 1.35f);
		}
		set {
			z = value;
		}
	}
	public void OnReceiveMessage(GameObject sender, string message, float[] param)
	{
		if(message == "TouchHit")
		{
			if (param != null) {
				x = param[0];
				z = param[1];
			}
			ActionController.clicked(this.gameObject);
		}
	}
}
