// The engine's part: the match scene built in code as a scene file would hold it, the pads fed from
// typed commands, the frames stepped, and what the screen would show printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class MatchScene
{
    /// <summary>
    /// The "wait" command turns seconds into frames of this length; wait 1.5 runs Math.Round(1.5 /
    /// (1/60)) = 90 frames.
    /// </summary>
    public const float FrameTime = 1 / 60f;
    /// <summary>
    /// The index is the button number that GamepadInputListener reads: a is 0, b 1, x 2, y 3 and
    /// start 7. The empty entries at 4 to 6 keep start at index 7, and they never match because Run
    /// drops empty words.
    /// </summary>
    static readonly string[] Buttons = { "a", "b", "x", "y", "", "", "", "start" };
    /// <summary>
    /// The parentless objects Make creates, which Build activates all together at its end.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    // Each breakable and its pieces, which fly free of it when it breaks.
    public static readonly Dictionary<GameObject, List<GameObject>> Pieces = new Dictionary<GameObject, List<GameObject>>();

    /// <summary>
    /// Only a parentless object is added to roots and kept inactive; a child follows its parent.
    /// The parent is set before the position, so the position given is always a world position.
    /// </summary>
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.position = position;
        if (parent == null)
        {
            // Inactive until the whole scene is set up, as while a scene file loads.
            g.SetActive(false);
            roots.Add(g);
        }
        return g;
    }

    static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component, new()
    {
        T c = g.AddComponent<T>();
        // Fields are set by name through reflection, so each name must be a public instance field
        // of T; a wrong name makes GetField return null and SetValue throw.
        foreach ((string field, object value) in fields) typeof(T).GetField(field).SetValue(c, value);
        return c;
    }

    static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool isTrigger)
    {
        return Add<BoxCollider>(g, ("center", center), ("size", size), ("isTrigger", isTrigger));
    }

    /// <summary>
    /// A root object named after the button, so that "click NAME" can find it with GameObject.Find.
    /// </summary>
    static Button UIButton(string name) => Make(name, Vector3.zero).AddComponent<Button>();

    public static void Build()
    {
        // Resetting the host and both lists first lets Build run again on an empty scene.
        Host.Reset();
        roots.Clear();
        Pieces.Clear();
        Add<EventManager>(Make("EventManager", Vector3.zero));
        // A single round in which income is paid every 5 s for 60 s with a multiplier of 1, so the
        // game ends after 60 s of play.
        Add<GameManager>(Make("GameManager", Vector3.zero), ("rounds", new[] { new RoundState { incomeTimerInSeconds = 5, roundTimeInSeconds = 60, currencyMultiplier = 1 } }));
        Add<InputHandler>(Make("InputHandler", Vector3.zero));
        Add<PlayerReadyUpHandler>(Make("PlayerReadyUpHandler", Vector3.zero));
        // A 40 by 40 trigger floor spanning y from -1.0 to 0.1, tagged Ground.
        Box(Make("Ground", Vector3.zero, null, "Ground"), new Vector3(0, -0.45f, 0), new Vector3(40, 1.1f, 40), true);

        // The can stays a prefab, outside the scene; ThrowBeer gets it as CanObj, frozen, with a 4
        // s DestroyTimer.
        GameObject can = Host.Prefab("BeerCan");
        Add<Rigidbody>(can, ("constraints", RigidbodyConstraints.FreezeAll));
        can.AddComponent<MeshRenderer>();
        Add<DestroyTimer>(can, ("TimeToDestroy", 4f));
        GameObject[] players = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The four players are prefabs as well, handed to the Spawner; player i gets the
            // button Throw(i+1), for example Throw1 for the first.
            players[i] = Host.Prefab("Player");
            players[i].tag = "Player";
            players[i].AddComponent<Rigidbody>();
            Box(players[i], new Vector3(0, 0.5f, 0), Vector3.one, false);
            Make("Model", Vector3.zero, players[i].transform).AddComponent<Animator>();
            players[i].AddComponent<PlayerModel>();
            Add<ThrowBeer>(players[i], ("CanObj", can), ("ThrowButton", UIButton("Throw" + (i + 1))));
        }
        // One spawn point per player along z at -6, -2, 2 and 6.
        Vector3[] spawns = { new Vector3(0, 0, -6), new Vector3(0, 0, -2), new Vector3(0, 0, 2), new Vector3(0, 0, 6) };
        Add<Spawner>(Make("Spawner", Vector3.zero), ("m_playerPrefabs", players), ("m_playerSpawnPositions", spawns));

        string[] kinds = { "LeftDoor", "Window", "Stove", "Fridge", "RightDoor", "Wall-Destructable", "HockeyTable", "Wall-Electric" };
        for (int i = 0; i < kinds.Length; i++)
        {
            // The first four kinds go to team 0 at x = -6 and the last four to team 1 at x = 6,
            // with z = -6 + 4·(i % 4). For example, RightDoor has i = 4, so it is on team 1 at (6,
            // 0, -6).
            Breakable(kinds[i], i / 4, new Vector3(i < 4 ? -6 : 6, 0, -6 + 4 * (i % 4)));
        }

        GameObject van = Make("Van", new Vector3(0, 0, -10), null, "Van");
        Box(van, new Vector3(0, 1, 0), new Vector3(3, 2, 3), true);
        // The item names match the ones GameManager.PlayerBuyItem applies; Speed costs 20 and Jump
        // costs 10.
        Add<TruckStore>(van, ("m_truckItems", new[] { new TruckItem { name = "Speed", cost = 20 }, new TruckItem { name = "Jump", cost = 10 } }));

        // Add returns the Text, so .gameObject puts the DebugView on that same object.
        Add<DebugView>(Add<Text>(Make("DebugText", Vector3.zero)).gameObject);
        Add<GameoverView>(Add<Text>(Make("GameOverText", Vector3.zero)).gameObject);
        Add<GameTimer>(Make("GameTimer", Vector3.zero), ("timerText", Add<Text>(Make("TimerText", Vector3.zero))));
        // Both cash views share one array in which the index is the digit; the names Digit0 to
        // Digit9 let CashDigits read the digit from name[5].
        DigitPrefabs digits = new DigitPrefabs { digits = new GameObject[10] };
        for (int d = 0; d < 10; d++)
        {
            digits.digits[d] = Host.Prefab("Digit" + d);
            digits.digits[d].AddComponent<MeshRenderer>();
        }
        for (int team = 0; team < 2; team++)
        {
            // Team 0's view sits at x = -10 and team 1's at x = 10, which is the sign CashDigits
            // splits them by.
            Add<TeamCashView>(Make("Team" + (team + 1) + "Cash", new Vector3(team == 0 ? -10 : 10, 5, 0)), ("digitPrefabs", digits), ("team", team), ("spacing", 1f));
        }
        GameObject gameUI = Make("GameUI", Vector3.zero);
        // Dropping GameUI from roots keeps it inactive after Build, so GameObject.Find misses it
        // and Show reports it hidden until something activates it.
        roots.Remove(gameUI);
        Add<DestroyableUI>(Make("IntroPanel", Vector3.zero), ("GameUI", gameUI));
        GameObject image = Make("SpriteImage", Vector3.zero);
        Add<SpriteAnimator>(image, ("animateImageObj", image.AddComponent<Image>()));
        Make("Sphere1", new Vector3(0, 0, 12)).AddComponent<TestingRigidbodyCS>();

        // Activation comes last, so every field set above is in place before any component is
        // woken.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    // A breakable of the given kind with three pieces; its breaker is the one ParentBreaker picks by
    // the object's name, with test buttons "Break" and "Rebuild" followed by the name.
    static void Breakable(string kind, int team, Vector3 position)
    {
        // The prop's InteractModel id is its kind, which is also the key GameManager registers it
        // under.
        GameObject prop = Make(kind, position, null, "Breakable");
        Box(prop, new Vector3(0, 1, 0), new Vector3(3, 2, 3), true);
        Add<InteractModel>(prop, ("id", kind), ("teamIndex", team), ("value", 10f));
        prop.AddComponent<ParentBreaker>();
        Add<AudioSource>(prop, ("clip", new AudioClip { name = "crash" }));
        // The breaker class is looked up by name in the assembly "Game"; a kind missing from this
        // map throws KeyNotFoundException.
        Type breakerType = Type.GetType(new Dictionary<string, string>
        {
            { "LeftDoor", "LeftDoorBreak" }, { "RightDoor", "RightDoorBreak" }, { "Window", "WindowBreaker" }, { "Stove", "StoveBreaker" },
            { "Fridge", "ObjectBreakerParent" }, { "Wall-Destructable", "WallBreaker" }, { "HockeyTable", "HockyTableBreaker" }, { "Wall-Electric", "ElectricBreaker" }
        }[kind] + ", Game");
        List<(string, object)> fields = new List<(string, object)> { ("ForceAmount", 120f), ("RebuildSpeed", 5f), ("testButton1", UIButton("Break" + kind)), ("testButton2", UIButton("Rebuild" + kind)) };

        // Doors, the window and the destructable wall have a whole part, hidden while broken.
        string whole = new Dictionary<string, string> { { "LeftDoor", "DoorInsert" }, { "RightDoor", "DoorInsert" }, { "Window", "WindowInsert" }, { "Wall-Destructable", "WallParent" } }.GetValueOrDefault(kind);
        if (whole != null)
        {
            GameObject part = Make(whole, position + new Vector3(0, 1, 0), prop.transform);
            part.AddComponent<MeshRenderer>();
            Box(part, Vector3.zero, new Vector3(1, 2, 0.2f), false);
            fields.Add((whole, part));
        }
        Pieces[prop] = new List<GameObject>();
        for (int i = 1; i <= 3; i++)
        {
            // Pieces climb in steps: piece 1 is offset by (-0.5, 1.25, 0), piece 2 by (0, 1.5, 0)
            // and piece 3 by (0.5, 1.75, 0). Door pieces are tagged with the kind plus
            // "Breakable", for example LeftDoorBreakable.
            GameObject piece = Make(kind + "Piece" + i, position + new Vector3(i * 0.5f - 1, 1 + i * 0.25f, 0), prop.transform, kind.EndsWith("Door") ? kind + "Breakable" : "Untagged");
            piece.AddComponent<ObjectBreakerChild>();
            Add<Rigidbody>(piece, ("constraints", RigidbodyConstraints.FreezeAll));
            piece.AddComponent<MeshRenderer>();
            Box(piece, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f), false);
            fields.Add(("Obj" + i, piece));
            Pieces[prop].Add(piece);
        }
        // The breaker type is known only at run time, so the generic AddComponent is built and
        // invoked through reflection.
        Component breaker = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(breakerType).Invoke(prop, null);
        // A field that the chosen breaker class lacks is skipped without error.
        foreach ((string field, object value) in fields) breakerType.GetField(field)?.SetValue(breaker, value);
    }

    // Runs one command; an unknown command or a bad number prints a one-line error.
    public static void Run(string line)
    {
        // Empty words are dropped, so a blank line is neither echoed nor reported.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        Console.WriteLine("> " + line);
        try
        {
            switch (words[0])
            {
                // A case whose when-guard fails falls through to the unknown-command error, so
                // "press 1 z" is unknown. "press 1 a" presses the key "joystick 1 button 0".
                case "press" when words.Length == 3 && Array.IndexOf(Buttons, words[2]) >= 0:
                    Host.Press("joystick " + int.Parse(words[1]) + " button " + Array.IndexOf(Buttons, words[2]));
                    return;
                case "stick" when words.Length == 4:
                    // The vertical value comes first, as in "stick P VERT HORIZ". The invariant
                    // culture makes "0.5" parse the same in every locale.
                    Host.SetAxis("joystick " + int.Parse(words[1]) + " vertical", float.Parse(words[2], CultureInfo.InvariantCulture));
                    Host.SetAxis("joystick " + int.Parse(words[1]) + " horizontal", float.Parse(words[3], CultureInfo.InvariantCulture));
                    return;
                case "wait" when words.Length == 2:
                    // A negative or very short wait rounds to zero frames and runs none.
                    for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime); frames > 0; frames--) Host.Step(FrameTime);
                    return;
                // GameObject.Find sees only active objects, so a name that is inactive or unknown,
                // or an object without a Button, is reported as an unknown command.
                case "click" when words.Length == 2 && GameObject.Find(words[1])?.GetComponent<Button>() != null:
                    GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                    return;
                case "show" when words.Length == 1:
                    Show();
                    return;
            }
            Console.WriteLine("error: unknown command: " + line);
        }
        catch (FormatException)
        {
            Console.WriteLine("error: bad number: " + line);
        }
    }

    // The digits that a team's cash view shows, the most significant first; team 1's view stands at
    // negative x.
    public static string CashDigits(int team)
    {
        // Prefabs are not found, so only the digits placed by a cash view count. The leading digit
        // is taken to be the one with the greatest z, and name[5] is the digit character after
        // "Digit".
        return string.Concat(UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
            .Where(g => g.name.StartsWith("Digit") && (g.transform.position.x < 0) == (team == 0))
            .OrderByDescending(g => g.transform.position.z).Select(g => g.name[5]));
    }

    static void Show()
    {
        Console.WriteLine($"--- screen at {Time.time:F2} s ---");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine($"[{text.gameObject.name}] {text.text.Replace("\n", "\n    ")}");
        }
        Console.WriteLine($"Team 1 cash digits: {CashDigits(0)}");
        Console.WriteLine($"Team 2 cash digits: {CashDigits(1)}");
        foreach (PlayerModel player in UnityEngine.Object.FindObjectsOfType<PlayerModel>())
        {
            Console.WriteLine($"Player {player.playerID} at {player.transform.position}, speed {player.GetComponentInChildren<Animator>().GetFloat("Speed"):F2}, moveSpeed {player.moveSpeed}");
        }
        foreach (DestroyTimer can in UnityEngine.Object.FindObjectsOfType<DestroyTimer>())
        {
            Console.WriteLine($"Beer can at {can.transform.position}, alpha {can.GetComponent<MeshRenderer>().material.color.a:F2}");
        }
        State state = Singleton<GameManager>.Instance.state;
        foreach (KeyValuePair<GameObject, List<GameObject>> prop in Pieces)
        {
            InteractModel model = prop.Key.GetComponent<InteractModel>();
            string pieces = string.Join(", ", prop.Value.Select(p => (p.GetComponent<MeshRenderer>().enabled ? "shown " : "hidden ") + p.transform.position));
            // Before the first frame, InteractModel.Start has not run yet, so every breakable
            // shows as not registered.
            Console.WriteLine($"{prop.Key.name} (team {model.teamIndex + 1}): {(state.teamStates[model.teamIndex].breakables.TryGetValue(model.id, out BreakableGameState b) ? b.state.ToString() : "not registered")}; pieces {pieces}");
        }
        GameObject panel = GameObject.Find("IntroPanel"), sphere = GameObject.Find("Sphere1");
        Image image = UnityEngine.Object.FindObjectOfType<Image>();
        // The intro panel is reported as gone once GameObject.Find no longer finds it; a missing
        // sprite prints as an empty name.
        Console.WriteLine($"Intro panel: {(panel == null ? "gone" : "y " + panel.transform.localPosition.y.ToString("F1"))}; GameUI shown: {GameObject.Find("GameUI") != null}; image: {image.sprite?.name}; Sphere1 at {sphere.transform.position}");
    }
}
