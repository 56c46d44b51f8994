/*
 * Checks behaviour that needs only the engine, on a freshly reset World: which Keeper objects
 * survive a level load before and after the terms are accepted, the random turn given to each
 * house, mask availability flags, and the touch point projected through the face camera. Each test
 * builds objects, advances the host by frames or seconds, then asserts on the state left behind.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Scripts that need no more than the engine.
public class EngineTests : World
{
    [Fact]
    public void KeeperOutlivesLoadsOnlyUntilTheTermsAreAccepted()
    {
        // A scene with no content, so loading it destroys every object that nothing keeps.
        Host.Register("Empty", () => { });
        GameObject untilTerms = new GameObject("untilTerms"), always = new GameObject("always"), plain = new GameObject("plain");
        untilTerms.AddComponent<Keeper>();
        always.AddComponent<Keeper>().keepAfterTerms = true;
        // One frame lets the new Keeper components start before the load begins.
        Host.Frame();
        Application.LoadLevelAsync("Empty");
        Host.Run(0.25f);
        Assert.True(untilTerms != null && always != null);
        // These null checks rely on Unity's overloaded ==, under which a destroyed object compares
        // equal to null.
        Assert.True(plain == null);

        // With TermsAccepted at 1, a plain Keeper no longer survives the load, while the one with
        // keepAfterTerms set still does.
        PlayerPrefs.SetInt("TermsAccepted", 1);
        GameObject late = new GameObject("late");
        late.AddComponent<Keeper>();
        Host.Frame();
        Application.LoadLevelAsync("Empty");
        Host.Run(0.25f);
        Assert.True(late == null);
        Assert.True(always != null);
    }

    [Fact]
    public void EachHouseTurnsUpToSixtyDegrees()
    {
        Casarao[] houses = Enumerable.Range(0, 20).Select(i => new GameObject("Casarao").AddComponent<Casarao>()).ToArray();
        Host.Frame();
        // The turn is read as (360 - y) % 360, so a house at y = 330 counts as 30 and one at y = 0
        // as 0.
        float[] turns = houses.Select(h => (360 - h.transform.rotation.eulerAngles.y) % 360).ToArray();
        Assert.All(turns, t => Assert.InRange(t, 0, 59.5f));
        // Across 20 houses at least two different turns are expected, which shows the turn varies.
        Assert.True(turns.Distinct().Count() > 1);
    }

    [Fact]
    public void MasksAreAvailableUntilSetOtherwise()
    {
        MasksUtil masks = new GameObject("Masks").AddComponent<MasksUtil>();
        masks.setAvailable(1, false);
        // Index 0 was never set and still reads as available.
        Assert.True(masks.isAvailable(0));
        Assert.False(masks.isAvailable(1));
        Assert.Throws<IndexOutOfRangeException>(() => masks.isAvailable(3));
    }

    [Fact]
    public void TouchPointIsTheWorldPointUnderThePointerOnTheFaceCamera()
    {
        Host.Load("FaceCamerasScene");
        // The top edge of the screen maps to camera.y plus orthographicSize, which is half the
        // camera's view height, while the centre maps onto the camera's own x and y.
        Host.Press(Screen.width / 2f, Screen.height);
        Vector3 top = TouchTest.GetTouchPoint();
        Host.Move(Screen.width / 2f, Screen.height / 2f);
        Vector3 centre = TouchTest.GetTouchPoint();
        Vector3 camera = Find("FaceCamera").transform.position;
        Assert.Equal(camera.x, centre.x, 3);
        Assert.Equal(camera.y, centre.y, 3);
        Assert.Equal(camera.y + Find("FaceCamera").camera.orthographicSize, top.y, 3);
    }
}
