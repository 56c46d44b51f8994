using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;

public class AREffectCameraThrough : MonoBehaviour
{
    public AREffectClient client_;//AREffect client object

    //Flag indicating that the component script has been enabled
    private bool enabled_ = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        DoEnable();
    }

    void DoEnable()
    {

        if (enabled_) {

            return;
        }

        // Searched again on every frame until an enabled client is found; the first one returned
        // replaces any client assigned in the Inspector.
        AREffectClient[] effectClient = (AREffectClient[])FindObjectsOfType(typeof(AREffectClient));

        if (effectClient != null && effectClient.Length > 0)
        {
            client_ = effectClient[0];
        }

        if (client_ != null && client_.enabled_)
        {
            enabled_ = true;
        }

    }

    //called before each camera rendering
    void OnPreRender()
    {

        if (enabled_)
        {
            // Runs only when this component sits on a camera, drawing the camera picture before
            // that camera renders.
            client_.DrawCameraImage();
        }
    }
}
