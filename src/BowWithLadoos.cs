/*
 * Reports each TouchHit to ActionController and emits four particles. X and Z return the transform
 * position shifted by 0.35 and 2.5, and the setters discard values.
 */
using UnityEngine;
using System;
public class BowWithLadoos : MonoBehaviour, IReceiver
{
	// Use this for initialization
	void Start ()
	{
		this.particleSystem.Emit (0);
	}

	#region IReceiver implementation
	
	public void OnReceiveMessage (GameObject sender, string message, float[] param)
	{
		if (message.Equals ("TouchHit")) {
			if(param != null){

			}
			// The click is reported before the particles are emitted.
			ActionController.clicked(gameObject);
			this.particleSystem.Emit (4);
			
		}
	}
	
	#endregion

	public float X {
		get {
			return (float)(transform.position.x + 0.35);
		}
		set{

		}
	}

	public float Z {
		get {
			return (float)(transform.position.z + 2.5);
		}
		set{
			
		}
	}
}
