// The start: a console host in the engine's place. It builds the three scenes in code, runs frames
// of the engine stand-in, takes typed clicks and swipes, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each direction is a 40-pixel drag from the press point: "left" pressed at (100, 100) is
    /// released at (60, 100), and z stays 0 through the two-argument constructor.
    /// </summary>
    static readonly Dictionary<string, Vector3> swipes = new Dictionary<string, Vector3>
    {
        { "left", new Vector3(-40, 0) }, { "right", new Vector3(40, 0) }, { "up", new Vector3(0, 40) }, { "down", new Vector3(0, -40) },
    };

    public static void Main()
    {
        // The builders must be registered before the first frame, because that frame looks its
        // scene up in the builder table, and a name with no builder throws there.
        Engine.Register("WinMain", BuildMain);
        Engine.Register("WinLevels", BuildLevels);
        Engine.Register("Game", BuildGame);
        // This only queues the scene; the first frame of Show builds it, so no game object exists
        // before that call.
        SceneManager.LoadScene("WinMain");
        Show();

        string line;
        // The loop ends when standard input is closed, and each line is one command.
        while ((line = Console.ReadLine()) != null)
        {
            // The split gives at most two parts, so "click Hard" gives ["click", "Hard"] and a
            // button text with spaces stays whole; an empty line leaves only words[0], which is
            // empty, and falls through to unknown command.
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            if (words[0] == "click" && words.Length == 2)
            {
                // A false return only prints a note, and the screen is still shown below.
                if (!Engine.Click(words[1]))
                    Console.WriteLine("nothing to click: " + words[1]);
            }
            else if (words[0] == "swipe" && words.Length == 2 && swipes.ContainsKey(words[1]))
            {
                // Press, drag 40 pixels, release: three frames.
                Vector3 start = new Vector3(100, 100);
                // Each SetMouse call is followed by a frame, so game code sees each step once: the
                // first frame reports button-down at the start point, the second reports only held
                // at the moved point, and the third reports released.
                Input.SetMouse(true, start);
                Engine.Frame();
                Input.SetMouse(true, start + swipes[words[1]]);
                Engine.Frame();
                Input.SetMouse(false, start + swipes[words[1]]);
                Engine.Frame();
            }
            else
                Console.WriteLine("unknown command: " + line);
            // This runs after every line, known or not, so moves and timers that the command
            // started finish before the screen is printed.
            Show();
        }
    }

    // 5 s of frames, then the screen and a line that ends it.
    static void Show()
    {
        // Five seconds at a fixed 1/30 s frame is 150 frames, well past the 0.2 s box and player
        // moves.
        Engine.Run(5);
        Console.Write(Engine.Screen());
        Console.WriteLine("----");
    }

    static GameObject[] BuildMain()
    {
        // The settings go into private serialized fields through Set, as the editor would fill
        // them.
        GameObject adsObject = new GameObject("Ads");
        Ads ads = adsObject.AddComponent<Ads>();
        Set(ads, "UnityID_Android", "unity-game-id");
        Set(ads, "AdmobID_Android", "admob-interstitial-id");
        Set(ads, "enableTestMode", true);
        Set(ads, "adsEvery", 3);
        Set(ads, "adsCrossPromotionEvery", 2);

        GameObject zones = new GameObject("ZoneManager");
        zones.AddComponent<ZoneManager>();

        GameObject audio = new GameObject("AudioManager");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // The source is a second component on the same object; each clip is stored in the field of
        // the same name and is named after it, so playing the move clip prints "(sound: move)".
        Set(audioManager, "source", audio.AddComponent<AudioSource>());
        foreach (string clip in new[] { "move", "hot", "cool", "success" })
            Set(audioManager, clip, new AudioClip { name = clip });

        GameObject helperObject = new GameObject("ElriDexHelper");
        ElriDexHelper helper = helperObject.AddComponent<ElriDexHelper>();
        Set(helper, "rateURL", "market://details?id=com.example.boxes");
        Set(helper, "likeURL", "https://example.com/boxes");

        GameObject gui = new GameObject("GUIManager");
        GUIManager guiManager = gui.AddComponent<GUIManager>();

        // The panels are built inactive, so their behaviours get no Awake, Start or Update and are
        // neither drawn nor clickable until they are switched on.
        GameObject zonesPanel = Add("WinZones", gui, false);
        WinZones winZones = guiManager.winZones = zonesPanel.AddComponent<WinZones>();
        ToggleGroup group = zonesPanel.AddComponent<ToggleGroup>();
        string[] zoneNames = { "Easy", "Hard" };
        winZones.paging = new Toggle[2];
        winZones.txtLevels = new Text[2];
        winZones.txtCleared = new Text[2];
        // Zone i owns toggle paging[i] and the texts txtLevels[i] and txtCleared[i]; the toggles
        // have no target, so a click only makes that toggle the one that is on.
        for (int i = 0; i < 2; i++)
        {
            winZones.paging[i] = Clickable<Toggle>(zoneNames[i], zonesPanel, null);
            winZones.paging[i].group = group;
            winZones.txtLevels[i] = Label("txtLevels", zonesPanel, "");
            winZones.txtCleared[i] = Label("txtCleared", zonesPanel, "");
        }
        // The first toggle starts on and the second off.
        winZones.paging[0].isOn = true;
        // With no method given, these call btGo_clicked and btHome_clicked on WinZones.
        Clickable<Button>("btGo", zonesPanel, winZones);
        Clickable<Button>("btHome", zonesPanel, winZones);

        GameObject levelsPanel = Add("WinLevels", gui, false);
        WinLevels winLevels = guiManager.winLevels = levelsPanel.AddComponent<WinLevels>();
        // The level list is active and holds one item; the item's child texts make it clickable by
        // the number it shows, so "click 1" presses the item whose txtLevel reads 1.
        GameObject levelList = Add("levelList", levelsPanel, true);
        // The item calls btPlay_clicked on WinLevels, and if that method takes a GameObject it
        // receives the clicked item.
        ButtonEX item = Clickable<ButtonEX>("ItemLevel", levelList, winLevels, "btPlay_clicked");
        item.txtLevel = Label("txtLevel", item.gameObject, "1");
        item.txtSize = Label("txtSize", item.gameObject, "");
        // tDone has no target and no group, so a click only flips it.
        item.tDone = Clickable<Toggle>("tDone", item.gameObject, null);
        item.txtBest = Label("txtBest", item.gameObject, "");
        Set(winLevels, "levelList", levelList.AddComponent<VerticalLayoutGroup>());
        Set(winLevels, "ItemLevel", item.gameObject);
        Clickable<Button>("btBack", levelsPanel, winLevels);

        GameObject gamePanel = Add("WinGame", gui, false);
        WinGame winGame = guiManager.winGame = gamePanel.AddComponent<WinGame>();
        winGame.txtLevel = Label("txtLevel", gamePanel, "");
        winGame.txtMoves = Label("txtMoves", gamePanel, "");
        winGame.txtBoxes = Label("txtBoxes", gamePanel, "");
        // Only the label's transform is kept; its "(swipe)" text is printed whenever the game
        // panel is active.
        winGame.hand = Label("hand", gamePanel, "(swipe)").transform;

        GameObject controlPanel = Add("WinControlPanel", gui, false);
        WinControlPanel winControlPanel = guiManager.winControlPanel = controlPanel.AddComponent<WinControlPanel>();
        // The toggle is both stored in tAudio and wired to call tAudio_clicked on the panel.
        Set(winControlPanel, "tAudio", Clickable<Toggle>("tAudio", controlPanel, winControlPanel));
        foreach (string button in new[] { "btLeft", "btRight", "btUp", "btDown", "btUndo", "btHelp" })
            Clickable<Button>(button, controlPanel, winControlPanel);
        // Because a method name is given, this click calls btRestart and not btRestart_clicked.
        Clickable<Button>("btRestart", controlPanel, winControlPanel, "btRestart");
        Clickable<Button>("btLevels", controlPanel, winControlPanel);

        GameObject overPanel = Add("WinOver", gui, false);
        WinOver winOver = guiManager.winOver = overPanel.AddComponent<WinOver>();
        Set(winOver, "txtMove", Label("txtMove", overPanel, ""));
        Set(winOver, "txtBest", Label("txtBest", overPanel, ""));
        Set(winOver, "btReplay", Clickable<Button>("btReplay", overPanel, winOver));
        Set(winOver, "btNext", Clickable<Button>("btNext", overPanel, winOver));
        // The field btLevels holds the button named btPrev, so it is clicked with "click btPrev"
        // and calls btPrev_clicked.
        Set(winOver, "btLevels", Clickable<Button>("btPrev", overPanel, winOver));

        // The home screen is its own root, not a child of GUIManager; its splash, logo, play
        // button and menu start active.
        GameObject mainObject = new GameObject("WinMain");
        WinMain winMain = mainObject.AddComponent<WinMain>();
        GameObject splash = Add("splash", mainObject, true);
        splash.AddComponent<Text>().text = "(splash)";
        Set(winMain, "splash", splash.AddComponent<CanvasGroup>());
        Set(winMain, "logo", Add("logo", mainObject, true));
        Set(winMain, "btPlay", Clickable<Button>("btPlay", mainObject, winMain));
        GameObject menu = Add("winMenu", mainObject, true);
        WinMenu winMenu = menu.AddComponent<WinMenu>();
        // These buttons call btRate_clicked, btLike_clicked and btMoreGames_clicked on WinMenu.
        foreach (string button in new[] { "btRate", "btLike", "btMoreGames" })
            Clickable<Button>(button, menu, winMenu);
        Set(winMain, "winMenu", menu);
        Set(winMain, "loading", Label("loading", Add("loading", mainObject, false), "Loading...").gameObject);

        // This order becomes the order of the roots, which sets the order of Awake, Start and
        // Update in each frame and the order of the printed screen.
        return new[] { adsObject, zones, audio, helperObject, gui, mainObject };
    }

    /// <summary>
    /// Loading this scene adds only this root; objects marked DontDestroyOnLoad in the home scene
    /// stay as roots across the load, and every other root is dropped.
    /// </summary>
    static GameObject[] BuildLevels()
    {
        GameObject root = new GameObject("GUILevels");
        GUILevels levels = root.AddComponent<GUILevels>();
        Set(levels, "loading", Label("loading", Add("loading", root, false), "Loading...").gameObject);
        return new[] { root };
    }

    // Targets first, so that boxes and the player are drawn over them.
    static GameObject[] BuildGame()
    {
        GameObject target = new GameObject("target");
        GameObject box = new GameObject("box");
        GameObject objects = new GameObject("objects");

        GameObject managerObject = new GameObject("GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager.target = target;
        manager.box = box;
        manager.objects = objects;
        manager.boxs = new List<Box>();
        // The Level object and the Tile prefabs are not returned, so they are not roots: they are
        // never drawn and get no engine messages themselves, while any copy made by Instantiate
        // becomes a root.
        manager.level = new GameObject("Level");
        manager.level.AddComponent<Level>();
        manager.playerPrefab = Tile("player", "@");
        manager.playerPrefab.AddComponent<Player>();
        manager.wallPrefab = Tile("wall", "#");
        manager.targetPrefab = Tile("target", ".");
        manager.boxPrefab = Tile("box", "$");
        // The hot sprite is named "*" and the cool one is the prefab's "$" sprite, so a box prints
        // as '*' after Hot and '$' after Cool; copies share these same Sprite objects.
        Box boxScript = manager.boxPrefab.AddComponent<Box>();
        boxScript.hot = new Sprite { name = "*" };
        boxScript.cool = manager.boxPrefab.GetComponent<SpriteRenderer>().sprite;

        return new[] { target, box, objects, managerObject };
    }

    static GameObject Add(string name, GameObject parent, bool active)
    {
        // An inactive object hides itself and all of its children from clicks, from the screen and
        // from engine messages.
        GameObject go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent.transform);
        return go;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        // Empty text prints no line, so a label created with "" stays unseen until code fills it.
        Text label = Add(name, parent, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // A click calls the target's "<name>_clicked" unless another method is given.
    static T Clickable<T>(string name, GameObject parent, MonoBehaviour target, string method = null) where T : Selectable, new()
    {
        // T must be a Selectable with a public parameterless constructor, as AddComponent
        // requires; with a null target, a click only changes a toggle's state.
        T selectable = Add(name, parent, true).AddComponent<T>();
        selectable.target = target;
        selectable.method = method ?? name + "_clicked";
        return selectable;
    }

    static GameObject Tile(string name, string picture)
    {
        // The first character of the sprite's name is what the screen draws for this object.
        GameObject go = new GameObject(name);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = picture };
        return go;
    }

    // Sets a private [SerializeField] field, as the editor does.
    static void Set(object target, string field, object value)
    {
        // If no instance field of that name is found, GetField returns null and SetValue throws a
        // NullReferenceException, so renaming a field breaks scene building.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
