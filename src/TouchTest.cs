/*
 * Turns single-pointer mouse or touch input into taps and drags on scene objects. A press raycasts
 * from the main camera and remembers the hit object, except in a strip at the right screen edge.
 * While the pointer is held and its total travel exceeds MouseMoveThreshold, a draggable object
 * slides across the ground plane y = 0 and keeps its height. The two tree types are then clamped
 * to their move areas. On release with little travel, a "TouchHit" message goes to the object
 * through Util.SendMessage, with ground coordinates for some names. current is then cleared.
 */
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

public class TouchTest : MonoBehaviour {

  private GameObject current;
  public int MouseMoveThreshold = 10;
  private float mouseMoveDistance;
  private Vector3 mousePosOld;
  
  /// <summary>
  /// Use this for initialization
  /// </summary>
  void Start () {
    
  }
  
  /// <summary>
  /// Update is called once per frame
  /// </summary>
  void Update () {
    // Frames with several touches are skipped entirely, leaving current and the travel total
    // unchanged.
    if (Input.touchCount > 1) {
      return;
    }
    if (Input.GetMouseButtonDown(0)) {
      // GUIの右端にある帰るボタンをタップしたかどうかを判定
      if (Screen.width - Input.mousePosition.x < Screen.dpi*1.086f) {
        return;
      }
      RaycastHit hitInfo  = new RaycastHit();
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      if (Physics.Raycast(ray, out hitInfo)) {
        // GameObject hit.
        current = hitInfo.transform.gameObject;
				// Travel is reset only when something was hit; a press on empty space leaves
				// current as it was.
				mouseMoveDistance = 0;
				mousePosOld = Input.mousePosition;
      }
    } else if (Input.GetMouseButton(0) == true && current != null) {
		// Mouse button pressed.
		if (mouseMoveDistance > MouseMoveThreshold) {
	      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	      //点を設置可能な場所に限定
	      if (current.name != "Ground" && 
	      		current.name != "Casarao" && 
	      		current.name != "BancaDeLadoos" && 
	      		current.name != "Pack") 
	      { 
						// Decides whether current may move. The tree is locked while the character
						// is in GO_HANG or GRAB, the bow never moves, and the character is locked
						// in EAT, GRAB, LAND or HANG.
						bool isMoveChara = true;
						if (current.name == "TreeWithoutWall"){
							GameObject chara = Util.GetGameObject("ChhotaBheem");
							Chhota cBheem = chara.GetComponent<Chhota>();
			      	if (cBheem.State == Chhota.ChhotaState.GO_HANG ||
			      		cBheem.State == Chhota.ChhotaState.GRAB) {
								isMoveChara = false;
				      }
						} else if (current.name == "BowWithLadoos") {
							isMoveChara = false;
						}
						if (current.name == "ChhotaBheem") {
							Chhota cBheem = current.GetComponent<Chhota>();
							if (cBheem.State == Chhota.ChhotaState.EAT ||
								cBheem.State == Chhota.ChhotaState.GRAB ||
								cBheem.State == Chhota.ChhotaState.LAND ||
								cBheem.State == Chhota.ChhotaState.HANG) {
								isMoveChara = false;
							}
						}
						if (isMoveChara){					
		          //地面の高さは0
		          Vector3 vPos;
		          // When the ray is parallel to the plane or points away from it, Raycast is false
		          // and the object stays put.
		          Plane plane = new Plane(Vector3.up, Vector3.zero);
		          float distance = 0;
		          if( plane.Raycast(ray, out distance) ){
		              vPos=ray.GetPoint(distance);
		              //現在のY軸は維持
		              current.transform.position=new Vector3(vPos.x,current.transform.position.y, vPos.z);
		          }
		          //移動可能エリアの制御
							if(current.name == "TreeWithoutWall") {
								TreeWithoutWall target = current.GetComponent<TreeWithoutWall>();
								TouchMovement(target.moveAreaMax,target.moveAreaMin, current);
							}
							if (current.name == "TreeWithWall"){
								TreeWithWall target = current.GetComponent<TreeWithWall>();
								TouchMovement(target.moveAreaMax,target.moveAreaMin,current);
							}
						}
					}

				}
				// Travel is summed in screen pixels across frames: moves of 4, 5 and 3 px give 12,
				// which passes the default 10.
				mouseMoveDistance += (mousePosOld - Input.mousePosition).magnitude;
				mousePosOld = Input.mousePosition;
    } else {
			// This branch also runs on every frame with no button held; once current is null it
			// does nothing.
			if (current != null && mouseMoveDistance < MouseMoveThreshold) {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				float[] param = null;
				if (current.name == "Ground" ||
					current.name == "BowWithLadoos" ||
					current.name == "Ladoo" ||
					current.name == "TreeWithoutWall"){
					// This is where the ray meets y = 0, found by stepping back by origin.y /
					// direction.y. For origin (0, 10, 0) and direction (0, −1, 1), z = 0 − 1 × (10
					// / −1) = 10.
					float x = ray.origin.x - ray.direction.x * (ray.origin.y/ray.direction.y);
					float z = ray.origin.z - ray.direction.z * (ray.origin.y/ray.direction.y);
					param = new float [2];
					param [0] = x;
					param [1] = z;
				}
		      Util.SendMessage(this.gameObject, current.transform.gameObject, "TouchHit", param);
			}
      current=null;
    }
  }

  
	/// <summary>
	/// Clamps x and z separately, only while the button is held on go as the current object; y is
	/// left untouched.
	/// </summary>
	protected void TouchMovement(Vector3 moveAreaMax, Vector3 moveAreaMin, GameObject go){
		if(IsTouchObject(go.gameObject)){
			Vector3 pos = go.transform.position;
			if(pos.x > moveAreaMax.x){
		  		pos.x = moveAreaMax.x;
			}
			if(pos.x < moveAreaMin.x){
			pos.x = moveAreaMin.x;
			}
			if(pos.z > moveAreaMax.z){
		  		pos.z = moveAreaMax.z;
			}
			if(pos.z < moveAreaMin.z){
			pos.z = moveAreaMin.z;
			}
			go.transform.position = pos;
		}
	}
  
  public static Vector3 GetTouchPoint() {
    // Input.mousePosition has z = 0, so the point is taken at zero depth from FaceCamera.
    return GameObject.Find ("FaceCamera").camera.ScreenToWorldPoint (Input.mousePosition);
  }

  public bool IsTouchObject(GameObject obj) {
    // True only while the left button is down and obj is the object picked on press.
    return Input.GetMouseButton (0) && obj == current;
  }

}
