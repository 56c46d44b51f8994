/*
 * Plays the scene through the World base class: each test calls StartGame, gives input by object
 * name with TapOn, TapGround and DragTo, lets time pass with Host.Run, Host.Frame or RunUntil, and
 * then checks states, animator bools, particle counts and positions. A command is two taps, the
 * character first and then its target. Ground positions are checked with Flat against a tolerance.
 * Each RunUntil result is asserted true, so a condition that never comes about fails the test.
 */
using UnityEngine;
using Xunit;

// Chhota's actions, as two taps give them, and what follows from them.
public class ChhotaTests : World
{
    /// <summary>
    /// Both properties look their object up by name and fetch the component again on each read, so
    /// no reference is kept between reads.
    /// </summary>
    static Chhota Chhota { get { return Find("ChhotaBheem").GetComponent<Chhota>(); } }
    static Kalia Kalia { get { return Find("Kalia").GetComponent<Kalia>(); } }

    [Fact]
    public void DragMovesWithinTheAreaAndPinsWhatIsBusy()
    {
        StartGame();
        DragTo("Kalia", 2, -3);
        Assert.InRange(Flat(Kalia.transform.position, 2, -3), 0, 0.1f);
        DragTo("Kalia", 11, -3);
        // A drag past the edge leaves Kalia at exactly 9 rather than 11, and Chhota below at -9
        // rather than -11, so these checks use exact values.
        Assert.Equal(9, Kalia.transform.position.x);
        DragTo("ChhotaBheem", -11, -3);
        Assert.Equal(-9, Chhota.transform.position.x);
        Vector3 tree = Find("TreeWithoutWall").transform.position;
        DragTo("TreeWithoutWall", tree.x + 3, tree.z);
        // The tree is asked to move 3 along x but ends only 2 along, and the ground, below, stays
        // at the origin.
        Assert.Equal(tree.x + 2, Find("TreeWithoutWall").transform.position.x);
        DragTo("Ground", 3, 3);
        Assert.Equal(Vector3.zero, Find("Ground").transform.position);

        TapOn("ChhotaBheem");
        TapOn("BancaDeLadoos");
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.EAT));
        Vector3 eating = Chhota.transform.position;
        DragTo("ChhotaBheem", 0, 0);
        Assert.Equal(eating, Chhota.transform.position);
    }

    [Fact]
    public void WalksToTheTappedGround()
    {
        StartGame();
        TapOn("ChhotaBheem");
        TapGround(-5, 3);
        // The state and the Andando bool are already set right after the tap, before the test runs
        // any time itself.
        Assert.Equal(Chhota.ChhotaState.WALK, Chhota.State);
        Assert.True(Find("ChhotaBheem").GetComponent<Animator>().GetBool("Andando"));
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.WAIT));
        Assert.InRange(Flat(Chhota.transform.position, -5, 3), 0, 0.5f);
    }

    [Fact]
    public void EatsBesideTheStallThenWaitsAndTheBowBursts()
    {
        StartGame();
        TapOn("ChhotaBheem");
        TapOn("BancaDeLadoos");
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.EAT));
        Assert.InRange(Flat(Chhota.transform.position, 6, -5), 0, 0.5f);
        Assert.Equal("Base Layer.EAT", Find("ChhotaBheem").GetComponent<Animator>().State);
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.WAIT, 2.1f));

        TapOn("ChhotaBheem");
        TapOn("BowWithLadoos");
        // Four particles are counted right after the tap on the bow.
        Assert.Equal(4, Find("BowWithLadoos").GetComponent<ParticleSystem>().Emitted);
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.EAT));
        Vector3 bow = Find("BowWithLadoos").transform.position;
        // Chhota eats beside the bow, 0.35 along x and 2.5 along z from it, within 0.5.
        Assert.InRange(Flat(Chhota.transform.position, bow.x + 0.35f, bow.z + 2.5f), 0, 0.5f);
    }

    [Fact]
    public void GoesBesideTheTreeGrabsHangsAndLands()
    {
        StartGame();
        TapOn("ChhotaBheem");
        TapOn("TreeWithoutWall");
        Assert.Equal(Chhota.ChhotaState.GO_HANG, Chhota.State);
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.GRAB));
        Vector3 tree = Find("TreeWithoutWall").transform.position;
        Assert.InRange(Flat(Chhota.transform.position, tree.x + 3, tree.z - 3), 0, 0.5f);
        // The three states must come in this order, with 2.1 passed to each RunUntil.
        foreach (Chhota.ChhotaState next in new[] { Chhota.ChhotaState.HANG, Chhota.ChhotaState.LAND, Chhota.ChhotaState.WAIT })
            Assert.True(RunUntil(() => Chhota.State == next, 2.1f));
    }

    [Fact]
    public void ChasedKaliaFleesThenRunsHome()
    {
        StartGame();
        Vector3 home = Kalia.transform.position;
        TapOn("ChhotaBheem");
        TapOn("Kalia");
        Assert.Equal(Kalia.KaliaState.FLEE, Kalia.State);
        Assert.Equal(Chhota.ChhotaState.RUN, Chhota.State);
        float apart = Vector3.Distance(Kalia.transform.position, Chhota.transform.position);
        Host.Run(0.5f);
        // After half a second the two are further apart than at the tap, so Kalia gets away faster
        // than Chhota closes in.
        Assert.True(Vector3.Distance(Kalia.transform.position, Chhota.transform.position) > apart);
        Assert.True(RunUntil(() => Kalia.State == Kalia.KaliaState.RETURN, 1.5f));
        Assert.True(RunUntil(() => Kalia.State == Kalia.KaliaState.WAIT));
        Assert.InRange(Flat(Kalia.transform.position, home.x, home.z), 0, 1);
        Assert.True(RunUntil(() => Chhota.State == Chhota.ChhotaState.WAIT));
    }

    [Fact]
    public void IdleKaliaWalksWhileChhotaWalksAndABumpEndsAFlee()
    {
        StartGame();
        Host.Run(1.5f);
        Assert.Equal(Kalia.KaliaState.WAIT, Kalia.State);
        TapOn("ChhotaBheem");
        TapGround(-8, -8);
        float from = 330;
        Kalia.transform.rotation = Quaternion.Euler(0, from, 0);
        Assert.True(RunUntil(() => Kalia.State == Kalia.KaliaState.WALK, 1.1f));
        // Kalia turns the short way from where it faced, across north if need be, never past where it ends up.
        float[] turned = new float[12];
        // Each sample is taken before the Host.Frame in the loop's step, so turned[0] is the
        // heading before any step and turned[11] the heading after eleven steps.
        for (int i = 0; i < turned.Length; i++, Host.Frame(Scenes.Step)) turned[i] = Mathf.DeltaAngle(from, Kalia.transform.rotation.eulerAngles.y);
        // Each sample times the sign of the last must lie between 0 and the size of the last. For
        // example, if Kalia ends facing 30, the last turn is DeltaAngle(330, 30) = 60, so all
        // twelve samples must lie from 0 to 60.01; a turn the long way, through 180, would break
        // this.
        Assert.All(turned, t => Assert.InRange(t * System.Math.Sign(turned[11]), 0, System.Math.Abs(turned[11]) + 0.01f));
        Assert.True(RunUntil(() => Kalia.State == Kalia.KaliaState.WAIT, 2.1f));

        TapOn("ChhotaBheem");
        TapOn("Kalia");
        // Putting Casarao on Kalia during the flee makes one frame leave Kalia in WAIT.
        Find("Casarao").transform.position = Kalia.transform.position;
        Host.Frame();
        Assert.Equal(Kalia.KaliaState.WAIT, Kalia.State);
        // The bump turns Kalia round on its next walk.
        Find("Casarao").transform.position = new Vector3(0, 0, 11);
        from = Kalia.transform.rotation.eulerAngles.y;
        TapOn("ChhotaBheem");
        TapGround(0, -8);
        Assert.True(RunUntil(() => Kalia.State == Kalia.KaliaState.WALK, 1.1f));
        Host.Run(0.5f);
        // Abs lets a half turn in either direction pass, since this DeltaAngle gives -180 for
        // exactly 180; the last argument compares to one decimal place.
        Assert.Equal(180, Mathf.Abs(Mathf.DeltaAngle(from, Kalia.transform.rotation.eulerAngles.y)), 1);
    }

    [Fact]
    public void BholuKeepsLeftOfKaliaAndMovesAsIt()
    {
        StartGame();
        TapOn("Kalia");
        TapGround(-2, -5);
        Host.Frame();
        Transform bholu = Find("Bholu").transform;
        // One frame after Kalia is sent, Bholu stands 3.5 lower in x at the same z, to 4 decimal
        // places, and faces the same yaw.
        Assert.Equal(Kalia.transform.position.x - 3.5f, bholu.position.x, 4);
        Assert.Equal(Kalia.transform.position.z, bholu.position.z, 4);
        Assert.Equal(Kalia.transform.rotation.eulerAngles.y, bholu.rotation.eulerAngles.y);
        Assert.True(Find("Bholu").GetComponent<Animator>().GetBool("Correndo"));
    }
}
