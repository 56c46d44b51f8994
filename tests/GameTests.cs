/*
 * Drives the whole game, started through the loading screen with the terms already accepted, and
 * checks the result through scene objects, layers, animator states and audio. It covers tap
 * routing, the two-step reset, how the Resetter reacts to the view, the two face sprites taking
 * turns, Kalia walking to a ground point, and the loading screen. Taps are screen points projected
 * from world positions, and time advances through Host.Run or RunUntil.
 */
using SonyMobile.AREffect.Theme.Unity;
using UnityEngine;
using Xunit;

// Taps, reset, Resetter, the face sprites, Kalia's walk and the loading screen.
public class GameTests : World
{
    [Fact]
    public void TapDeliversTheGroundPointAndTheRightEdgeIsIgnored()
    {
        StartGame();
        TapGround(-2, 3);
        Ground ground = Find("Ground").GetComponent<Ground>();
        Assert.Equal(-2, ground.X, 2);
        Assert.Equal(3, ground.Z, 2);

        // A tap 20 px from the right edge, at the height of the origin, leaves the ground X
        // unchanged, so that strip takes no taps.
        Scenes.Tap(Screen.width - 20, Scenes.OnScreen(Vector3.zero).y);
        Assert.Equal(-2, ground.X, 2);

        TapOn("Ladoo");
        Ladoo ladoo = Find("Ladoo").GetComponent<Ladoo>();
        // Ladoo must end within 1 unit, measured on the ground plane, of its X less 0.3 and its Z
        // less 1.35.
        Assert.InRange(Flat(Find("Ladoo").transform.position, ladoo.X - 0.3f, ladoo.Z - 1.35f), 0, 1);
    }

    [Fact]
    public void ResetButtonRebuildsTheGameAndStopsTheSound()
    {
        StartGame();
        GameObject old = Find("ChhotaBheem");
        TapOn("ChhotaBheem");
        TapGround(-5, 0);
        Host.Run(0.5f);
        Assert.True(Find("raju").GetComponent<AudioSource>().isPlaying);

        TapOn("ResetButton");
        // Reset works in two steps: after 0.1 s Kalia is on layer 9, and only after another 0.1 s
        // is the old scene replaced.
        Host.Run(0.1f);
        Assert.Equal(9, Find("Kalia").layer);
        Host.Run(0.1f);
        Assert.True(old == null);
        // A single child under Effector shows that the village was replaced and not added a second
        // time.
        Assert.Equal(1, Find("Effector").transform.childCount);
        Assert.Equal(-4, Find("ChhotaBheem").transform.position.z);
        Assert.Equal(Chhota.ChhotaState.WAIT, Find("ChhotaBheem").GetComponent<Chhota>().State);
        Assert.False(Find("raju").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ResetterBuildsTheGameInViewLoadsTheFacesAndTurnsOnTheCamera()
    {
        StartGame();
        Assert.Equal("Village", Find("Effector").transform.GetChild(0).gameObject.name);
        Assert.Equal(0, Find("Kalia").layer);
        Assert.True(Camera.main != null && Find("FaceCamera") != null && Resetter.sceneLoaded);

        // Once InView is false, the village's third child is expected to move to layer 9 within a
        // second without changing its position.
        Find("Effector").GetComponent<AREffectEffector>().InView = false;
        Host.Frame();
        Vector3 kalia = Find("Effector").transform.GetChild(0).GetChild(2).position;
        Host.Run(1);
        Assert.Equal(9, Find("Effector").transform.GetChild(0).GetChild(2).gameObject.layer);
        Assert.Equal(kalia, Find("Effector").transform.GetChild(0).GetChild(2).position);
    }

    [Fact]
    public void RajuAndLaduTakeTurnsInTheCornerTheRollPicksAndIdleWhileHidden()
    {
        StartGame();
        Animator raju = Find("raju").GetComponent<Animator>(), ladu = Find("ladu").GetComponent<Animator>();
        Assert.Equal("Base Layer.raju", raju.State);
        Assert.True(Find("raju").GetComponent<AudioSource>().isPlaying);
        // RunUntil allows up to 10 seconds by default for the animators to swap turns.
        Assert.True(RunUntil(() => ladu.State == "Base Layer.ladu"));
        Assert.Equal("Base Layer.idle", raju.State);
        Assert.True(RunUntil(() => raju.State == "Base Layer.raju"));

        // With the face base turned 180 degrees about z, raju should sit at viewport point (0.1,
        // 0.1) of the face camera, checked to 3 decimals.
        Find("FaceObjectBase0").transform.rotation = Quaternion.Euler(0, 0, 180);
        Host.Frame();
        Vector3 corner = Find("FaceCamera").camera.ViewportToWorldPoint(new Vector3(0.1f, 0.1f, 0.1f));
        Assert.Equal(corner.x, Find("raju").transform.position.x, 3);
        Assert.Equal(corner.y, Find("raju").transform.position.y, 3);

        // Hiding the face effector idles both animators and stops the raju audio within 0.1 s.
        Find("FaceEffector").GetComponent<AREffectEffector>().InView = false;
        Host.Run(0.1f);
        Assert.Equal("Base Layer.idle", raju.State);
        Assert.Equal("Base Layer.idle", ladu.State);
        Assert.False(Find("raju").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void KaliaGoesWhereItIsSentAndWaits()
    {
        StartGame();
        Kalia kalia = Find("Kalia").GetComponent<Kalia>();
        TapOn("Kalia");
        TapGround(-4, -2);
        // The state is already RUN straight after the tap, before any frame runs.
        Assert.Equal(Kalia.KaliaState.RUN, kalia.State);
        Assert.True(RunUntil(() => kalia.State == Kalia.KaliaState.WAIT));
        Assert.InRange(Flat(kalia.transform.position, -4, -2), 0, 1);
    }

    [Fact]
    public void LoadingScreenTurnsWithTheScreenAndLoadsTheGameWithItsBar()
    {
        // levelLoaded is static, so it is cleared here to prove that this load is what sets it.
        Loader.levelLoaded = false;
        Host.Load("Loader");
        Host.Frame();
        Assert.Equal("loading_portrait", Find("Loader").GetComponent<GUITexture>().texture.name);
        Host.SetScreen(1920, 1080, ScreenOrientation.LandscapeRight);
        Host.Frame();
        Assert.Equal("loading_landscape", Find("Loader").GetComponent<GUITexture>().texture.name);
        // At this point the full bar is drawn at a quarter of the empty bar's width.
        Assert.Equal(Drawn("bar_empty").Rect.width / 4, Drawn("bar_full").Rect.width);

        Host.Run(0.15f);
        Assert.True(Loader.levelLoaded);
        // One more frame after the level has loaded removes the loader and brings in the dialog,
        // the client and the effector.
        Host.Frame();
        Assert.True(Find("Loader") == null);
        Assert.True(Find("TermsDialog") != null && Find("AREffectClient") != null && Find("Effector") != null);
    }
}
