// The host's scenes: the code that builds each scene with the objects, components, colliders, blank
// placeholder art and inspector values that the scripts look up, and the pointer gestures that play it.
using System;
using System.Linq;
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;
using Object = UnityEngine.Object;

public static class Scenes
{
    public const float Step = 0.05f;

    public static void Register()
    {
        Host.Register("Loader", LoadingScreen);
        Host.Register("ChhotaBheemScene_Bigger_Async", Village);
        Host.Register("FaceCamerasScene", FaceCameras);
    }

    /// <summary>A tap at (x, y) in pixels from the top left: down for a frame, then up.</summary>
    public static void Tap(float x, float y) { Drag(x, y, x, y, 0); }

    /// <summary>Down at the first point, moved to the second over that many frames, then up.</summary>
    public static void Drag(float x1, float y1, float x2, float y2, int steps = 10)
    {
        Host.Press(x1, Screen.height - y1);
        Host.Frame(Step);
        for (int i = 1; i <= steps; i++)
        {
            Host.Move(x1 + (x2 - x1) * i / steps, Screen.height - (y1 + (y2 - y1) * i / steps));
            Host.Frame(Step);
        }
        Host.Release();
        Host.Frame(Step);
    }

    /// <summary>Where a world point is on the screen, in pixels from the top left.</summary>
    public static Vector2 OnScreen(Vector3 point)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(point);
        return new Vector2(p.x, Screen.height - p.y);
    }

    static GameObject Make(string name, Transform parent, float x, float y, float z)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    // Something to tap and bump into: a box standing on the ground at (x, z).
    static GameObject Solid(string name, Transform parent, float x, float z, float width, float height, float depth)
    {
        GameObject g = Make(name, parent, x, 0, z);
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.center = new Vector3(0, height / 2, 0);
        box.size = new Vector3(width, height, depth);
        return g;
    }

    // An inactive object for a script to copy.
    static GameObject Template(string name, Transform parent)
    {
        GameObject g = Make(name, parent, 0, 0, 0);
        g.SetActive(false);
        return g;
    }

    static void LoadingScreen()
    {
        GameObject screen = new GameObject("Loader");
        screen.AddComponent<GUITexture>();
        Loader loader = screen.AddComponent<Loader>();
        loader.textureP = new Texture2D { name = "loading_portrait" };
        loader.textureL = new Texture2D { name = "loading_landscape" };
        loader.emptyTex = new Texture2D { name = "bar_empty" };
        loader.fullTex = new Texture2D { name = "bar_full" };
        new GameObject("TermsDialog").AddComponent<TermsDialog>().toggleStyle = new GUIStyle();
        GameObject client = new GameObject("AREffectClient");
        client.AddComponent<AREffectClient>();
        client.AddComponent<Keeper>().keepAfterTerms = true;
    }

    static void Village()
    {
        // The effector first, so that Resetter turns the camera on before the others look for it.
        GameObject effector = new GameObject("Effector");
        effector.AddComponent<AREffectEffector>().TargetFace = Face();
        Resetter resetter = effector.AddComponent<Resetter>();

        GameObject camera = Make("Main Camera", null, 0, 30, -30);
        camera.transform.LookAt(Vector3.zero);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().enabled = false;
        camera.AddComponent<AREffectCameraThrough>();
        TouchTest touch = new GameObject("TouchTest").AddComponent<TouchTest>();
        new GameObject("MenuUI").AddComponent<MenuUI>();
        GameObject reset = Solid("ResetButton", null, -9, -12, 2, 2, 2);
        reset.AddComponent<ResetScene>().Controller = reset.AddComponent<SceneController>();

        // The prefab that Resetter copies under the effector.
        GameObject village = new GameObject("Village");
        village.SetActive(false);
        resetter.Prefab = village;
        Transform v = village.transform;
        GameObject ground = Make("Ground", v, 0, 0, 0);
        BoxCollider box = ground.AddComponent<BoxCollider>();
        box.center = new Vector3(0, -0.5f, 0);
        box.size = new Vector3(30, 1, 30);
        ground.AddComponent<Ground>();
        Character<Chhota>("ChhotaBheem", v, 0, -4, touch, 4);
        Character<Kalia>("Kalia", v, 4, 2, touch, 2).gameObject.AddComponent<IdleClip>();
        Character<Bholu>("Bholu", v, 0.5f, 2, touch, 2);
        Solid("BancaDeLadoos", v, 7, -5, 2, 1, 2).AddComponent<BancaDeLadoos>();
        Solid("Ladoo", v, -4, -6, 0.6f, 0.6f, 0.6f).AddComponent<Ladoo>();
        GameObject bow = Solid("BowWithLadoos", v, -7, 2, 1.5f, 1, 1.5f);
        bow.AddComponent<ParticleSystem>();
        bow.AddComponent<BowWithLadoos>();
        GameObject tree = Solid("TreeWithoutWall", v, -3, 6, 2, 4, 2);
        tree.AddComponent<ParticleSystem>();
        tree.AddComponent<TreeWithoutWall>().MoveRadius = 2;
        Solid("TreeWithWall", v, -9, 8, 2, 4, 2).AddComponent<TreeWithWall>().MoveRadius = 2;
        Solid("Casarao", v, 0, 11, 4, 3, 3).AddComponent<Casarao>();
        LandmarksController landmarks = Make("Landmarks", v, 0, 0, 0).AddComponent<LandmarksController>();
        landmarks.Client = Object.FindObjectsOfType<AREffectClient>().FirstOrDefault();
        landmarks.LandmarkObject = Template("LandmarkMarker", landmarks.transform);
        RegionPointController points = Make("RegionPoints", v, 0, 0, 0).AddComponent<RegionPointController>();
        points.RegionPointObject = Template("RegionPointMarker", points.transform);
    }

    static T Character<T>(string name, Transform parent, float x, float z, TouchTest touch, float speed) where T : BaseCharacter, new()
    {
        GameObject g = Solid(name, parent, x, z, 1, 2, 1);
        g.AddComponent<Animator>();
        g.AddComponent<ParticleSystem>();
        T character = g.AddComponent<T>();
        character.Touch = touch;
        character.Speed = speed;
        character.MoveRadius = 9;
        character.MoveTime = 2;
        character.RunTime = 1.5f;
        character.RotateTime = 0.5f;
        return character;
    }

    // A face with two points in each region.
    static Face Face()
    {
        Func<float, float, Face.RegionPoint[]> two = (x, y) => new[] {
            new Face.RegionPoint { Position = new Vector3(x - 0.1f, y, 0) }, new Face.RegionPoint { Position = new Vector3(x + 0.1f, y, 0) } };
        return new Face {
            LeftEyebrowRegion = two(-0.3f, 0.4f), RightEyebrowRegion = two(0.3f, 0.4f), LeftEyeRegion = two(-0.3f, 0.3f),
            RightEyeRegion = two(0.3f, 0.3f), NoseRegion = two(0, 0), NoseTopRegion = two(0, 0.2f), MouthRegion = two(0, -0.3f),
            Size = new Vector2(1, 1.2f) };
    }

    static void FaceCameras()
    {
        GameObject camera = Make("FaceCamera", null, 100, 0, -10);
        camera.AddComponent<Camera>().orthographic = true;
        camera.AddComponent<GUILayer>();
        GameObject effector = Make("FaceEffector", null, 100, 0, 0);
        effector.AddComponent<AREffectEffector>().TargetFace = Face();
        Make("FaceObject", Make("FaceObjectBase0", effector.transform, 100, 0, 0).transform, 100, 0, 0);
        SpriteCharacter<Raju>("raju", "matriz_raju_", 63).audioClips = new[] { new AudioClip { name = "raju" } };
        SpriteCharacter<Ladu>("ladu", "matriz_com_efeito_", 23);
    }

    static T SpriteCharacter<T>(string name, string frames, int count) where T : MonoBehaviour, new()
    {
        GameObject g = Make(name, null, 100, 0, 0);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "idle" };
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        SpriteClip clip = g.AddComponent<SpriteClip>();
        clip.state = "Base Layer." + name;
        clip.frames = frames;
        clip.count = count;
        return g.AddComponent<T>();
    }
}

/// <summary>
/// Does a sprite clip's part: while its state plays, the sprite shows the clip's frames by name, 20 a
/// second, holding the last; otherwise the idle picture.
/// </summary>
public class SpriteClip : MonoBehaviour
{
    public string state, frames;
    public int count;

    void Update()
    {
        Animator anim = GetComponent<Animator>();
        int frame = anim.GetCurrentAnimatorStateInfo(0).IsName(state) ? Math.Min(count, 1 + (int)((Time.time - anim.PlayedAt) * 20 + 0.001f)) : 0;
        GetComponent<SpriteRenderer>().sprite = new Sprite { name = frame == 0 ? "idle" : frames + frame };
    }
}

/// <summary>
/// Does the end of Kalia's idle clip: each second that Kalia neither walks nor runs, the clip's event.
/// </summary>
public class IdleClip : MonoBehaviour
{
    float since;

    void Update()
    {
        Animator anim = GetComponent<Animator>();
        if (anim.GetBool("Andando") || anim.GetBool("Correndo")) since = Time.time;
        else if (Time.time - since >= 1)
        {
            since = Time.time;
            gameObject.SendMessage("OnKaliaIdleAnimationEnded");
        }
    }
}
