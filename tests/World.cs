using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with the example's scenes registered.</summary>
public abstract class World
{
    protected World()
    {
        Host.Reset();
        Scenes.Register();
        // Two clicks on nothing clear the pair that ActionController keeps between clicks.
        GameObject nothing = new GameObject("nothing");
        ActionController.clicked(nothing);
        ActionController.clicked(nothing);
    }

    /// <summary>From the loading screen to the village, the terms accepted before.</summary>
    protected static void StartGame()
    {
        PlayerPrefs.SetInt("TermsAccepted", 1);
        Host.Load("Loader");
        Host.Run(0.5f);
    }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static Vector2 ScreenPoint(string name)
    {
        GameObject g = Find(name);
        return Scenes.OnScreen(g.transform.position + g.GetComponent<BoxCollider>().center);
    }

    protected static void TapOn(string name)
    {
        Vector2 p = ScreenPoint(name);
        Scenes.Tap(p.x, p.y);
    }

    protected static void TapGround(float x, float z)
    {
        Vector2 p = Scenes.OnScreen(new Vector3(x, 0, z));
        Scenes.Tap(p.x, p.y);
    }

    protected static void DragTo(string name, float x, float z)
    {
        Vector2 from = ScreenPoint(name), to = Scenes.OnScreen(new Vector3(x, 0, z));
        Scenes.Drag(from.x, from.y, to.x, to.y);
    }

    /// <summary>Runs frames until the condition holds, for at most that long; true if it held.</summary>
    protected static bool RunUntil(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += Scenes.Step) Host.Frame(Scenes.Step);
        return done();
    }

    protected static Drawn Drawn(string text) { return Host.Drawn.First(d => d.Text == text || d.Kind.StartsWith(text)); }

    protected static void Tap(Drawn control) { Scenes.Tap(control.Rect.x + control.Rect.width / 2, control.Rect.y + control.Rect.height / 2); }

    protected static float Flat(Vector3 a, float x, float z) { return Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(x, 0, z)); }
}
