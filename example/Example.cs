// Plays Unity's part for the scripts of src/. It builds the scenes in code, sets input as
// the keyboard and mouse would, sends the triggers that physics would, and runs the frames.
using UnityEngine;
using UnityEngine.SceneManagement;
using static UnityEngine.Object;

public static class Example
{
    /// <summary>
    /// This is the length of every frame in seconds; Run turns a duration into round(seconds / Dt)
    /// frames, so 3 s is 150 frames.
    /// </summary>
    public const float Dt = 0.02f;
    /// <summary>
    /// Loads counts the scene loads since SetUp; the sceneLoaded callback raises it by one on each
    /// load.
    /// </summary>
    public static int Loads;
    // The objects of the level loaded last.
    public static GameObject Player, Camera, Body, WallRunLeft, WallRunRight, Climb, Wall, WallC, Obstacle, End, Platform, Anvil, NextLevel;

    public static void Main()
    {
        SetUp();
        // The menu is only queued here; its objects are built during the first frame that Step
        // runs.
        SceneManager.LoadScene(0);
        Step("menu");
        FindObjectOfType<Start>().StartGame();
        Step("Start pressed");
        // Axes keep their value across frames until they are set again, whereas Host.Frame empties
        // buttonsDown after every frame, so Jump is added again before each step that needs it.
        Input.axes["Vertical"] = 1;
        Step("Vertical held for the first 3 s", 3);
        Step("walked 0.5 s", 0.5f);
        Input.axes["Vertical"] = 0;
        Input.buttonsDown.Add("Jump");
        Step("jumped, 0.3 s later", 0.3f);
        Input.buttonsDown.Add("Jump");
        Step("jumped again in the air, 0.3 s later", 0.3f);
        // Trigger messages are delivered at once, between frames; a scene they request loads at
        // the start of the next frame, which Step then runs.
        Touch(Body, End);
        Step("end reached");
        Touch(Body, Obstacle);
        // The second hit comes before any frame runs, and GameTests expects it to give no second
        // reload.
        Touch(Body, Obstacle);
        Step("obstacle hit twice");
        FindObjectOfType<Quit>().quit();
        System.Console.WriteLine($"Quit pressed: Application.Quit called: {Application.quitCalled}");
    }

    /// <summary>
    /// Frames run first and the state is printed afterwards. The menu has no PlayerMovement, so its
    /// position prints as empty, and the music flag shows whether that object survived the last
    /// load.
    /// </summary>
    static void Step(string step, float seconds = Dt)
    {
        Run(seconds);
        System.Console.WriteLine($"{step}: scene {SceneManager.GetActiveScene().name}, loads {Loads}, " +
            $"player at {FindObjectOfType<PlayerMovement>()?.transform.position}, music kept: {FindObjectOfType<MUZICA>() != null}");
    }

    // The build's scenes; the host creates a loaded scene's objects.
    public static void SetUp()
    {
        // Loads is reset so that each test counts from zero.
        Loads = 0;
        // The array order gives the build indices: 0 is the menu and 1 and 2 are the levels.
        SceneManager.scenesInBuild = new[] { "Menu", "Level 1", "Level 2" };
        // The callback runs after every object not kept by DontDestroyOnLoad is gone, so the new
        // objects join only the survivors.
        SceneManager.sceneLoaded = scene =>
        {
            Loads++;
            // Every index other than 0 builds the same level, so Level 1 and Level 2 are laid out
            // alike.
            if (scene.buildIndex == 0)
                BuildMenu();
            else
                BuildLevel();
        };
    }

    public static void Run(float seconds)
    {
        // Starting half a step in keeps float drift from adding or dropping a frame; for example,
        // 0.5 s runs t = 0.01 to 0.49, which is 25 frames, and a duration of Dt / 2 or less runs
        // none.
        for (float t = Dt / 2; t < seconds; t += Dt)
            Host.Frame(Dt);
    }

    // Physics sends a trigger message to both objects of a touching pair.
    public static void Touch(GameObject a, GameObject b, string message = "OnTriggerEnter")
    {
        // Each side receives the first Collider on the other object, so Player passes its
        // CharacterController, and an object with no collider passes null.
        a.SendMessage(message, b.GetComponent<Collider>());
        b.SendMessage(message, a.GetComponent<Collider>());
    }

    static void BuildMenu()
    {
        var buttons = Make("Buttons");
        buttons.AddComponent<Start>();
        buttons.AddComponent<Quit>();
        var music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<MUZICA>();
    }

    public static void BuildLevel()
    {
        // Centred at y -5 with a height of 10, the ground's top face is at y 0.
        var ground = Box("Ground", position: new Vector3(0, -5, 0));
        ground.GetComponent<BoxCollider>().size = new Vector3(200, 10, 200);
        ground.layer = 8;

        Player = Make("Player", "Player", position: new Vector3(0, 1, 0));
        var movement = Player.AddComponent<PlayerMovement>();
        movement.controller = Player.AddComponent<CharacterController>();
        // With Player at y 1 and this child at local y -1, the ground check sits at y 0, on the
        // ground's top face.
        movement.groundCheck = Make("GroundCheck", parent: Player, position: new Vector3(0, -1, 0)).transform;
        // Layer 8 gives a mask of 256, so the ground check only finds the ground.
        movement.groundMask = 1 << ground.layer;
        Player.AddComponent<AudioSource>();
        // The camera is a child of Player, so turning Player turns the camera too.
        Camera = Make("Camera", parent: Player);
        var look = Camera.AddComponent<MouseLook>();
        look.playerBody = Player.transform;
        Body = Box("Body", parent: Player);
        Body.AddComponent<PlayerCollision>();
        WallRunLeft = Box("WallRunLeft", "WallRunLeft", Player);
        WallRunRight = Box("WallRunRight", "WallRunRight", Player);
        foreach (var side in new[] { WallRunLeft, WallRunRight })
        {
            // Each side gets its own Wallrunning, and both share the camera, the movement and the
            // look.
            var run = side.AddComponent<Wallrunning>();
            (run.FPSCam, run.player, run.mouse) = (Camera.transform, movement, look);
        }
        Climb = Box("Climb", parent: Player);
        Climb.AddComponent<WallClimb>().player = movement;

        // A wall to the player's right, so a wall jump pushes against the wall's right axis.
        Wall = Box("Wall", "RunnableWall", position: new Vector3(3, 1, 10));
        // These boxes sit at the origin, overlapping the player, and react only to messages sent
        // by Touch, because frames run no trigger detection.
        WallC = Box("ClimbWall", "WallC");
        Obstacle = Box("Obstacle", "Obstacle");
        End = Box("End", "End");
        Platform = Box("Platform", "Platform");
        Platform.AddComponent<PlatformaMiscatoare>().Player = Player;
        Anvil = Box("Anvil");
        var anvil = Anvil.AddComponent<Rigidbody>();
        // Host.Frame applies gravity only to non-kinematic bodies, so the anvil hangs still until
        // its isKinematic is cleared.
        anvil.isKinematic = true;
        Anvil.AddComponent<NicovalaInCap>().rb = anvil;
        var axe = Make("Axe");
        axe.AddComponent<Animator>();
        axe.AddComponent<AxeRandom>();
        var lava = Make("Lava");
        lava.AddComponent<Lava>().m = lava.AddComponent<MeshRenderer>();
        Make("GameManager").AddComponent<GameManager>();

        var ui = Make("UI");
        ui.AddComponent<Quit>();
        NextLevel = Make("NextLevel", parent: ui);
        // FindObjectOfType skips inactive objects; the tests expect UiManager to show this object
        // within one frame.
        NextLevel.SetActive(false);
        ui.AddComponent<UiManager>().NextLevel = NextLevel;
    }

    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so the position given below is taken relative to
        // the parent.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        return g;
    }

    /// <summary>
    /// This returns the GameObject rather than the BoxCollider, so callers can keep using the
    /// object.
    /// </summary>
    static GameObject Box(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default) =>
        Make(name, tag, parent, position).AddComponent<BoxCollider>().gameObject;
}
