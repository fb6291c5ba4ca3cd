/*
 * Each test drives the scripts through Example's scenes and the stub host in a fresh world. The
 * constructor clears all static state and registers the build's scenes again, and each test then
 * loads a scene, sets input or sends triggers, runs frames, and checks positions, speeds, the
 * active scene or flags. Vertical speed is measured by Rise over a frame of one millisecond, so
 * that frame's own gravity barely shifts the result.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Example;
using static UnityEngine.Object;

// One class, so that the tests run one at a time on the static stand-in, each in a fresh world.
public class GameTests
{
    /// <summary>
    /// Player is read on each use, because a scene load builds a new Player object.
    /// </summary>
    static Transform Rig => Player.transform;

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one; Reset empties the
    /// world and input before SetUp registers the scenes again.
    /// </summary>
    public GameTests()
    {
        Host.Reset();
        SetUp();
    }

    // By default past the player's first 3 seconds.
    static void Play(int scene = 1, float seconds = 3.1f)
    {
        // The load is only queued here; it happens in the first frame of Run, so the default 3.1 s
        // gives 155 frames with the scene loaded from the first.
        SceneManager.LoadScene(scene);
        Run(seconds);
    }

    // The player's upward speed over one short frame.
    static float Rise()
    {
        float y = Rig.position.y;
        Host.Frame(0.001f);
        // Worked example: a drop of 0.002 over the 0.001 s frame gives -2.
        return (Rig.position.y - y) / 0.001f;
    }

    [Fact]
    public void MenuStartLoadsTheNextSceneWithTheMusicAndQuitLogsAndQuits()
    {
        var log = new System.IO.StringWriter();
        // The output is captured so that Quit's log can be compared; the whole output must be
        // exactly "Quit", so nothing else may print during this test.
        Console.SetOut(log);
        Play(0, Dt);
        // The menu's music object is kept so the reloaded menu can be checked to hold this same
        // object and no second one.
        var music = FindObjectOfType<MUZICA>();
        FindObjectOfType<Start>().StartGame();
        Run(Dt);
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        // No Start left means the load destroyed the menu's buttons.
        Assert.Null(FindObjectOfType<Start>());
        Play(0, Dt);
        Assert.Same(music, Assert.Single(FindObjectsOfType<MUZICA>()));
        FindObjectOfType<Quit>().quit();
        Assert.Equal("Quit", log.ToString().Trim());
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void UiShowsNextLevelLavaScrollsBySpeedAndTheAxeWaitsUpToThreeSeconds()
    {
        // The level is built directly, with no scene load, so its objects exist before any frame
        // and Loads stays 0.
        BuildLevel();
        var axe = FindObjectOfType<AxeRandom>().GetComponent<Animator>();
        Assert.False(NextLevel.activeSelf);
        Run(Dt);
        Assert.True(NextLevel.activeSelf);
        Assert.False(axe.enabled);
        // Together with the frame above, this makes 155 frames, or 3.1 s, so the expected offset
        // is 0.5 for each of those 3.1 s, 1.55.
        Run(3.08f);
        Assert.True(axe.enabled);
        Assert.Equal(0.5f * 3.1f, FindObjectOfType<Lava>().m.material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void MouseLookTurnsTheBodyAndPitchesTheCameraUpTo90Degrees()
    {
        Play(1, Dt);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.Equal(60, Application.targetFrameRate);
        // A turn of 45 * 100 * 0.02 = 90 degrees, and 200 degrees up, clamped to 90; then none.
        Input.axes["Mouse X"] = 45;
        Input.axes["Mouse Y"] = 100;
        Host.Frame(Dt);
        // Rotation is switched off so the second frame adds no turn, and the checks cover the
        // first frame's input only.
        Camera.GetComponent<MouseLook>().ableToRotate = false;
        Host.Frame(Dt);
        // A 90 degree turn about y takes forward from (0, 0, 1) to (1, 0, 0).
        Assert.Equal(1, Rig.forward.x, 3);
        Assert.Equal(1, Camera.transform.forward.y, 3);
    }

    [Fact]
    public void WalkingWaitsThreeSecondsThenMovesAtSpeedAndFallsUntilGrounded()
    {
        Play(1, Dt);
        // After a quarter turn, walking forward moves along +x, which is what the checks read.
        Rig.Rotate(0, 90, 0);
        Input.axes["Vertical"] = 1;
        Run(2.9f);
        // At this point 146 frames, 2.92 s, have run, still under the 3 s wait.
        Assert.Equal(0, Rig.position.x);
        Run(1.1f);
        // At 201 frames, 4.02 s, about 1.02 s of walking has run, so this range fits a speed near
        // 12.
        Assert.InRange(Rig.position.x, 11.5f, 12.5f);
        // Held at 2 on the ground; a second off it, 2 plus a second of gravity.
        Assert.InRange(Rise(), -2.1f, -2f);
        // At y 20 the ground check sits at 19, well above the ground's top face at 0.
        Rig.localPosition = new Vector3(0, 20, 0);
        Run(1);
        Assert.InRange(Rise(), -12.5f, -11.5f);
    }

    [Fact]
    public void JumpGivesAbout767UpAndOneMoreInTheAirButNoThird()
    {
        Play();
        Input.buttonsDown.Add("Jump");
        Assert.InRange(Rise(), 7.6f, 7.7f);
        Run(0.3f);
        Input.buttonsDown.Add("Jump");
        Assert.InRange(Rise(), 7.6f, 7.7f);
        Run(0.3f);
        // This is the baseline speed with no jump pressed, for comparison with the third press.
        float rise = Rise();
        Input.buttonsDown.Add("Jump");
        Assert.True(Rise() < rise);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WallRunHoldsHeightRollsTheCameraAndJumpsAwayFromTheWall(bool left)
    {
        Play();
        var trigger = left ? WallRunLeft : WallRunRight;
        var look = Camera.GetComponent<MouseLook>();
        Touch(trigger, Wall);
        Assert.False(look.ableToRotate);
        // A roll of 10 degrees tips the camera's right axis up or down by sin 10°, with the sign
        // set by the side.
        Assert.Equal(MathF.Sin((left ? -10 : 10) * MathF.PI / 180), Camera.transform.right.y, 3);
        // While the wall run lasts, the rig has no vertical motion.
        Assert.Equal(0, Rise());
        float x = Rig.position.x;
        Input.buttonsDown.Add("Jump");
        Run(0.5f);
        Touch(trigger, Wall, "OnTriggerExit");
        Assert.True(look.ableToRotate);
        Assert.Equal(0, Camera.transform.right.y, 3);
        // The push of 24 away from the wall lasts half a second past it, and gravity is back.
        Run(0.5f);
        // The wall lies toward +x, so moving away from it lowers x.
        Assert.InRange(x - Rig.position.x, 23.5f, 24.5f);
        Assert.InRange(Rise(), 2, 3);
        x = Rig.position.x;
        Host.Frame(Dt);
        // Once the push is over, a frame adds no sideways drift.
        Assert.Equal(x, Rig.position.x);
    }

    [Fact]
    public void WallClimbWithLeftShiftGivesSqrt2TimesAJump()
    {
        Play();
        Touch(Climb, WallC);
        // Without LeftShift, touching the climbable wall gives no lift.
        Assert.True(Rise() < 0);
        Input.keysHeld.Add(KeyCode.LeftShift);
        Touch(Climb, WallC);
        // The expected value is √2 × 7.67 ≈ 10.85.
        Assert.InRange(Rise(), 10.8f, 10.9f);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PlatformCarriesTheRigWhileOnIt(bool byBody)
    {
        Play();
        // Touch from Player passes its CharacterController, the first Collider on it; touch from
        // Body passes Body's BoxCollider.
        var rig = byBody ? Body : Player;
        Touch(rig, Platform);
        Platform.transform.localPosition = new Vector3(2, 0, 0);
        Touch(rig, Platform, "OnTriggerExit");
        Platform.transform.localPosition = new Vector3(4, 0, 0);
        // The rig followed the first 2 units while on the platform and stayed put for the second 2
        // after leaving it.
        Assert.Equal(2, Rig.position.x, 3);
    }

    [Fact]
    public void ObstacleReloadsOnceAndEndLoadsTheNextLevel()
    {
        Play();
        Touch(Body, Obstacle);
        Touch(Body, Obstacle);
        Run(Dt);
        // Two hits in the same frame give one reload: the first load plus one more makes 2.
        Assert.Equal(2, Loads);
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
        Touch(Body, End);
        Run(Dt);
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnvilDropsAndPlaysThePlayersSoundForThePlayerOnly()
    {
        Play();
        var sound = Player.GetComponent<AudioSource>();
        Touch(Body, Anvil);
        // A touch by Body alone plays no sound.
        Assert.False(sound.isPlaying);
        Touch(Player, Anvil);
        Run(0.5f);
        Assert.True(sound.isPlaying);
        // Falling from 0 for 25 frames drops the anvil by 9.81 × 0.02² × (1 + … + 25) ≈ 1.28,
        // which puts it below -1.
        Assert.True(Anvil.transform.position.y < -1);
    }
}
