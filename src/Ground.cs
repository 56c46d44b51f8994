using UnityEngine;

/// <summary>
/// The ground: a tap keeps the point under it, which X and Z give back as it is for a walk.
/// </summary>
public class Ground : MonoBehaviour, IReceiver {
	private float x, z;
	public float X {
		get {
			return x;
		}
		set {
			x = value;
		}
	}
	public float Z {
		get {
			return z;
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
