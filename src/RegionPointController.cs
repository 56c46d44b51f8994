/*
 * Places a pool of marker copies on the region points of the tracked face every frame. Start finds
 * the parent effector and creates an empty pool. Update reads the target face, resets totalCount,
 * and passes seven region arrays in a fixed order to dispRegionPoint. dispRegionPoint reuses
 * markers by running index and instantiates a new one only when the count passes the pool size.
 * The pool never shrinks, so markers past this frame's count keep their last position. SetShow
 * switches every pooled marker and gates the Update loop.
 */
using UnityEngine;
using System.Collections.Generic;
using SonyMobile.AREffect.Theme.Unity;
using static SonyMobile.AREffect.Theme.Unity.AREffectClient;

public class RegionPointController : MonoBehaviour {
    private AREffectEffector effector;
    private Face face;
    private List<GameObject> regionPointList;

    public GameObject RegionPointObject;
    private bool showFlag;
    private int totalCount;
    private float aspect ;

    public bool IsShow {
        get { return showFlag; }
    }

    void Start () {

      effector = Util.SearchParentEffector(transform);
      showFlag = true;
      regionPointList = new List<GameObject>();
  }

  void Update () {
    if (effector != null) {
      this.face = effector.TargetFace;
      // Recomputed each frame so a resolution or orientation change is picked up; 1920x1080 gives
      // 1.778, which widens x in dispRegionPoint.
      aspect = Screen.width / (float)Screen.height;
      totalCount = 0;
        
      if (face != null && showFlag) {
        this.dispRegionPoint(face.LeftEyebrowRegion);
        this.dispRegionPoint(face.RightEyebrowRegion);
        this.dispRegionPoint(face.LeftEyeRegion);
        this.dispRegionPoint(face.RightEyeRegion);
        this.dispRegionPoint(face.NoseRegion);
        this.dispRegionPoint(face.NoseTopRegion);
        this.dispRegionPoint(face.MouthRegion);
      }
    }
  }

  private void dispRegionPoint (Face.RegionPoint[] regionPoint) {
    for (int i = 0; i < regionPoint.Length; i++) {
      // totalCount carries across the seven calls, so each region's markers follow the previous
      // region's in the pool.
      if (totalCount >= regionPointList.Count) {
        GameObject marker =
          (GameObject) Instantiate(RegionPointObject);
        marker.transform.parent = transform;
        marker.transform.localRotation =
          Quaternion.Euler(Vector3.zero);
        marker.SetActive(true);
        this.regionPointList.Add(marker);
      }
      Vector3 pos = regionPoint[i].Position;
      pos.x *= aspect;
      // Depth comes from the inverse of face height, so a larger face sits nearer: a Size.y of 0.5
      // gives z = 20.
      pos.z = 10 / face.Size.y;
      regionPointList[totalCount].transform.position = pos;
      regionPointList[totalCount].transform.localScale = Vector3.one * 0.1f;
      totalCount++;
    }
  }

  public void SetShow (bool show) {
    foreach (GameObject regionPoint in regionPointList) {
      regionPoint.SetActive(show);
    }
    showFlag = show;
  }
}
