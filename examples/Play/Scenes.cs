using System.Collections.Generic;
using PublicVariables;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static WaveManager;

/// <summary>
/// The game's two scenes, built in code as the scene files would hold them, with blank placeholders
/// for art and audio. Each load fills the references below.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only the builders set these. After a load, the references of the other scene still point at
    /// objects that Engine.Clear has marked destroyed. GameManager is the one exception, because
    /// LoadingScreen sets it back to null.
    /// </summary>
    public static TextMeshProUGUI LoadingText;
    public static Slider LoadingBar;
    public static GameManager GameManager;
    public static WaveManager WaveManager;
    public static GameObject Piece;
    public static Joystick Joystick;
    public static TextMeshProUGUI HighestScore;
    public static Animator EndCanvas;

    /// <summary>
    /// This must run before the first Engine.LoadScene. The engine looks the index up in a
    /// dictionary, so an unregistered index throws.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, LoadingScreen);
        Engine.RegisterScene(1, Game);
    }

    static void LoadingScreen()
    {
        // Program treats a null GameManager as "still loading". Clearing it here keeps a reload of
        // this scene from leaving Program holding the destroyed game's manager.
        GameManager = null;
        SceneLoader loader = new GameObject("Loading Canvas").AddComponent<SceneLoader>();
        LoadingText = Text("Percent");
        LoadingBar = new GameObject("Loading Bar", typeof(RectTransform)).AddComponent<Slider>();
        // The names must match SceneLoader's own field names. SetField searches the type and its
        // base types and throws MissingFieldException when no field matches.
        Engine.SetField(loader, "Text", LoadingText);
        Engine.SetField(loader, "LoadingBar", LoadingBar);
    }

    static void Game()
    {
        GameObject camera = new GameObject("Main Camera");
        // This gives a portrait 9:16 view.
        camera.AddComponent<Camera>().aspect = 9f / 16;
        CameraRotation cameraRotation = camera.AddComponent<CameraRotation>();

        GameObject manager = new GameObject("GameManager");
        GameManager = manager.AddComponent<GameManager>();
        Engine.SetField(manager.AddComponent<SoundManager>(), "Sounds", new[] { Sound("Maximize"), Sound("Rotation") });
        manager.AddComponent<PublicVariablesManager>();

        HighestScore = Text("Highest Score");
        Engine.SetField(new GameObject("Reset Button").AddComponent<ResetScore>(), "HighestScore", HighestScore);
        Animator playCanvas = new GameObject("Play Canvas").AddComponent<Animator>();
        EndCanvas = new GameObject("End Canvas").AddComponent<Animator>();

        Piece = new GameObject("Piece");
        Piece piece = Piece.AddComponent<Piece>();
        // The piece also gets an Obstacle component, and Obstacle.Start sets localScale to its
        // Scale. That Scale is copied from the piece at 129; left at its default of (0, 0), the
        // piece would shrink to nothing on its first frame.
        piece.MovmentSpeed = 1;
        piece.Scale = new Vector2(0.5f, 0.5f);
        piece.ImmunitySpriteColor = piece.ImmunityLightColor = piece.ImmunityChildLightColor = new Color(1, 0.8f, 0);
        Piece.AddComponent<Light2D>();
        Piece.AddComponent<SpriteRenderer>();
        Piece.AddComponent<Animator>();
        Piece.AddComponent<Animation>();
        Piece.AddComponent<RescaleAnimation>();
        // TravelSpeed stays 0, so the Obstacle part never moves the piece.
        Piece.AddComponent<Obstacle>().Scale = piece.Scale;
        Piece.AddComponent<BoxCollider2D>();
        // The light is parented to the piece, so it shares the piece's active state through
        // activeInHierarchy.
        new GameObject("Child Light").AddComponent<Light2D>().transform.parent = Piece.transform;
        // The piece stays inactive until GameManager.Play turns it on. Program checks activeSelf
        // so that it taps Play only once.
        Piece.SetActive(false);

        GameObject obstacle = new GameObject("Obstacle");
        // The layer is looked up by name, so it depends on a layer called "Obstacle".
        obstacle.layer = LayerMask.NameToLayer("Obstacle");
        obstacle.AddComponent<Obstacle>().RotationSpeed = 1;
        obstacle.AddComponent<Light2D>().color = new Color(1, 0.2f, 0.2f);
        obstacle.AddComponent<SpriteRenderer>().color = new Color(1, 0.2f, 0.2f);
        obstacle.AddComponent<Animator>();
        Engine.SetField(obstacle.AddComponent<SoundPlayer>(), "Sounds", new[] { Sound("SquareDestroy") });
        obstacle.AddComponent<BoxCollider2D>();
        // The template leaves the engine's object list, so it gets no Start, Update or collisions.
        // WaveManager is wired with it and works from its copies.
        Engine.MakePrefab(obstacle);

        GameObject bonus = new GameObject("Bonus");
        bonus.AddComponent<Bonus>();
        bonus.AddComponent<BoxCollider2D>();
        // The box collider is size times scale, so this bonus collides as a 0.4 by 0.4 box.
        bonus.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        Engine.MakePrefab(bonus);

        Joystick = NewJoystick<FloatingJoystick>("Joystick");
        // JoystickPad sits on the joystick's own object and copies its Horizontal and Vertical
        // into JoystickPad.JoystickDest every Update.
        Engine.SetField(Joystick.gameObject.AddComponent<JoystickPad>(), "Joystick", Joystick);

        WaveManager = new GameObject("WaveManager").AddComponent<WaveManager>();
        WaveManager.CameraRotation = cameraRotation;
        // These are the two bounds WaveManager is given for its bonus timer.
        WaveManager.BonusTimer_Min = 3;
        WaveManager.BonusTimer_Max = 6;
        Engine.SetField(WaveManager, "GameManager", GameManager);
        Engine.SetField(WaveManager, "BonusPrefab", bonus);
        Engine.SetField(WaveManager, "ObstaclePrefab", obstacle);
        Engine.SetField(WaveManager, "Waves", Waves());
        Engine.SetField(WaveManager, "PlayCanvas", playCanvas);
        Engine.SetField(WaveManager, "EndCanvas", EndCanvas);
        // Each strip is handed over through a field named after it, for example "SpawnPoint_Left".
        // WaveManager therefore needs four fields with exactly these names, or SetField throws.
        foreach (ColumnSide side in new[] { ColumnSide.Top, ColumnSide.Bottom, ColumnSide.Left, ColumnSide.Right })
        {
            GameObject strip = new GameObject("SpawnPoint_" + side);
            Engine.SetField(strip.AddComponent<SpawnPoint>(), "columnSide", side);
            Engine.SetField(WaveManager, strip.name, strip);
        }

        Engine.SetField(GameManager, "HighestScore", HighestScore);
        Engine.SetField(GameManager, "LevelText", Text("Level"));
        Engine.SetField(GameManager, "Piece", Piece);
        Engine.SetField(GameManager, "WaveManager", WaveManager);
        Engine.SetField(GameManager, "PlayCanvas", playCanvas);
        Engine.SetField(GameManager, "EndCanvas", EndCanvas);
    }

    /// <summary>
    /// Between them the waves use every tag; the first, third and last raise the level.
    /// </summary>
    static List<Wave> Waves()
    {
        // This is the only wave with no piece or camera rotation. Its Idle tags set both
        // explicitly instead of keeping NewWave's None.
        Wave start = NewWave("Level 1", ObstacleDirectionTag.ToDown, true);
        start.PieceRotationTag = PieceRotationTag.Idle;
        start.CameraRotationTag = CameraRotationTag.Idle;

        Wave sides = NewWave("Sides", ObstacleDirectionTag.ToLeft, false);
        // Add keeps the Square default, so this wave mixes squares and rectangles, and small and
        // big scales.
        sides.ObstacleShapeTag.Add(ObstacleShapeTag.Rectangle);
        sides.ObstacleScaleTag.Add(ObstacleScaleTag.Big);
        // Assigning a new list drops the Slow default, so this wave has only Fast obstacles, at
        // fastSpeed 4.
        sides.ObstacleSpeedTag = new List<ObstacleSpeedTag> { ObstacleSpeedTag.Fast };
        sides.ObstacleRotationTag = new List<ObstacleRotationTag> { ObstacleRotationTag.Rotation_ClockWise, ObstacleRotationTag.Rotation_CounterClockWise };
        sides.PieceScaleTag = PieceScaleTag.Resize;
        // This shrinks the piece from its starting 0.5 to 0.3. The next wave resizes it back to
        // 0.5.
        sides.PieceNewScale = new Vector2(0.3f, 0.3f);
        sides.PieceRotationTag = PieceRotationTag.Rotation_ClockWise;

        Wave turn = NewWave("Level 2", ObstacleDirectionTag.ToUp, true);
        turn.ObstacleAngleTag = new List<ObstacleAngleTag> { ObstacleAngleTag.Angle_Horizontal, ObstacleAngleTag.Angle_Diagonal };
        turn.PieceScaleTag = PieceScaleTag.Resize;
        turn.PieceNewScale = new Vector2(0.5f, 0.5f);
        turn.PieceRotationTag = PieceRotationTag.Idle;
        turn.CameraRotationTag = CameraRotationTag.Rotation_ClockWise;

        Wave back = NewWave("Back", ObstacleDirectionTag.ToRight, false);
        back.PieceRotationTag = PieceRotationTag.Rotation_CounterClockWise;
        back.CameraRotationTag = CameraRotationTag.Rotation_CounterClockWise;
        // Doubles NewWave's camera rotation speed of 0.5 for this wave.
        back.cameraRotationSpeed = 1;

        Wave last = NewWave("Level 3", ObstacleDirectionTag.ToDown, true);
        last.PieceRotationTag = PieceRotationTag.Idle;
        last.CameraRotationTag = CameraRotationTag.Idle;

        return new List<Wave> { start, sides, turn, back, last };
    }

    static Wave NewWave(string name, ObstacleDirectionTag direction, bool nextLevel)
    {
        // Each call builds new lists, so the Add calls on one wave never change another wave.
        return new Wave
        {
            name = name,
            ObstacleDirectionTag = direction,
            NextLevel = nextLevel,
            ObstacleShapeTag = new List<ObstacleShapeTag> { ObstacleShapeTag.Square },
            squareAxes = new Vector2(0.6f, 0.6f),
            rectangleAxes = new Vector2(1.5f, 0.4f),
            ObstacleScaleTag = new List<ObstacleScaleTag> { ObstacleScaleTag.Small },
            bigScale = 1.5f,
            ObstacleSpeedTag = new List<ObstacleSpeedTag> { ObstacleSpeedTag.Slow },
            slowSpeed = 2,
            fastSpeed = 4,
            ObstacleRotationTag = new List<ObstacleRotationTag> { ObstacleRotationTag.Idle },
            rotationSpeed = 90,
            ObstacleAngleTag = new List<ObstacleAngleTag> { ObstacleAngleTag.Angle_Vertical },
            PieceScaleTag = PieceScaleTag.None,
            PieceRotationTag = PieceRotationTag.None,
            Piece_RotationSpeed = 2,
            CameraRotationTag = CameraRotationTag.None,
            cameraRotationSpeed = 0.5f,
            Interval = 0.8f,
            DeadTime = 4
        };
    }

    /// <summary>
    /// A joystick with its background and handle, for any of the joystick kinds.
    /// </summary>
    public static T NewJoystick<T>(string name) where T : Joystick, new()
    {
        GameObject area = new GameObject(name, typeof(RectTransform));
        RectTransform background = (RectTransform)new GameObject("Background", typeof(RectTransform)).transform;
        background.parent = area.transform;
        // The background is 200 wide at (200, 200), so its radius is 100. Traced through the base
        // Joystick.OnDrag, a drag to (300, 200) gives ((300 − 200) / 100, (200 − 200) / 100) = (1,
        // 0), which is full right.
        background.anchoredPosition = new Vector2(200, 200);
        background.sizeDelta = new Vector2(200, 200);
        RectTransform handle = (RectTransform)new GameObject("Handle", typeof(RectTransform)).transform;
        handle.parent = background;
        T joystick = area.AddComponent<T>();
        // SetField walks the base types, so it finds background and handle, which Joystick
        // declares, on any subclass T. Both fields are filled before the engine's first Step calls
        // Joystick.Start, which moves handle.
        Engine.SetField(joystick, "background", background);
        Engine.SetField(joystick, "handle", handle);
        return joystick;
    }

    static TextMeshProUGUI Text(string name)
    {
        // The RectTransform is given at creation, as UI objects have.
        return new GameObject(name, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
    }

    static Sound Sound(string name)
    {
        // This is a blank clip that carries the sound's name, with neutral volume and pitch.
        return new Sound { name = name, clip = new AudioClip { name = name }, volume = 1, pitch = 1 };
    }
}
