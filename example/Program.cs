// The start: loads the first scene, runs frames at a fixed step and reads typed lines; after each it prints
// what the screen shows: what the GUI drew, and where each character and object is, with its state and
// animation. Coordinates are pixels from the top left of the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using SonyMobile.AREffect.Theme.Unity;
using Object = UnityEngine.Object;

public static class Program
{
    const string Usage = "tap X Y | drag X1 Y1 X2 Y2 | wait SECONDS | menu | back | turn | quit";

    static readonly string[] Shown = { "ChhotaBheem", "Kalia", "Bholu", "Ground", "BancaDeLadoos", "Ladoo", "BowWithLadoos",
        "TreeWithoutWall", "TreeWithWall", "Casarao", "ResetButton", "raju", "ladu" };

    public static void Main()
    {
        Scenes.Register();
        Host.Load("Loader");
        Host.Frame(Scenes.Step);
        Console.WriteLine(Usage);
        Show();
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
            switch (words[0])
            {
                case "tap": Scenes.Tap(n[0], n[1]); break;
                case "drag": Scenes.Drag(n[0], n[1], n[2], n[3]); break;
                case "wait": Host.Run(n[0], Scenes.Step); break;
                case "menu": Object.FindObjectsOfType<AREffectClient>()[0].PressMenuButton(); Host.Frame(Scenes.Step); break;
                case "back": Host.Key(KeyCode.Escape); Host.Frame(Scenes.Step); break;
                case "turn":
                    Host.SetScreen(Screen.height, Screen.width, Screen.width > Screen.height ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft);
                    Host.Frame(Scenes.Step);
                    break;
                case "quit": return;
                default: Console.WriteLine(Usage); continue;
            }
            Show();
        }
        if (Host.Quit) Console.WriteLine("The game quit.");
    }

    static void Show()
    {
        Console.WriteLine("--- at {0:F2} s, screen {1}x{2}", Time.time, Screen.width, Screen.height);
        foreach (GUITexture picture in Object.FindObjectsOfType<GUITexture>()) Console.WriteLine("  picture " + picture.texture.name);
        foreach (Drawn drawn in Host.Drawn) Console.WriteLine("  " + drawn);
        foreach (string name in Shown)
        {
            GameObject g = GameObject.Find(name);
            if (g == null) continue;
            string text = "  " + name + " at " + g.transform.position;
            BoxCollider box = g.GetComponent<BoxCollider>();
            if (Camera.main != null && box != null) text += " screen " + Scenes.OnScreen(g.transform.position + box.center);
            Chhota chhota = g.GetComponent<Chhota>();
            Kalia kalia = g.GetComponent<Kalia>();
            text += chhota != null ? " " + chhota.State : kalia != null ? " " + kalia.State : "";
            Animator anim = g.GetComponent<Animator>();
            if (anim != null) text += " [" + anim + "]";
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            if (sprite != null) text += " sprite " + sprite.sprite.name + (g.GetComponent<AudioSource>().isPlaying ? " sound on" : "");
            Console.WriteLine(text);
        }
    }
}
