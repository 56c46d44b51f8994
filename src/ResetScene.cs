using UnityEngine;

public class ResetScene : MonoBehaviour, IReceiver {
  public SceneController Controller;

  /// <summary>
  /// Use this for initialization
  /// </summary>
  void Start () {
  }
  
  /// <summary>
  /// Update is called once per frame
  /// </summary>
  void Update () {
    
  }

  /// <summary>
  /// Resets the scene on a tap, but only when no reset is already pending, so repeated taps in one
  /// frame do not reset twice.
  /// </summary>
  public void OnReceiveMessage (GameObject sender,
                                string message, float[] param) {
    if (!Util.IsResetted () && message == "TouchHit") {
      this.Controller.Reset ();
      SoundManager.StopAllSound ();
    }
  }
}
