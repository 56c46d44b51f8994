/*
 * Stores a touch point and reports each TouchHit to ActionController. X and Z return the stored
 * point shifted by +6 and -5, while the setters store values unshifted.
 */
using UnityEngine; using System.Collections;
using System;
public class BancaDeLadoos : MonoBehaviour, IReceiver
{
    float x;
    float z;
    #region IReceiver implementation

    public void OnReceiveMessage (GameObject sender, string message, float[] param){
		if (message.Equals ("TouchHit")) {
			if(param != null){
			// A non-null param must hold at least two entries, x then z.
			x = param[0];
			z = param[1];
			}
			ActionController.clicked(gameObject);
		}
	}

	#endregion

	public float X {
		get {
			return x+6f;
		}
		set {
			x = value;
		}
	}

	public float Z {
		get {
			return z-5f;
		}
		set {
			z = value;
		}
	}
}
