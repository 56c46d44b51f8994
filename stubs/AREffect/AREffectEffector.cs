// Plain stand-in for the AR effect SDK's effector: it holds the face it follows and, while the host has its
// target in view, keeps itself and all below it on layer 0, else on layer 9.
using UnityEngine;

namespace SonyMobile.AREffect.Theme.Unity
{
    public class AREffectEffector : MonoBehaviour
    {
        public Face TargetFace;
        /// <summary>Host side: the target is in view.</summary>
        public bool InView = true;

        void Update() { SetLayer(transform, InView ? 0 : 9); }

        static void SetLayer(Transform t, int layer)
        {
            t.gameObject.layer = layer;
            for (int i = 0; i < t.childCount; i++) SetLayer(t.GetChild(i), layer);
        }
    }

    /// <summary>The points of a recognised face, by region, and its size.</summary>
    public class Face
    {
        public RegionPoint[] LeftEyebrowRegion = new RegionPoint[0], RightEyebrowRegion = new RegionPoint[0];
        public RegionPoint[] LeftEyeRegion = new RegionPoint[0], RightEyeRegion = new RegionPoint[0];
        public RegionPoint[] NoseRegion = new RegionPoint[0], NoseTopRegion = new RegionPoint[0], MouthRegion = new RegionPoint[0];
        public Vector2 Size = new Vector2(1, 1);

        public class RegionPoint
        {
            public Vector3 Position;
        }
    }
}
