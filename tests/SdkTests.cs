/*
 * Runs the terms dialog, the menu, the landmark and face-point markers, and the camera picture
 * against the AREffect client classes, and asserts on the controls the host records as drawn and
 * on the client's counters. Dialog tests start from the Loader scene with TermsAccepted set to
 * either value, and they tap a control at the centre of its drawn rectangle. Marker tests start
 * the game, set recognition data or the face on the client and the effector, and then read the
 * controllers' child transforms.
 */
using System.IO;
using System.Linq;
using SonyMobile.AREffect.Theme.Unity;
using UnityEngine;
using Xunit;

// The dialog, the menu, the markers and the camera picture, on the SDK's and the phone's stand-ins.
public class SdkTests : World
{
    /// <summary>
    /// Takes the first client found, and throws IndexOutOfRangeException if there is none.
    /// </summary>
    static AREffectClient Client { get { return Object.FindObjectsOfType<AREffectClient>()[0]; } }

    [Fact]
    public void FirstRunShowsTheTermsAndAcceptNeedsTheTick()
    {
        Host.Load("Loader");
        Host.Frame();
        Assert.Equal("Terms and Conditions", Drawn("Label").Text);
        Assert.Contains(Host.Drawn, d => d.Text != null && d.Text.StartsWith("DATA COLLECTION"));
        // Without the tick, Accept is drawn as a disabled button, and the tap stores no
        // acceptance.
        Tap(Drawn("Accept"));
        Assert.Equal("Button(off)", Drawn("Accept").Kind);
        Assert.Equal(0, PlayerPrefs.GetInt("TermsAccepted"));

        // Console output is redirected to capture the open command written by the link tap, and it
        // is restored before asserting so that later output goes back to the console.
        TextWriter output = System.Console.Out;
        StringWriter opened = new StringWriter();
        System.Console.SetOut(opened);
        Tap(Host.Drawn.First(d => d.Text != null && d.Text.Contains("Terms of Use")));
        System.Console.SetOut(output);
        Assert.Contains("open http://www.appmaker.example/terms-of-use-applications", opened.ToString());

        // Ticking the toggle enables Accept, which stores 1, and the dialog is gone by the next
        // frame.
        Tap(Drawn("Toggle"));
        Tap(Drawn("Accept"));
        Assert.Equal(1, PlayerPrefs.GetInt("TermsAccepted"));
        Host.Frame();
        Assert.DoesNotContain(Host.Drawn, d => d.Text == "Accept");
    }

    [Fact]
    public void MenuButtonReopensTheTermsReadOnlyAndBackQuits()
    {
        // With the terms already accepted, the menu reopens them without a toggle, and OK closes
        // the dialog.
        PlayerPrefs.SetInt("TermsAccepted", 1);
        Host.Load("Loader");
        Host.Frame();
        Client.PressMenuButton();
        Host.Frame();
        Assert.DoesNotContain(Host.Drawn, d => d.Kind.StartsWith("Toggle"));
        Tap(Drawn("OK"));
        Assert.DoesNotContain(Host.Drawn, d => d.Text == "OK");

        PlayerPrefs.SetInt("TermsAccepted", 0);
        Host.Load("Loader");
        // While the terms are unaccepted, 0.1 s passes without quitting; only the Escape key
        // quits, and it takes effect after the next frame.
        Host.Run(0.1f);
        Assert.False(Host.Quit);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.Quit);
    }

    [Fact]
    public void MissingStringLeavesItsTextEmpty()
    {
        // The strings file is copied to a temporary file without the terms_accept lines, and the
        // finally block puts the original path back even if the load throws.
        string full = AndroidJavaObject.StringsFile, part = Path.GetTempFileName();
        File.WriteAllLines(part, File.ReadAllLines(full).Where(l => !l.Contains("terms_accept")));
        AndroidJavaObject.StringsFile = part;
        try
        {
            Host.Load("Loader");
            Host.Frame();
        }
        finally
        {
            AndroidJavaObject.StringsFile = full;
        }
        Assert.Equal("Decline", Drawn("Decline").Text);
        // The missing string leaves a disabled button with empty text, while Decline keeps its
        // text.
        Assert.Contains(Host.Drawn, d => d.Kind == "Button(off)" && d.Text == "");
    }

    [Fact]
    public void MenuSwitchesTheStandardUiAndExitCloses()
    {
        // The client appears only after the menu has started.
        PlayerPrefs.SetInt("TermsAccepted", 1);
        Host.Load("Loader");
        Host.Frame();
        GameObject client = Find("AREffectClient");
        // Keeping the client inactive for 0.5 s lets the menu start before the client exists.
        client.SetActive(false);
        Host.Run(0.5f);
        client.SetActive(true);
        Host.Frame();
        Client.PressMenuButton();
        Host.Frame();
        Tap(Drawn("Show Standard UI"));
        Assert.True(Client.StandardUIEnabled);
        Tap(Drawn("Hide Standard UI"));
        Assert.False(Client.StandardUIEnabled);
        Tap(Drawn("Show Standard UI"));
        // Exit closes the menu and leaves the standard UI as the last tap set it, shown.
        Tap(Drawn("Exit"));
        Assert.True(Client.StandardUIEnabled);
        Assert.DoesNotContain(Host.Drawn, d => d.Text == "MENU");
    }

    [Fact]
    public void OneLandmarkMarkerPerLandmarkScaledToTheWorld()
    {
        StartGame();
        LandmarksController landmarks = Object.FindObjectsOfType<LandmarksController>()[0];
        // With WorldScale 2, the landmark at (1, 2, 3) places its marker at x = 2.
        Client.WorldScale = 2;
        Client.RecognitionResult.Landmarks = new[] { new Landmark { Position = new Vector3(1, 2, 3) }, new Landmark(), new Landmark() };
        Host.Frame();
        // Dropping from three landmarks to one leaves four children: the markers stay, and the
        // unused ones are scaled to 0. Child 0 is not a marker.
        Client.RecognitionResult.Landmarks = new[] { new Landmark { Position = new Vector3(1, 0, 0) } };
        Host.Frame();
        Transform[] markers = Enumerable.Range(1, 3).Select(i => landmarks.transform.GetChild(i)).ToArray();
        Assert.Equal(4, landmarks.transform.childCount);
        Assert.Equal(2, markers[0].position.x);
        Assert.Equal(1, markers[0].localScale.x);
        Assert.Equal(0, markers[2].localScale.x);

        landmarks.SetShow(false);
        Assert.False(landmarks.IsShow || markers.Any(m => m.gameObject.activeSelf));
    }

    [Fact]
    public void OneMarkerPerFacePoint()
    {
        StartGame();
        RegionPointController points = Object.FindObjectsOfType<RegionPointController>()[0];
        Face face = Find("Effector").GetComponent<AREffectEffector>().TargetFace;
        Transform first = points.transform.GetChild(1);
        // The expected x is the region point's x times the screen aspect, so 0.5 on 1920x1080
        // gives about 0.889, and the expected z is 10 divided by the face height.
        Assert.Equal(15, points.transform.childCount);
        Assert.Equal(face.LeftEyebrowRegion[0].Position.x * Screen.width / Screen.height, first.position.x, 4);
        Assert.Equal(10 / face.Size.y, first.position.z, 4);

        points.SetShow(false);
        Assert.False(first.gameObject.activeSelf);
    }

    [Fact]
    public void CameraPictureIsDrawnBeforeEachRender()
    {
        StartGame();
        int drawn = Client.CameraImagesDrawn;
        Host.Run(0.5f);
        Assert.True(drawn > 0);
        // 0.5 s of running adds exactly ten pictures, one for each rendered frame.
        Assert.Equal(drawn + 10, Client.CameraImagesDrawn);
    }
}
