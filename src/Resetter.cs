/*
 * Keeps one fresh copy of Prefab as this object's child and rebuilds it on request. Reset destroys
 * the first child, instantiates Prefab on layer 9, parents it here and stops all sound. Awake and
 * Update both rebuild while hide is set and the object is on layer 0 or running in the Windows
 * editor. Start registers the reset listener and loads FaceCamerasScene additively once. The first
 * Update enables the face camera's GUILayer and the main camera, then sets the static sceneLoaded.
 * When Util reports a reset, Update marks it processed, drops the child and sets hide so a later
 * frame rebuilds.
 */
using UnityEngine;
using System.Collections;

public class Resetter : MonoBehaviour {
  public static bool sceneLoaded = false;
  public GameObject Prefab;
  int count = 0;
  public bool FaceLoaded = false;
  private bool hide = true;
  private bool firstUpdate = true;
  public bool secondUpdate = true;

  void Awake () {
    if (hide) {
      if (gameObject.layer == 0 || Application.platform == RuntimePlatform.WindowsEditor) {
	hide = false;
	Reset ();
      }
    }
  }
  /// <summary>
  /// Use this for initialization
  /// </summary>
  void Start () {
    Util.RegisterResetListener ();
    if (!FaceLoaded) {
      FaceLoaded = true;
      StartCoroutine ("LoadFaceScene");
    }
  }
  
  /// <summary>
  /// Update is called once per frame
  /// </summary>
  void Update () {
    if (firstUpdate) {
      firstUpdate = false;
      GameObject faceCamera = GameObject.Find("FaceCamera");
      GameObject mainCamera = GameObject.Find("Main Camera");
      if (faceCamera != null) {
	GUILayer guiLayer =
	  faceCamera.GetComponent<GUILayer>();
	guiLayer.enabled = true;
      }
      if (mainCamera != null) {
	Camera mainCam = mainCamera.GetComponent<Camera>();
	mainCam.enabled = true;
      }
      sceneLoaded = true;
    }
    if (hide) {
      if (gameObject.layer == 0 || Application.platform == RuntimePlatform.WindowsEditor) {
        hide = false;
        Reset ();
      }
    }
    // A rebuild cannot happen in the same frame, because the hide check above has already run.
    if (Util.IsResetted ()) {
      Util.SetResetProcessed ();
      if (transform.childCount > 0) {
	Destroy (transform.GetChild (0).gameObject);
      }
      this.hide = true;
    }
    count++;
  }

  private void Reset () {
    count = 0;
    if (transform.childCount > 0) {
      Destroy (transform.GetChild (0).gameObject);
    }
    GameObject copy =
      (GameObject) Instantiate (this.Prefab);
    copy.SetActive (true);
    // Layer 9 is applied to the copy's whole hierarchy before it is parented.
    Util.SetChildLayer (copy, 9);
    copy.transform.parent = transform;
    SoundManager.StopAllSound ();
  }
  
  private IEnumerator LoadFaceScene () {
    AsyncOperation async =
      Application.LoadLevelAdditiveAsync ("FaceCamerasScene");
    // Yielding the AsyncOperation suspends the coroutine until the additive load finishes.
    yield return async;
  }
}
