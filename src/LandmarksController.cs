using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controls the representaiton of image landmarks
/// </summary>
public class LandmarksController : MonoBehaviour
{
    /// <summary>
    /// Client object
    /// </summary>
    public SonyMobile.AREffect.Theme.Unity.AREffectClient Client;

    /// <summary>
    /// GameObject to visualize landmark
    /// </summary>
    public GameObject LandmarkObject;

    /// <summary>
    /// Label for debug info
    /// </summary>
    public GUIText DebugText;

    /// <summary>
    /// If the representations of landmarks are visible
    /// </summary>
    private bool showFlag;

    /// <summary>
    /// List of game objects to represent landmarks
    /// </summary>
    private List<GameObject> landmarkList = new List<GameObject>();

    /// <summary>
    /// Gets if landmarks are shown or not
    /// </summary>
    public bool IsShow
    {
        get { return this.showFlag; }
    }

    void Start()
    {
        this.landmarkList = new List<GameObject>();
        this.showFlag = true;
    }

    void Update()
    {
        int nLandmarks = this.Client.RecognitionResult.LandmarkCount;
        // With no landmarks this frame, nothing is updated and markers keep their last positions
        // and scale.
        if (this.showFlag && nLandmarks > 0)
        {
            // Surplus markers from earlier frames are hidden by scaling them to zero rather than
            // being destroyed, so they can be reused.
            for (int i = nLandmarks; i < this.landmarkList.Count; i++)
            {
                this.landmarkList[i].transform.localScale = Vector3.zero;
            }

            for (int i = 0; i < nLandmarks; ++i)
            {
                Vector3 position = this.Client.RecognitionResult.Landmarks[i].Position;

                // Markers are created on demand, so the list only grows to the largest landmark
                // count ever seen.
                if (i >= this.landmarkList.Count)
                {
                    GameObject landmark = Instantiate(this.LandmarkObject) as GameObject;
                    landmark.transform.parent = this.transform;
                    landmark.SetActive(true);
                    this.landmarkList.Add(landmark);
                }

                // Landmark positions come in recognition units and are scaled into world units.
                this.landmarkList[i].transform.position = position * this.Client.WorldScale;
                this.landmarkList[i].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Chages visibility of representations of landmarks
    /// </summary>
    /// <param name="show">If shows representation</param>
    public void SetShow(bool show)
    {
        // Changes activation state only; Update still repositions markers while showFlag is true.
        for (int i = 0; i < this.landmarkList.Count; ++i)
        {
            this.landmarkList[i].SetActive(show);
        }

        this.showFlag = show;
    }
}
