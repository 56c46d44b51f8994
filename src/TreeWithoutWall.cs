/*
 * Builds the same start-time move area as TreeWithWall and also reacts to taps. On "TouchHit" it
 * stores its own x and z when the message carries ground coordinates, notifies ActionController
 * and emits 8 particles. X and Z return the stored coordinate shifted 3 units toward the
 * character's side.
 */
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

public class TreeWithoutWall : MonoBehaviour, IReceiver {
  private const string CHHOTA_BHEEM = "ChhotaBheem";

  private float x, z;
  public float MoveRadius;
  public Vector3 moveAreaMax;
  public Vector3 moveAreaMin;
  /// <summary>
  /// Use this for initialization
  /// </summary>
  void Start () {
    moveAreaMax = new Vector3 (transform.position.x + MoveRadius, 0, transform.position.z + MoveRadius);
		moveAreaMin = new Vector3 (transform.position.x - MoveRadius, 0, transform.position.z - MoveRadius);
  }	

  public void OnReceiveMessage (GameObject sender, 
                                string message, float[] param) {
    if (message == "TouchHit") {
      if (param != null) {
        this.x = this.transform.position.x;
        this.z = this.transform.position.z;
      }
      ActionController.clicked (this.gameObject);
	  particleSystem.Emit(8);
    }
  }

  public float X {
    set {
      this.x = value;
    }
    get {
      GameObject chhota = Util.GetGameObject (CHHOTA_BHEEM);
      // The stored x is offset toward the character: with a stored x of 5 and the character at x =
      // 8, X returns 8; with the character at x = 2, X returns 2.
      float offset = chhota.transform.position.x > x ? 3 : -3;
      return this.x + offset;
    }
  }

  public float Z {
    set {
      this.z = value;
    }
    get {
      GameObject chhota = Util.GetGameObject (CHHOTA_BHEEM);
      float offset = chhota.transform.position.z > z ? 3 : -3;
      return this.z + offset;
    }
  }
}
