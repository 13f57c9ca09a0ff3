/*
 * Runs the level host from a fresh scene with command strings and checks fields of the state line
 * it prints. Play restarts through Level.Start and then runs its commands; Run continues the same
 * level and returns only the reply to the last command; Has checks that each expected key=value
 * appears as a whole field. Every test begins with Level.Start, so steps within a test build on
 * one another but nothing carries over between tests.
 */
using System.Linq;
using Xunit;

// The engine stand-in keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    static string Play(params string[] commands)
    {
        Level.Start();
        return Run(commands);
    }

    /// <summary>
    /// Aggregate discards each earlier reply, so only the last command's state line is returned;
    /// with no commands it returns the empty string.
    /// </summary>
    static string Run(params string[] commands) => commands.Aggregate("", (line, command) => Level.Run(command));

    /// <summary>
    /// Appending a space to both sides makes each part end at a field boundary, so "health=7" does
    /// not match "health=75 ".
    /// </summary>
    static void Has(string line, params string[] parts)
    {
        foreach (var part in parts)
        {
            Assert.Contains(part + " ", line + " ");
        }
    }

    [Fact]
    public void KeyboardMovesAlongWorldAxes()
    {
        // Wait turns 1 s into 50 frames of 0.02 s, so 6 units along z means 6 units a second; half
        // a second of D then gives 3 along x.
        Has(Play("hold W 1"), "player=0.00,0.00,6.00");
        Has(Run("hold D 0.5"), "player=3.00,0.00,6.00");
    }

    [Fact]
    public void JoystickMovesAndTurnsThePlayerWithinThePadAndStopsOnRelease()
    {
        Has(Play("down", "drag 250 100"), "knob=100.00,0.00");
        Has(Run("wait 1"), "player=6.12,0.00,0.00", "yaw=90");
        Has(Run("up"), "knob=0.00,0.00");
        Has(Run("wait 1"), "player=6.12,0.00,0.00");
    }

    [Fact]
    public void CameraFollowsAtItsOffset() => Has(Play("hold W 1"), "camera=0.00,10.00,-4.00");

    [Fact]
    public void SprintLastsOneSecondThenCoolsDown()
    {
        Has(Play("click Sprint"), "speed=8", "sprint=off");
        Has(Run("wait 1", "click Sprint"), "speed=6", "sprint=off");
        Has(Run("wait 5.1"), "sprint=on");
    }

    [Fact]
    public void AttackPlaysAndReloads()
    {
        Has(Play("fire"), "attack=Attack", "reloaded=False");
        Has(Run("wait 1.7"), "reloaded=True");
    }

    [Fact]
    public void CollectingItemsCountsRemovesErrorsAndOpensBarrierAtThree()
    {
        Has(Play("enter Item1"), "items=\"1 / 3\"", "counter=\"1 / 3\"", "errors=gone", "barrier=on");
        Has(Run("enter Item2", "enter Item3"), "items=\"3 / 3\"", "barrier=off");
        Assert.StartsWith("no active Item1", Run("enter Item1"));
    }

    [Fact]
    public void MatrixPickupLeavesAnEffectForOneSecond()
    {
        Has(Play("enter Matrix"), "matrix=gone", "effects=1");
        Has(Run("wait 1"), "effects=0");
    }

    [Fact]
    public void ItemBoxOpensAndGivesItsItemOnce()
    {
        Has(Play("enter Box"), "box=BOX", "take=on");
        Has(Run("click Take"), "inventory=1", "take=off");
        Has(Run("exit Box"), "box=BOXClose");
        Has(Run("enter Box"), "take=off");
    }

    [Fact]
    public void DoorOpensWithTheItemAndConsumesIt()
    {
        Has(Play("enter DoorSensor"), "doorbutton=off");
        Has(Run("exit DoorSensor", "enter Box", "click Take", "enter DoorSensor"), "doorbutton=on");
        Has(Run("click OpenDoor"), "door=DoorOpen", "inventory=0", "doorbutton=off");
    }

    [Fact]
    public void LaserCyclesAndHurtsTheHealthBar()
    {
        Has(Play("wait 1.1"), "laser=on");
        Has(Run("enter LaserBeam"), "health=75", "hp=0.75");
        Has(Run("exit LaserBeam", "wait 1.5"), "laser=off");
        Assert.StartsWith("no active LaserBeam", Run("enter LaserBeam"));
        Has(Run("wait 1.5", "enter LaserBeam", "enter LaserBeam", "enter LaserBeam"), "health=100");
    }

    [Fact]
    public void TurretSensesLooksAndShootsUntilThePlayerLeaves()
    {
        Has(Play("enter TurretSensor", "wait 1", "exit TurretSensor", "enter TurretSensor"), "turret=90");
        Has(Run("wait 3"), "health=90");
        Has(Run("wait 2", "exit TurretSensor", "wait 4"), "health=80", "turret=90");
    }

    [Fact]
    public void VoidStopsTheCameraThenReloadsSceneOne()
    {
        Has(Play("wait 1.1", "enter LaserBeam", "enter Void", "hold D 0.5"), "player=3.00,0.00,0.00", "camera=0.00,10.00,-10.00", "health=75");
        Has(Run("wait 0.6"), "scene=1", "player=0.00,0.00,0.00", "health=100");
    }

    [Fact]
    public void PortalShowsLoadingThenLoadsTheNextScene()
    {
        Has(Play("enter Portal"), "loading=on");
        Has(Run("wait 0.1"), "progress=0.56");
        Has(Run("wait 0.5"), "scene=2", "loading=off", "progress=0.00");
    }

    [Fact]
    public void DoorButtonOnlyForItemOne()
    {
        Level.Start();
        Level.objects["Box"].GetComponent<ItemBox>().Item = 2;
        Has(Run("enter Box", "click Take", "enter DoorSensor"), "inventory=2", "doorbutton=off");
    }

    [Fact]
    public void TurretSensorIgnoresAnObjectNotNamedPlayer()
    {
        Level.Start();
        // Renaming after Start leaves the Player tag in place, so only the name differs.
        Level.objects["Player"].name = "Hero";
        Has(Run("enter TurretSensor", "wait 2"), "turret=0", "health=100");
    }
}
