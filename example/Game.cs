// The example host: it plays the Unity engine's part for the game's scripts. It builds the two
// scenes' objects in code as a scene load would, sends the engine's messages, and runs one frame
// after each command typed on standard input, then prints what changed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the host loop: one snapshot of state before each command, the command and its frames, then
/// a report of what differs.
/// </summary>
public static class Game
{
    /// <summary>
    /// PlayerPrefs are read from this file once at start and written back only when Main ends,
    /// either after Application.Quit or at the end of input.
    /// </summary>
    public const string PrefsFile = "PlayerPrefs.txt";
    /// <summary>
    /// Name of the scene last passed to Load, even one that built nothing; Report prints it after a
    /// load.
    /// </summary>
    public static string scene;
    /// <summary>
    /// Counts calls to Load; Main compares it before and after a command to tell whether that
    /// command loaded a scene.
    /// </summary>
    public static int loads;

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Prefs are loaded before the first snapshot, so values already in the file are not
        // reported as changes, only what the first scene's scripts change.
        PlayerPrefs.Load(PrefsFile);
        Dictionary<string, string> before = Inspect();
        Load("MainMenu");
        // With loaded true, Report prints the scene line and only PlayerPrefs changes, since every
        // object of a new scene would otherwise show up as new.
        Report(before, true);
        string line;
        // The loop ends at the end of input or once a script has called Application.Quit; prefs
        // are saved in both cases.
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            // The snapshot is taken before each command, so the report after it lists only what
            // this command and its frames changed.
            before = Inspect();
            int loadsBefore = loads;
            try
            {
                // An exception from the command or from any script it reaches is printed as its
                // type name and message, and the loop goes on to the next line.
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
            Report(before, loads != loadsBefore);
        }
        PlayerPrefs.Save(PrefsFile);
    }

    /// <summary>Does what one command does, then runs one frame, or frames for a wait.</summary>
    public static void Run(string line)
    {
        // Words are split on spaces with empty ones dropped, so extra spaces are harmless; a blank
        // line matches no command and still runs one frame.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length > 1 && word[0] == "wait")
        {
            // float.Parse throws on text that is not a number; Main prints the error and no frame
            // runs.
            float seconds = float.Parse(word[1]);
            // Because deltaTime is 1/64, t steps exactly, so "wait 1" runs 64 frames and "wait
            // 0.9" runs 58, the first count with t at or above 0.9; zero or a negative wait runs
            // none.
            for (float t = 0; t < seconds; t += Time.deltaTime)
                Frame();
            // A wait runs only its own frames, not the extra frame that every other command ends
            // with.
            return;
        }
        if (word.Length == 2 && word[0] == "key")
        {
            // Enum.TryParse is case-sensitive here and also takes a number, so "1" means Escape;
            // the key stays down only for the frame run at the end of this method.
            if (Enum.TryParse(word[1], out KeyCode key))
                Input.keysDown.Add(key);
            else
                Console.WriteLine("no key named " + word[1]);
        }
        else if (word.Length == 3 && word[0] == "pinch")
        {
            float gapBefore = float.Parse(word[1]), gapNow = float.Parse(word[2]);
            // Two touches: the first stays at the origin, the second is at gapNow with a move of
            // gapNow - gapBefore, so it was at gapBefore a moment earlier; "pinch 100 50" brings
            // the fingers from 100 apart to 50.
            Input.touches = new[] { new Touch(), new Touch { position = new Vector2(gapNow, 0), deltaPosition = new Vector2(gapNow - gapBefore, 0) } };
        }
        else if (word.Length == 3 && (word[0] == "enter" || word[0] == "exit"))
        {
            // Named prints a line for each name it cannot find, so both missing names are reported
            // before anything is sent.
            GameObject target = Named(word[1]), other = Named(word[2]);
            Collider collider = other?.GetComponent<Collider>();
            // The target gets the other object's Collider, as Unity's trigger messages take one;
            // objects made with Implement have one.
            if (other != null && collider == null)
                Console.WriteLine(word[2] + " has no collider");
            else if (target != null && other != null)
                target.SendMessage(word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
        }
        else if (word.Length == 2 || word.Length == 3)
        {
            GameObject target = Named(word[0]);
            // No third word means no argument; otherwise an int is tried first, then a bool, then
            // the raw text, so "MainCamera CameraSwitch true" passes the bool true and "5" passes
            // the int 5.
            object argument = word.Length < 3 ? null : int.TryParse(word[2], out int n) ? n : bool.TryParse(word[2], out bool b) ? b : word[2];
            // SendMessage gives false when no script on the target has a method of that name whose
            // one parameter accepts the argument, or with no parameter when there is no argument;
            // a missing target was already reported by Named.
            if (target != null && !target.SendMessage(word[1], argument))
                Console.WriteLine(word[0] + " has no method " + word[1] + (argument == null ? "" : " taking " + word[2]));
        }
        else if (word.Length > 0)
            Console.WriteLine("unknown command: " + line);
        // Every command but wait ends in one frame, so Update sees the keys and touches set above
        // before Engine.Step clears them, and a scene asked for is built.
        Frame();
    }

    /// <summary>One frame; a scene asked for during it is built at its end.</summary>
    public static void Frame()
    {
        // The scene switch comes after the step, so scripts in this frame still run against the
        // old scene's objects.
        Engine.Step();
        if (SceneManager.requested != null)
            Load(SceneManager.requested);
    }

    /// <summary>Builds the scene afresh, then sends Awake, OnEnable and Start to every object.</summary>
    public static void Load(string name)
    {
        // The request is cleared first, so a scene asked for during Awake, OnEnable or Start below
        // survives and is built after the next frame.
        SceneManager.requested = null;
        // Old objects and their coroutines go before the new ones are made, since GameObject.all
        // is what the messages and frames walk.
        Engine.Clear();
        if (name == "MainMenu")
            BuildMainMenu();
        else if (name == "FarmScene")
            BuildFarmScene();
        else
            Console.WriteLine("no scene named " + name);
        // An unknown name still counts as a load and leaves an empty scene.
        scene = name;
        loads++;
        // Three passes: every object gets Awake before any gets OnEnable, and all get OnEnable
        // before any Start; hidden objects and disabled scripts get them too. Each pass walks a
        // copy, so objects made by a handler miss that pass but get the later ones.
        foreach (string message in new[] { "Awake", "OnEnable", "Start" })
            foreach (GameObject o in GameObject.all.ToArray())
                o.SendMessage(message);
    }

    static GameObject Named(string name)
    {
        // GameObject.Find returns the first object made with that name, hidden ones included, so
        // with duplicate names only the first is reachable by command.
        GameObject o = GameObject.Find(name);
        if (o == null)
            Console.WriteLine("no object named " + name);
        return o;
    }

    /// <summary>
    /// The object joins GameObject.all in its constructor; shown false clears only its own flag, so
    /// a child of a hidden parent still reports as shown while it is not active in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool shown = true)
    {
        GameObject o = new GameObject(name, tag, parent);
        o.SetActive(shown);
        return o;
    }

    /// <summary>
    /// The new object takes the component's given name and the Untagged tag.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool shown = true) where T : Component, new()
    {
        return Make(name, parent, shown: shown).AddComponent<T>();
    }

    /// <summary>
    /// Each button starts with interactable false.
    /// </summary>
    static Button Locked(string name, GameObject parent, bool shown = true)
    {
        Button button = Add<Button>(name, parent, shown);
        button.interactable = false;
        return button;
    }

    static void BuildMainMenu()
    {
        // The menu object carries the audio source and MainMenuUI; every panel and button below is
        // wired into its public fields, as the Inspector would.
        GameObject menu = Make("MainMenu");
        menu.AddComponent<AudioSource>();
        MainMenuUI ui = menu.AddComponent<MainMenuUI>();
        ui.myAudioClip = new[] { new AudioClip { name = "Click" } };
        ui.mainMenuPanel = Make("MainPanel");
        ui.busSelectionPanel = Make("SelectionPanel", shown: false);
        ui.levelSelectionPanel = Make("LevelSelectionPanel", shown: false);
        string[] who = { "", "Joe", "Brad", "Lina" };
        // Four blocks, one per entry of who: FirstLevels, JoeLevels, BradLevels and LinaLevels,
        // all hidden under the hidden level panel.
        GameObject[] blocks = who.Select(w => Make((w == "" ? "First" : w) + "Levels", ui.levelSelectionPanel, shown: false)).ToArray();
        // Each block gets a shown right arrow and a hidden left one, named Right and Left for the
        // first block and JoeRight, JoeLeft and so on for the others; index k matches the block.
        GameObject[][] arrows = who.Select((w, k) => new[] { Make(w + "Right", blocks[k]), Make(w + "Left", blocks[k], shown: false) }).ToArray();
        ui.Pehlaylevels = blocks[0];
        ui.joelevels = blocks[1];
        ui.bradlevels = blocks[2];
        ui.linalevels = blocks[3];
        ui.leftRightButons = arrows[0];
        ui.leftRightButonsJoe = arrows[1];
        ui.leftRightButonsBrad = arrows[2];
        ui.leftRightButonsLina = arrows[3];
        // Twenty buttons, five per block: k / 5 picks the block, so Level1 to Level5 go in
        // FirstLevels and Level16 to Level20 in LinaLevels, and k % 5 == 0 shows only Level1,
        // Level6, Level11 and Level16.
        ui.levelButton = Enumerable.Range(0, 20).Select(k => Locked("Level" + (k + 1), blocks[k / 5], k % 5 == 0)).ToArray();
        ui.joe = Locked("Joe", ui.busSelectionPanel);
        ui.brad = Locked("Brad", ui.busSelectionPanel);
        ui.lina = Locked("Lina", ui.busSelectionPanel);
        ui.playbtn = Make("PlayButton", ui.levelSelectionPanel);
        // Of the four ad objects only the last starts shown.
        ui.adds = new[] { Make("Ad1", shown: false), Make("Ad2", shown: false), Make("Ad3", shown: false), Make("Ad4") };
        ui.imageLoading = Add<Image>("LoadingImage", shown: false);
        ui.lockImage = Make("LockImage");
        ui.levelQuitPanel = Make("QuitPanel", shown: false);
        // Four farmer objects, Farmer0 to Farmer3, sit under the selection panel alongside the
        // three bus buttons.
        Add<ExtraWork>("ExtraWork").Farmers = Enumerable.Range(0, 4).Select(k => Make("Farmer" + k, ui.busSelectionPanel)).ToArray();
        Add<LoadingWork>("LoadingWork").Loading = Make("Loading");
    }

    /// <summary>
    /// Implements get a Collider so that the enter and exit commands can pass them as the other
    /// object.
    /// </summary>
    static GameObject Implement(string name, string tag, GameObject parent = null)
    {
        GameObject o = Make(name, parent, tag);
        o.AddComponent<Collider>();
        return o;
    }

    static void BuildFarmScene()
    {
        GameManager manager = Add<GameManager>("GameManager");
        manager.player = Implement("Tractor", "Player");
        manager.player.AddComponent<Rigidbody>();
        manager.objectivePanel = Make("ObjectivePanel", shown: false);
        // The hitch is a child of the tractor at local (0, 0.5, -2), so its world position follows
        // the tractor's.
        GameObject hitch = Make("Hitch", manager.player);
        hitch.transform.localPosition = new Vector3(0, 0.5f, -2);
        hitch.AddComponent<Joint>();
        hitch.AddComponent<ConfigurableJoint>();

        GameObject camera = Make("MainCamera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        RCC_Camera follow = camera.AddComponent<RCC_Camera>();
        // The follow and orbit cameras start disabled while CameraMoveAround stays enabled; this
        // same RCC_Camera is handed to GameManager1 below.
        follow.enabled = false;
        camera.AddComponent<RCC_CameraOrbit>().enabled = false;
        camera.AddComponent<CameraMoveAround>();
        camera.AddComponent<OrbitCamera>();

        // The attach button starts hidden; the two particle systems are objects of their own.
        Add<GameManager1>("GameManager1").otherObjects = new OtherObjects
        {
            RccCamera = follow,
            attatchEffect = Add<ParticleSystem>("AttachEffect"),
            attachButton = Make("AttachButton", shown: false),
            PointParticles = Add<ParticleSystem>("PointParticles"),
        };

        GameObject cultivator = Implement("Cultivator", "Cultivator");
        cultivator.AddComponent<Machine>().machine = Machine.MachineType.Cultivator;
        cultivator.AddComponent<Rigidbody>();
        // The hook is a child of the cultivator at local (0, 0.5, 2) and tagged Joint; the tests
        // expect this local position as the hitch's connected anchor.
        Implement("Hook", "Joint", cultivator).transform.localPosition = new Vector3(0, 0.5f, 2);
        GameObject sprayer = Implement("Sprayer", "Machine");
        sprayer.AddComponent<Machine>().machine = Machine.MachineType.Sprayer;
        Make("Spray", sprayer);
        Implement("Harvester", "Harvester");
        Implement("Trolley", "Trolley");

        // Of the two tool buttons only ToolButton starts hidden.
        ParticleControl field = Add<ParticleControl>("Field");
        field.particle = Make("FieldParticles");
        field.particleToOff = new[] { Make("Dust"), Make("Seeds") };
        field.toolButton = new[] { Make("ToolButton", shown: false), Make("ToolButton2") };
        field.harvesterText = Make("HarvesterText", shown: false);
        field.ProgressPanel = Make("ProgressPanel", shown: false);

        Add<ParkingPoint>("ParkingPoint").parkButton = Make("ParkButton", shown: false);

        OnGoingLevel level = Add<OnGoingLevel>("Level");
        level.waterer = Make("Waterer");
        level.waterer.AddComponent<Machine>().machine = Machine.MachineType.Waterer;
        level.SkipLevelPanel = Make("SkipPanel", shown: false);
        level.EancoinsPanel = Make("CoinsPanel", shown: false);
        // This LoadingImage is the only one in the scene, as the menu's was dropped by
        // Engine.Clear.
        level.imageLoading = Add<Image>("LoadingImage", shown: false);
    }

    /// <summary>What the Inspector would show: objects shown or hidden, public values, PlayerPrefs.</summary>
    static Dictionary<string, string> Inspect()
    {
        // Keys are "PlayerPrefs." plus the pref name, the object name for shown or hidden, and
        // object.Type.member for public values, such as Tractor.Rigidbody.isKinematic; objects
        // sharing a name share keys and the one made later wins.
        Dictionary<string, string> state = PlayerPrefs.values.ToDictionary(p => "PlayerPrefs." + p.Key, p => p.Value.ToString());
        foreach (GameObject o in GameObject.all)
        {
            // activeSelf, not activeInHierarchy, so a shown child of a hidden panel reads shown.
            state[o.name] = o.activeSelf ? "shown" : "hidden";
            foreach (Component c in o.components)
            {
                Type type = c.GetType();
                foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    state[o.name + "." + type.Name + "." + f.Name] = Show(f.GetValue(c));
                // Properties declared on Component itself (gameObject, transform, tag) are left
                // out; those declared lower down, such as Transform's position and parent, are
                // kept.
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (p.DeclaringType != typeof(Component))
                        state[o.name + "." + type.Name + "." + p.Name] = Show(p.GetValue(c));
            }
        }
        return state;
    }

    /// <summary>
    /// Order matters: a string is matched before IEnumerable so it is not split into characters,
    /// GameObject and Component give the object's name, and a list shows each element, such as
    /// [Right, Left].
    /// </summary>
    static string Show(object value) => value switch
    {
        null => "none",
        string text => text,
        GameObject o => o.name,
        Component c => c.gameObject.name,
        IEnumerable list => "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]",
        _ => value.ToString(),
    };

    /// <summary>
    /// Only keys present after the command are walked, so an object that disappears is not
    /// reported; a key new since the snapshot shows as none -&gt; value.
    /// </summary>
    static void Report(Dictionary<string, string> before, bool loaded)
    {
        if (loaded)
            Console.WriteLine("scene " + scene + " loaded");
        foreach (KeyValuePair<string, string> item in Inspect())
        {
            before.TryGetValue(item.Key, out string old);
            // After a load, object keys are skipped since the whole scene is new, while prefs
            // changed during the load, in Awake for example, still print.
            if (old != item.Value && (!loaded || item.Key.StartsWith("PlayerPrefs.")))
                Console.WriteLine(item.Key + ": " + (old ?? "none") + " -> " + item.Value);
        }
    }
}
