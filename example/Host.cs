// The example host does the Unity engine's part for the game's scripts: it builds the game scene
// (blank placeholders for the art), runs Awake, Start and the frames, and turns typed lines into
// the player's button presses, trigger walks and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Scripts that have had Awake, and on the next line those that have had Start. HashSet.Add is
    /// true only the first time, which lets Frame send each message once per script; LoadScene
    /// empties both sets.
    /// </summary>
    static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    /// <summary>
    /// Characters of the loot journal that Status has already printed.
    /// </summary>
    static int journalShown;
    /// <summary>
    /// Set by Frame when a scene other than game is requested; Main's loop then stops.
    /// </summary>
    static bool quit;

    /// <summary>
    /// Reads lines until input ends or quit is set. Each line goes to Do, then one frame runs and
    /// the status prints, so even a refused line lets a frame pass.
    /// </summary>
    public static void Main()
    {
        LoadScene();
        Console.WriteLine(Status());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                string answer = Do(line);
                if (answer != null)
                    Console.WriteLine(answer);
                Frame();
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps a script's exception in a TargetInvocationException, so
                // the inner message is shown. If Do throws, that line's frame is skipped.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Destroys every object, inactive ones too, and clears the Awake/Start records so the new
    /// scripts get both. A first frame then runs before any command.
    /// </summary>
    public static void LoadScene()
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>(true))
            Object.Destroy(t.gameObject);
        awoken.Clear();
        started.Clear();
        // The new journal starts empty, and an old count would send Status's Substring past its
        // end.
        journalShown = 0;
        BuildScene();
        Frame();
    }

    // The game scene as the editor would hold it.
    static void BuildScene()
    {
        GameObject player = new GameObject("FPSController");
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Collider>();
        // Hidden by zero scale rather than SetActive, as Creator.Create hides it again.
        new GameObject("Creator").AddComponent<Creator>().transform.localScale = new Vector3(0, 0, 0);
        new GameObject("_BUILDSAVER").AddComponent<BuildSaver>();
        for (int i = 1; i <= 5; i++)
            new GameObject("BOAT" + i).transform.position = new Vector3(10 * i, 0, 20);

        GameController gc = new GameObject("GameController").AddComponent<GameController>();
        // Each public GameObject field declared by GameController itself gets an empty object
        // named after it, so the lines below and Status can toggle it and read its name.
        foreach (FieldInfo field in typeof(GameController).GetFields().Where(f => f.DeclaringType == typeof(GameController) && f.FieldType == typeof(GameObject)))
            field.SetValue(gc, new GameObject(field.Name));
        foreach (GameObject hidden in new[] { gc.ScreenWin, gc.ScreenLose, gc.tutor, gc.btnLoot, gc.CookButton, gc.textSleeping, gc.goTextDanger, gc.faderBlue })
            hidden.SetActive(false);
        // Status counts btnCreator as open only while its x scale is above 0.
        gc.btnCreator.transform.localScale = new Vector3(0, 0, 0);
        gc.fireplacePrefab.AddComponent<Collider>();
        gc.fireplacePrefab.AddComponent<Fireplace>();
        gc.joy.AddComponent<Canvas>();
        gc.joystickImage = new GameObject("joystick").AddComponent<Image>();
        gc.joystickImage.transform.SetParent(gc.joy.transform);
        gc.sndEat = new GameObject("sndEat").AddComponent<AudioSource>();
        gc.sndFry = new GameObject("sndFry").AddComponent<AudioSource>();
        gc.botsInRange = new List<Collider>();
        gc.lootsInRange = new List<Collider>();
        gc.playerController = player.AddComponent<PlayerController>();
        gc.weaponController = player.AddComponent<WeaponController>();
        gc.scoresToNewLife = 1000;
        gc.botMax = 3;
        gc.doMakeBots = true;
        gc.textToNewLife = new GameObject("textToNewLife").AddComponent<Text>();
        gc.PMapa = new[] { new GameObject("Map part 1"), new GameObject("Map part 2"), new GameObject("Map part 3") };
        gc.lootJournal = new GameObject("LootJournal").AddComponent<LootJournal>();
        // The journal's Text lives on its own object, which starts inactive; Status reads the text
        // either way.
        gc.lootJournal.text = gc.lootJournal.gameObject.AddComponent<Text>();
        gc.lootJournal.gameObject.SetActive(false);
        gc.daynight = new GameObject("DayNightSurvival").AddComponent<DayNightSurvival>();
        gc.faderBlack1 = new GameObject("faderBlack1").AddComponent<Image>();
        gc.faderBlack2 = new GameObject("faderBlack2").AddComponent<Image>();
        gc.bbed = new GameObject("Bed").AddComponent<Sleeping>();
        gc.barTemper = new GameObject("barTemper").AddComponent<Image>();
        gc.fTemper = 1.0f;
        gc.fTempedReg = 0.05f;

        InventoryBackpack backpack = new GameObject("Backpack").AddComponent<InventoryBackpack>();
        backpack.gridLayoutGroup = backpack.gameObject.AddComponent<GridLayoutGroup>();
        new GameObject("HotPanel").AddComponent<InventoryHotPanel>();
        new GameObject("Equipped").AddComponent<InventoryEquipped>();
        new GameObject("ItemsSetup").AddComponent<ItemsSetup>();
        RecipesWindow recipes = new GameObject("RecipesWindow").AddComponent<RecipesWindow>();
        RecipeDetails details = new GameObject("RecipeDetails").AddComponent<RecipeDetails>();
        details.text = details.gameObject.AddComponent<Text>();
        // The Campfire recipe. RecipesWindow's field initializer has already filled the list,
        // though no Awake has run yet.
        details.recipe = recipes.recipes[0];

        Loot("Log", ItemType.Wood, true);
        Loot("Rock", ItemType.Stone, true);
        Loot("Carcass", ItemType.Meat, true);
        Loot("Tree", ItemType.Wood, false);

        GameObject bot = new GameObject("Bot");
        bot.tag = "Player";
        bot.AddComponent<Player>();
        GameObject animal = new GameObject("Wolf");
        animal.tag = "Animal";
        animal.AddComponent<AnimalBotController>();
        GameObject turret = new GameObject("Turret");
        turret.AddComponent<fireturrel>();
        turret.AddComponent<rotateTurrel>();
        GameObject helicopter = new GameObject("Helicopter");
        helicopter.AddComponent<helicfire>();
        helicopter.AddComponent<helicmove>();
    }

    static void Loot(string name, ItemType type, bool isFinite)
    {
        GameObject loot = new GameObject(name);
        loot.AddComponent<Collider>();
        LootItem item = loot.AddComponent<LootItem>();
        item.type = type;
        item.isFinite = isFinite;
    }

    // One frame: Awake and Start for new scripts, FixedUpdate while time runs, Update, then the scene asked for.
    public static void Frame()
    {
        // Only scripts on active objects are found, so a script on an inactive object gets Awake
        // and Start on the first frame its object is active.
        MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
        // ToList runs the lazy Where at once, so every new script is recorded and awoken before
        // any gets Start.
        foreach (MonoBehaviour script in scripts.Where(s => awoken.Add(s)).ToList())
            Send(script, "Awake");
        foreach (MonoBehaviour script in scripts.Where(s => started.Add(s)).ToList())
            Send(script, "Start");
        // Each frame is 0.02 s: at timeScale 0.5 deltaTime is 0.01, and at 0 it is 0.
        Time.unscaledDeltaTime = 0.02f;
        Time.deltaTime = 0.02f * Time.timeScale;
        if (Time.timeScale > 0)
        {
            foreach (MonoBehaviour script in scripts)
                Send(script, "FixedUpdate");
        }
        foreach (MonoBehaviour script in scripts)
            Send(script, "Update");
        // A key from the key command counts as pressed for exactly one frame's Update.
        Input.keysDown.Clear();

        // Taken and cleared so a request is handled once: game rebuilds the scene, and any other
        // name ends the host.
        string level = Application.levelRequested;
        Application.levelRequested = null;
        if (level == "game")
        {
            LoadScene();
        }
        else if (level != null)
        {
            Console.WriteLine("The " + level + " scene is not part of this game's code; the host ends here.");
            quit = true;
        }
    }

    /// <summary>
    /// Finds the method by name, public or not, and ignores a script without one. Two methods of
    /// that name make GetMethod throw AmbiguousMatchException, which Main reports.
    /// </summary>
    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
            method.Invoke(script, args);
    }

    // A typed line: a button press (a public method and at most one argument), enter / exit NAME, key K or frames N.
    public static string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        if (words.Length == 0 || words.Length > 2)
            return "type a button and at most one argument, enter NAME, exit NAME, key K or frames N";
        if (words[0] == "enter" || words[0] == "exit")
        {
            GameObject other = arg == null ? null : GameObject.Find(arg);
            if (other == null)
                return "nothing here is called " + arg;
            GameObject player = GameObject.Find("FPSController");
            string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
            // Both sides hear the event: "enter Log" hands the Log's collider to
            // PlayerController.OnTriggerEnter, which calls ProcessLoot, and the Log's scripts get
            // the player's collider.
            foreach (MonoBehaviour script in player.GetComponents<MonoBehaviour>())
                Send(script, message, other.GetComponent<Collider>());
            foreach (MonoBehaviour script in other.GetComponents<MonoBehaviour>())
                Send(script, message, player.GetComponent<Collider>());
            return null;
        }
        KeyCode key;
        if (words[0] == "key")
        {
            // Enum.TryParse also accepts a number, so "key 5" gives an undefined KeyCode.
            if (!Enum.TryParse(arg, out key))
                return "no key " + arg;
            Input.keysDown.Add(key);
            return null;
        }
        int frames;
        if (words[0] == "frames")
        {
            if (!int.TryParse(arg, out frames))
                return "frames takes a number";
            // Main runs one more frame after Do, so "frames 3" runs 2 here and 3 in all, and 0, 1
            // or a negative number gives only Main's one.
            for (int i = 1; i < frames; i++)
                Frame();
            return null;
        }
        // Scripts on active objects are searched in scene order. The first public method,
        // inherited ones included, whose name, parameter count and argument fit is called, and no
        // later one is tried.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
        {
            foreach (MethodInfo method in script.GetType().GetMethods().Where(m => m.Name == words[0] && m.GetParameters().Length == words.Length - 1))
            {
                object[] args = arg == null ? new object[0] : new[] { Argument(method.GetParameters()[0].ParameterType, arg) };
                if (args.Contains(null))
                    continue;
                // A recipe outside availableRecipes is refused without a call; that list changes
                // only when UpdateAvailability runs.
                if (args.FirstOrDefault() is CraftingRecipe && !RecipesWindow.Instance.availableRecipes.Contains(args[0]))
                    return "the " + arg + " recipe is greyed out";
                object result = method.Invoke(script, args);
                return method.ReturnType == typeof(void) ? null : words[0] + ": " + result;
            }
        }
        return "no button " + line;
    }

    // The argument as Unity's buttons pass it: an int, a bool, an enum name, a recipe by its result or an object's component by the object's name.
    static object Argument(Type type, string arg)
    {
        int i;
        bool b;
        if (type == typeof(int))
            return int.TryParse(arg, out i) ? i : null;
        if (type == typeof(bool))
            return bool.TryParse(arg, out b) ? b : null;
        // With a string, Enum.IsDefined checks names exactly, so "Axe" works but "axe" or "2"
        // gives null.
        if (type.IsEnum)
            return Enum.IsDefined(type, arg) ? Enum.Parse(type, arg) : null;
        // Matched by the result's name, such as Campfire; an unknown name gives null.
        if (type == typeof(CraftingRecipe))
            return RecipesWindow.Instance.recipes.FirstOrDefault(r => r.result.ToString() == arg);
        GameObject named = GameObject.Find(arg);
        // Parameter types that are not components, such as float or GameObject, always give null
        // here, so methods like DayNightSurvival.AddTime cannot be pressed.
        return named == null || !typeof(Component).IsAssignableFrom(type) ? null : named.GetComponent(type);
    }

    // What the screen shows.
    public static string Status()
    {
        GameController gc = GameController.Instance;
        PlayerData p = gc.playerData;
        string open = string.Join(" ", new[] { gc.intro, gc.tutor, gc.ScreenLose, gc.btnLoot, gc.CookButton, gc.goTextDanger, gc.faderBlue }.Where(g => g.activeSelf).Select(g => g.name));
        if (gc.btnCreator.transform.localScale.x > 0)
            open += " btnCreator";
        // Prints only the text added since the last status, which holds while the journal is only
        // appended to, as AddText does.
        string journal = gc.lootJournal.text.text.Substring(journalShown);
        journalShown += journal.Length;
        // Warmth is barTemper's fill to two decimals. Backpack slots at count 0 are still listed,
        // since RemoveItem keeps them.
        return "health " + p.healthCurrent + " energy " + p.energyCurrent + " fulness " + p.fulnessCurrent + " warmth " + gc.barTemper.fillAmount.ToString("0.00")
            + " scores " + gc.scores + " XP " + gc.playerXP + "/" + gc.playerXPtogetLVL + " level " + gc.playerLVL + " time x" + Time.timeScale
            + "\nopen: " + open + "\nbackpack: " + string.Join(", ", InventoryBackpack.Instance.itemsDictionary.Values.Select(i => i.type + " " + i.count))
            + (journal.Length > 0 ? "\njournal: " + journal.TrimEnd().Replace("\n", " | ") : "");
    }
}
