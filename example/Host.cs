// The start: the host's part of the engine. It lays out the scenes in code, with no art, turns typed
// commands into touches and keys, and prints what the screen shows after each one.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Each command advances the scene by frames of this length, 60 to one second of unscaled time.
    /// </summary>
    private const float FrameSeconds = 1 / 60f;

    /// <summary>
    /// Filled by Game before any Item call, because Item reads these by field name; each Game load
    /// overwrites the same three keys.
    /// </summary>
    private static readonly Dictionary<string, GameObject> sounds = new Dictionary<string, GameObject>();

    public static void Main()
    {
        Start();
        Console.Write(Screen());
        // The empty first line runs the Loading scene's frame, which opens the Menu.
        for (string line = ""; line != null && !Engine.quit; line = Console.ReadLine())
        {
            Command(line);
            Console.Write(Screen());
        }

        if (Engine.quit) Console.WriteLine("the game quit");
    }

    public static void Start()
    {
        // The Loading object's levelName names the scene its frame opens.
        Engine.levels["Loading"] = () => Thing("Loading", 0, 0).AddComponent<LoadingMainScene>().levelName = "Menu";
        Engine.levels["Menu"] = Menu;
        Engine.levels["Game"] = Game;
        Engine.levels["Scores"] = Scores;
        // Every run and every test starts in Loading.
        Engine.Load("Loading");
    }

    // tap X Y, drag X Y, escape, wait S; an empty line runs one frame with nothing touched.
    public static void Command(string line)
    {
        // Repeated spaces make no empty words, and a blank line gives no words, so it falls to the
        // empty case.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Fewer than three words leaves the point at (0, 0); a word that is not a number makes
        // float.Parse throw.
        var at = words.Length > 2 ? new Vector2(float.Parse(words[1]), float.Parse(words[2])) : default;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap":
                // A tap sets both the mouse and a began touch, so a script reading either input
                // sees it; a drag sets only a moved touch.
                Input.mouseButtonDown = true;
                Input.mousePosition = at;
                Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
                break;
            case "drag":
                Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Moved } };
                break;
            case "escape":
                Input.keys.Add(KeyCode.Escape);
                break;
            case "wait":
                // The half-frame margin keeps float drift from adding or losing a frame: "wait 1"
                // runs 60 frames and "wait 0.1" runs 6. Without a seconds word this throws.
                for (float s = float.Parse(words[1]); s > FrameSeconds / 2 && !Engine.quit; s -= FrameSeconds)
                    Engine.Frame(FrameSeconds);
                // The wait already ran its frames, and help text runs none, so neither reaches the
                // frame below.
                return;
            case "":
                break;
            default:
                Console.WriteLine("commands: tap X Y, drag X Y, escape, wait S, or an empty line");
                return;
        }

        Engine.Frame(FrameSeconds);
    }

    public static string Screen()
    {
        var screen = new StringBuilder($"scene {Engine.level}\n");
        foreach (GameObject o in Engine.objects)
        {
            screen.Append($"  {o.name} {o.transform.position}");
            if (o.GetComponent<TextMesh>() is TextMesh mesh) screen.Append($" \"{mesh.text}\"");
            float turn = o.transform.rotation.eulerAngles.z;
            // Only turned objects say so, rounded to whole degrees.
            if (turn != 0) screen.Append($" turned {turn:0} degrees");
            screen.AppendLine();
        }

        return screen.ToString();
    }

    // The screen runs from 0 to 90 on x and 0 to 160 on y; the camera looks along +z.
    private static GameObject Thing(string name, float x, float y, float width = 0, float height = 0,
        string tag = "Untagged", bool prefab = false, float z = 0)
    {
        var o = new GameObject(name, prefab) { tag = tag };
        o.transform.position = new Vector3(x, y, z);
        // Without a width nothing gets a scale or a collider, so only sized things can be hit or
        // touched.
        if (width == 0) return o;
        // The scale holds the size in screen units, e.g. a button 40 wide spans 25 to 65 on x
        // around x = 45.
        o.transform.localScale = new Vector3(width, height, 1);
        o.AddComponent<Collider>();
        return o;
    }

    /// <summary>
    /// Centred on the screen and 10 units in front of z = 0, with the background at z = 10 behind
    /// it.
    /// </summary>
    private static Camera MainCamera() => Thing("Camera", 45, 80, z: -10).AddComponent<Camera>();

    private static TextMesh Text(string name, float x, float y) => Thing(name, x, y).AddComponent<TextMesh>();

    /// <summary>
    /// The name is returned so it can be stored straight into a TouchCommands object name field.
    /// </summary>
    private static string Button(string name, float y) => Thing(name, 45, y, 40, 15).name;

    private static GameObject Sound(string name)
    {
        GameObject sound = Thing(name, 0, 0, prefab: true);
        // Each copy of a sound removes itself 2 seconds after it is made.
        sound.AddComponent<AutoDestroy>().destroySecond = 2;
        return sound;
    }

    private static TouchCommands Buttons()
    {
        MainCamera();
        var touch = Thing("Buttons", 0, 0).AddComponent<TouchCommands>();
        touch.buttonSound = Sound("ButtonSound");
        return touch;
    }

    private static void Menu()
    {
        TouchCommands touch = Buttons();
        (touch.objectNameA, touch.levelToLoadA) = (Button("Play", 100), "Game");
        (touch.objectNameB, touch.levelToLoadB) = (Button("Scores", 75), "Scores");
        // Exit loads no scene; the Quit component on the same object handles it.
        touch.objectNameD = Button("Exit", 25);
        touch.gameObject.AddComponent<Quit>();
        // RemoveAds matches its own object by this name.
        Thing("RemoveAdsButton", 45, 50, 40, 15).AddComponent<RemoveAds>().objectNameA = "RemoveAdsButton";
    }

    private static void Scores()
    {
        TouchCommands touch = Buttons();
        (touch.objectNameA, touch.levelToLoadA) = (Button("Retry", 60), "Game");
        (touch.objectNameC, touch.levelToLoadC) = (Button("Back", 35), "Menu");
        var display = Thing("ScoreDisplay", 0, 0).AddComponent<ScoreDisplay>();
        display.currentScoreGameObj = Text("Score", 45, 120);
        display.highScoreGameObj = Text("HighScore", 45, 100);
    }

    private static void Game()
    {
        var manager = Thing("GameManager", 0, 0).AddComponent<GameManager>();
        manager.scoreGameObj = Text("Score", 10, 150);
        manager.highScoreGameObj = Text("HighScore", 80, 150);
        manager.speedBoost = 10;
        manager.levelToLoad = "Scores";
        Thing("Background", 45, 80, 90, 160, z: 10);
        GameObject crosshair = Thing("Crosshair", 45, 110, 8, 8, "Player");
        var steer = crosshair.AddComponent<CrossHair>();
        steer.mainCamera = MainCamera();
        // The crosshair sits this far above the finger: a drag at (30, 60) puts it at (30, 75).
        steer.yPositionOffSetForFinger = 15;
        crosshair.AddComponent<PlayerRotate>();
        // These must exist before the Item calls below, and the keys must match the sound fields'
        // names.
        sounds["popSound"] = Sound("PopSound");
        sounds["bonusEffect"] = Sound("BonusEffect");
        sounds["laserSound"] = Sound("LaserSound");
        // One set of prefabs is shared by all three spawners.
        Transform cube = Item<EnemyMovement>("Cube", "Enemy"), bonus = Item<BonusMovement>("Bonus");
        Transform powerA = Item<PowerMovementA>("PowerA"), powerB = Item<PowerMovementB>("PowerB");
        Spawner("SpawnerA", 20, cube, bonus, powerA, Item<PowerEnemyA>("PowerEnemyA"));
        Spawner("SpawnerB", 45, cube, powerB, Item<PowerMovementC>("PowerC"), Item<PowerEnemyB>("PowerEnemyB"));
        Spawner("SpawnerC", 70, cube, bonus, powerA, Item<PowerEnemyC>("PowerEnemyC"));
    }

    // A prefab whose sound and effect fields are set, as the Inspector would, by their names.
    private static Transform Item<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject item = Thing(name, 0, 0, 8, 8, tag, prefab: true);
        T movement = item.AddComponent<T>();
        // Every public GameObject field must have a sounds entry of the same name, or the lookup
        // throws.
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(GameObject)) field.SetValue(movement, sounds[field.Name]);
        // Spawned copies remove themselves after 5 seconds.
        item.AddComponent<AutoDestroy>().destroySecond = 5;
        return item.transform;
    }

    private static void Spawner(string name, float x, Transform cube, Transform a, Transform b, Transform c)
    {
        // Spawners start 10 below the screen's bottom edge.
        GameObject spawner = Thing(name, x, -10);
        var spawn = spawner.AddComponent<SpawnCube>();
        (spawn.spawnCube, spawn.spawnBonusA, spawn.spawnBonusB, spawn.spawnBonusC) = (cube, a, b, c);
        (spawn.rangeA, spawn.rangeB, spawn.bonusA, spawn.bonusB, spawn.bonusC) = (1, 8, 5, 6, 7);
        var move = spawner.AddComponent<SpawnerMove>();
        (move.x, move.rangeA, move.rangeB, move.moveTime) = (1, x - 10, x + 10, 3);
    }
}
