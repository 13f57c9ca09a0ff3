// Example host: builds the level, runs frames, and turns typed commands into input, trigger
// contacts and clicks, printing a state line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    // The level's objects by name, destroyed ones too.
    public static Dictionary<string, GameObject> objects;
    /// <summary>
    /// Click handlers keyed by the name of their button object; Run calls one only when that name
    /// is also an active object with an interactable Button.
    /// </summary>
    static Dictionary<string, Action> clicks;

    /// <summary>
    /// Prints the first state line, then one reply per input line until the input ends.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    /// <summary>
    /// Build is registered before the load so that the stub's LoadScene builds the objects inside
    /// the call; any later scene load goes through the same Build.
    /// </summary>
    public static string Start()
    {
        // State formats with "0.00" and Run parses with float.TryParse; under a culture with a
        // decimal comma, "0.5" would not read as a half.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.sceneLoaded = Build;
        SceneManager.LoadScene(1);
        PlayerLoop.Frame();
        return State();
    }

    /// <summary>
    /// Every object is stored by name, a repeated name replacing the earlier entry, and gets a
    /// Collider so that enter and exit have one to pass.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", bool active = true)
    {
        var gameObject = objects[name] = new GameObject(name) { tag = tag };
        gameObject.AddComponent<Collider>();
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Runs on each scene load after the old objects are destroyed, so the dictionary starts empty
    /// and every reference between components is wired again.
    /// </summary>
    static void Build(Scene scene)
    {
        objects = new Dictionary<string, GameObject>();
        var body = Make("Player", "Player");
        body.AddComponent<Animator>();
        var player = body.AddComponent<Player>();
        var sensor = body.AddComponent<ItemsSensor>();
        body.AddComponent<ObstacleCollider>().player = player;
        var camera = Make("Main Camera").AddComponent<Camer>();
        camera.player = body.transform;
        camera.offset = new Vector3(0, 10, -10);
        foreach (var item in new[] { "Item1", "Item2", "Item3" })
        {
            Make(item, "Item");
        }
        Make("Matrix").transform.position = new Vector3(5, 0, 5);
        var box = Make("Box", "Box");
        box.AddComponent<Animator>();
        box.AddComponent<ItemBox>();
        Make("DoorSensor", "door");
        var laser = Make("Laser").AddComponent<Laser>();
        laser.LaserObject = Make("LaserBeam", "laser", false);
        laser.player = player;
        var turret = Make("Turret").AddComponent<Torel>();
        turret.transform.position = new Vector3(10, 0, 0);
        turret.Player = body.transform;
        turret.playerScript = player;
        turret.ShootEffect = Make("ShootEffect");
        turret.BulletSpawn = turret.transform;
        Make("TurretSensor").AddComponent<Sensor>().Torel = turret;
        Make("Portal", "portal");
        Make("Void", "void");

        // Adding a RectTransform replaces the object's Transform; the pad sits at (100,100) and is
        // 200 wide.
        var pad = Make("Pad").AddComponent<RectTransform>();
        pad.position = new Vector3(100, 100, 0);
        pad.rect.width = 200;
        var joystick = Make("Knob").AddComponent<Joystick>();
        // The parent is set first so that a local position of zero puts the knob at the pad's
        // position, (100,100,0).
        joystick.transform.parent = pad;
        joystick.transform.localPosition = Vector3.zero;
        joystick.pad = pad;
        joystick.player = body.transform;
        joystick.playerS = player;
        var loader = Make("LevelLoader").AddComponent<LevelLoader>();
        loader.loadingScreen = Make("LoadingScreen", active: false);
        loader.slider = Make("Progress").AddComponent<Slider>();

        player.ItemsText = Make("ItemsText").AddComponent<Text>();
        player.NotEnoughItems = Make("NotEnoughItems").AddComponent<TextMeshPro>();
        player.SprintB = Make("Sprint").AddComponent<Button>();
        player.Camera = camera;
        player.MatrixObjects = Make("MatrixObjects");
        player.Errors1 = Make("Errors1");
        player.LevelLoader = loader;
        player.hp = Make("HP").AddComponent<Slider>();
        player.PickUpEffect = Make("PickUpEffect");
        player.Barrier = Make("Barrier");
        sensor.player = player;
        sensor.TakeButton = Make("Take", active: false).AddComponent<Button>().gameObject;
        sensor.OpenDoorButton = Make("OpenDoor", active: false).AddComponent<Button>().gameObject;
        sensor.door = Make("Door").AddComponent<Animator>();
        clicks = new Dictionary<string, Action> { ["Take"] = sensor.TakeItem, ["OpenDoor"] = sensor.openDoor, ["Sprint"] = player.Sprint };
    }

    /// <summary>
    /// Null for a null or unknown name, a destroyed object, or one whose own active flag is off.
    /// </summary>
    static GameObject Active(string name) =>
        name != null && objects.TryGetValue(name, out var gameObject) && !gameObject.destroyed && gameObject.activeSelf ? gameObject : null;

    /// <summary>
    /// Runs round(seconds / 0.02) frames: 0.5 s gives 25 frames and 1.1 s gives 55; zero or a
    /// negative time runs none.
    /// </summary>
    static void Wait(float seconds)
    {
        for (var frames = Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
        {
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// The first word is the command and the second an optional name; hold and wait run their own
    /// frames, other accepted commands act and then run one frame, and a failed guard falls to
    /// default.
    /// </summary>
    public static string Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.ElementAtOrDefault(0), name = words.ElementAtOrDefault(1);
        // False when the word is missing or not a number, which sends the line to default.
        bool Number(int index, out float value) => float.TryParse(words.ElementAtOrDefault(index), out value);
        var body = objects["Player"];
        var joystick = objects["Knob"].GetComponent<Joystick>();
        switch (command)
        {
            // The guard limits the name to the four enum names, so Enum.Parse cannot fail; the key
            // stays held for every frame of the wait.
            case "hold" when name is "W" or "A" or "S" or "D" && Number(2, out var seconds):
                var key = Enum.Parse<KeyCode>(name);
                Input.held.Add(key);
                Wait(seconds);
                Input.held.Remove(key);
                return State();
            case "wait" when Number(1, out var seconds):
                Wait(seconds);
                return State();
            case "fire":
                // Cleared by PlayerLoop at the end of the frame below, so Fire1 counts as down for
                // that one frame.
                Input.fire1 = true;
                break;
            // Both sides get the message, the player first, each with the other's Collider; a
            // missing or inactive target gives the "no active" reply.
            case "enter" or "exit" when Active(name) is GameObject other:
                var message = command == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                body.SendMessage(message, other.GetComponent<Collider>());
                other.SendMessage(message, body.GetComponent<Collider>());
                break;
            // The ?? keeps a missing name from reaching ContainsKey, which throws on null; a
            // non-interactable button ignores the click, though a frame still runs.
            case "click" when clicks.ContainsKey(name ?? "") && Active(name) is GameObject button:
                if (button.GetComponent<Button>().interactable)
                {
                    clicks[name]();
                }
                break;
            case "down":
                joystick.OnPointerDown(new PointerEventData());
                break;
            case "drag" when Number(1, out var x) && Number(2, out var y):
                joystick.OnDrag(new PointerEventData { position = new Vector2(x, y) });
                break;
            case "up":
                joystick.OnPointerUp(new PointerEventData());
                break;
            default:
                // Only enter, exit and click get the "no active" reply; any other failed line is
                // echoed as unknown.
                return command is "enter" or "exit" or "click" ? $"no active {name} to {command}" : $"unknown command: {line}";
        }
        PlayerLoop.Frame();
        return State();
    }

    /// <summary>
    /// One line of space-separated key=value fields, read after the last frame.
    /// </summary>
    static string State()
    {
        var player = objects["Player"].GetComponent<Player>();
        var knob = objects["Knob"].transform.localPosition;
        string Position(Vector3 v) => $"{v.x:0.00},{v.y:0.00},{v.z:0.00}";
        // Rounds first, then wraps: 359.6 degrees rounds to 360 and prints 0.
        string Yaw(string name) => $"{Math.Round(objects[name].transform.eulerAngles.y) % 360}";
        string Shown(string name) => objects[name].destroyed ? "gone" : objects[name].activeSelf ? "on" : "off";
        string Played(string name) => objects[name].GetComponent<Animator>().state ?? "-";
        // The effects count covers clones still in GameObject.all; a destroyed clone leaves that
        // list at the end of its frame, so the count drops then.
        return $"scene={SceneManager.GetActiveScene().buildIndex} player={Position(player.transform.position)} yaw={Yaw("Player")} speed={player.speed}"
            + $" camera={Position(objects["Main Camera"].transform.position)} health={player.health} hp={player.hp.value:0.00}"
            + $" items=\"{player.ItemsText.text}\" counter=\"{player.NotEnoughItems.text}\" errors={Shown("Errors1")} barrier={Shown("Barrier")}"
            + $" matrix={Shown("MatrixObjects")} effects={GameObject.all.Count(o => o.name.EndsWith("(Clone)"))} inventory={player.Inventory}"
            + $" box={Played("Box")} take={Shown("Take")} doorbutton={Shown("OpenDoor")} door={Played("Door")} attack={Played("Player")}"
            + $" reloaded={player.Reloaded} sprint={(player.SprintB.interactable ? "on" : "off")} laser={Shown("LaserBeam")} turret={Yaw("Turret")}"
            + $" knob={knob.x:0.00},{knob.y:0.00} loading={Shown("LoadingScreen")} progress={objects["Progress"].GetComponent<Slider>().value:0.00}";
    }
}
