// Plain stand-in for the game engine (UnityEngine): animation, sound, particles, sprites and textures,
// kept as state with no clips, sound or pictures behind them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Remembers its bools and the state played; the host plays clips' effects itself.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string State { get; private set; } = "";
        public float PlayedAt { get; private set; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        /// <summary>Another state starts from its beginning; the same state restarts only when a time is given.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName != State || normalizedTime == 0) PlayedAt = Time.time;
            State = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(State); }

        public override string ToString()
        {
            return string.Join(" ", bools.Where(b => b.Value).Select(b => b.Key).Prepend(State.Replace("Base Layer.", "")).Where(s => s != ""));
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return name == state; }
    }

    public class AudioClip : Object { }

    /// <summary>Plays a clip from PlayOneShot until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public float maxDistance = 500;
        public AudioClip Playing { get; private set; }
        public bool isPlaying { get { return Playing != null; } }
        public void PlayOneShot(AudioClip clip) { Playing = clip; }
        public void Stop() { Playing = null; }
    }

    /// <summary>Counts the particles it was asked to emit.</summary>
    public class ParticleSystem : Component
    {
        public int Emitted { get; private set; }
        public void Emit(int count) { Emitted += count; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool isVisible { get { return gameObject.activeInHierarchy; } }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Font : Object { }

    public class GUITexture : Behaviour
    {
        public Texture texture;
    }

    public class GUIText : Behaviour { }
    public class GUILayer : Behaviour { }
}
