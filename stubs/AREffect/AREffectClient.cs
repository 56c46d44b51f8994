// Plain stand-in for the AR effect SDK's client: it runs once started, counts the camera pictures it is asked
// to draw, holds the recognition result and world scale that the host sets, the standard-UI switch, and one
// event listener, to which the host's menu button sends MenuButtonPressed.
using UnityEngine;

namespace SonyMobile.AREffect.Theme.Unity
{
    public class AREffectClient : MonoBehaviour
    {
        public bool enabled_;
        public RecognitionResult RecognitionResult = new RecognitionResult();
        public float WorldScale = 1;
        public bool StandardUIEnabled;
        public IEventListener EventListener;
        public int CameraImagesDrawn { get; private set; }

        void Start() { enabled_ = true; }

        public void DrawCameraImage() { CameraImagesDrawn++; }

        /// <summary>Host side: the SDK's menu button.</summary>
        public void PressMenuButton()
        {
            if (EventListener != null) EventListener.OnEvent(new AREffectEvent { EventType = AREffectEvent.Type.MenuButtonPressed });
        }

        public interface IEventListener
        {
            void OnEvent(AREffectEvent ev);
        }

        public class AREffectEvent
        {
            public enum Type { MenuButtonPressed }
            public Type EventType;
        }
    }

    public class RecognitionResult
    {
        public Landmark[] Landmarks = new Landmark[0];
        public int LandmarkCount { get { return Landmarks.Length; } }
    }

    public class Landmark
    {
        public Vector3 Position;
    }
}
