// Plays Unity's part for the game's scripts: builds the Splash and Game scenes as the editor holds
// them, runs frames, and takes a player's commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs Start once, then one command for each line read, until standard input ends and
    /// Console.ReadLine gives null.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>
    /// Sets the options on the stand-ins, loads Splash and runs frames until Game is up.
    /// </summary>
    public static void Start(params string[] args)
    {
        // These defaults are set before the options are read, so Android at 1920 by 1080 holds
        // unless --platform or --screen overrides it.
        Application.platform = RuntimePlatform.Android;
        Screen.width = 1920;
        Screen.height = 1080;
        var rivals = new List<string>();
        // Options come as name-value pairs. A last name with no value after it is never read, and
        // an unknown name throws.
        for (var i = 0; i + 1 < args.Length; i += 2)
        {
            var value = args[i + 1];
            // Enum.Parse takes a RuntimePlatform member name such as IPhonePlayer; an unknown name
            // throws.
            if (args[i] == "--platform")
                Application.platform = Enum.Parse<RuntimePlatform>(value);
            else if (args[i] == "--screen")
            {
                // "--screen 1280x720" gives width 1280 and height 720; a value with no x throws at
                // the second index.
                Screen.width = int.Parse(value.Split('x')[0]);
                Screen.height = int.Parse(value.Split('x')[1]);
            }
            else if (args[i] == "--data")
                Application.persistentDataPath = Path.GetFullPath(value);
            else if (args[i] == "--rival")
                rivals.Add(value);
            else
                throw new ArgumentException("unknown option " + args[i]);
        }
        // The board is chosen after all options are read, so a --platform given after --rival
        // still puts the rivals on the right board. Any platform but Android, LinuxPlayer
        // included, uses the iOS board.
        var board = Application.platform == RuntimePlatform.Android ? Constants.ANDROID_LEADERBOARD_HIGH_SCORES : Constants.IOS_LEADERBOARD_HIGH_SCORES;
        foreach (var rival in rivals)
        {
            // "--rival ghost=120" gives ghost as both id and name, with score 120. A repeated name
            // keeps its higher score. A value without = or with a non-number throws.
            var name = rival.Split('=')[0];
            Social.PutScore(board, name, name, long.Parse(rival.Split('=')[1]));
        }
        // The builders are registered before the load because Engine.Frame looks a builder up when
        // the pending load runs at the end of a frame.
        Engine.sceneBuilders["Splash"] = BuildSplash;
        Engine.sceneBuilders["Game"] = BuildGame;
        // LoadScene only marks the load. The first frame builds Splash. The second starts
        // SplashControllerScript, which asks for Game, built at that frame's end. The third starts
        // Game's scripts and, if they load nothing, returns false and ends the loop.
        SceneManager.LoadScene("Splash");
        while (Engine.Frame())
        {
        }
    }

    /// <summary>
    /// Runs one command, then a frame, and one more after a scene load so that the new scene starts.
    /// </summary>
    public static void Execute(string line)
    {
        // A blank or all-space line has no words, so it returns before any echo or frame.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        Console.WriteLine("> " + line);
        // Find sees only active objects, so game is null in Splash or whenever GameController is
        // hidden.
        var game = GameObject.Find("GameController")?.GetComponent<GameControllerScript>();
        // Run commands need the controller. Without it, the first word becomes a message that no
        // case matches, so default prints it with the command list; "score 3" in Splash prints "no
        // run in scene Splash; commands: ...".
        if (game == null && new[] { "score", "coin", "crash", "double" }.Contains(words[0]))
            words[0] = "no run in scene " + SceneManager.GetActiveScene().name;
        float count;
        // The second word is read as a number for every command. A missing or unparsable one
        // leaves count at 0, so "wait" alone runs no frame. The invariant culture makes "0.5" a
        // half under any locale.
        float.TryParse(words.Length > 1 ? words[1] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out count);
        switch (words[0])
        {
            case "click":
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                // A hidden button is not found and a disabled Button is skipped; in both cases the
                // command only prints that the name can't be pressed.
                if (button != null && button.enabled)
                    button.onClick.Invoke();
                else
                    Console.WriteLine(words[1] + " can't be pressed");
                break;
            case "wait":
                // Sixty frames of 1/60 s run for each second asked, so "wait 1.5" runs 90 frames.
                // A frame that loads a scene counts like any other.
                for (var i = 0; i < count * 60; i++)
                    Engine.Frame();
                break;
            case "score":
                // A fraction rounds up: "score 2.5" calls IncrementScore for i = 0, 1 and 2, three
                // times. The coin loop does the same.
                for (var i = 0; i < count; i++)
                    game.IncrementScore();
                break;
            case "coin":
                for (var i = 0; i < count; i++)
                    game.IncrementMoney();
                break;
            case "crash":
                game.SetGameState(GameState.LOSE);
                break;
            case "double":
                // Only the exact word on turns double score on; any other second word turns it
                // off.
                game.SetDoubleScore(words[1] == "on");
                break;
            case "unlock":
                // The cast drops the fraction, so "unlock 2.9" gives 2 gold. The word noads may be
                // any later word.
                SplashControllerScript.batchGold = (int)count;
                SplashControllerScript.batchNoAds = words.Contains("noads");
                CustomPlayerPrefs.SetInt(Constants.BATCH_UNLOCK, 1);
                // Game is built again at the end of the frame below, and the extra frame after
                // that starts the new scene's scripts.
                SceneManager.LoadScene("Game");
                break;
            case "noads":
                // From now on only Advertisement.IsReady answers false; the other ad networks are
                // unchanged.
                Advertisement.hasVideo = false;
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(words[0] + "; commands: click NAME, wait SECONDS, score N, coin N, crash, double on|off, unlock GOLD [noads], noads, show");
                break;
        }
        // If the extra frame loads yet another scene, that scene's scripts start in the next
        // command's frames.
        if (Engine.Frame())
            Engine.Frame();
    }

    private static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
        // Only objects active in the hierarchy are listed, so children of a hidden parent are left
        // out, such as continueText while continueButton is hidden.
        foreach (var shown in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            var graphic = shown.GetComponent<Graphic>();
            var button = shown.GetComponent<Button>();
            // A Text is printed even when disabled. Any other Graphic is printed only when
            // enabled; it is cast to Image and shows its sprite name, which for buttons made by
            // BuildGame is the object's own name.
            if (graphic is Text)
                Console.WriteLine("  " + shown.name + ": \"" + ((Text)graphic).text + "\"");
            else if (graphic != null && graphic.enabled)
                Console.WriteLine("  " + shown.name + ": " + (((Image)graphic).sprite == null ? "image" : ((Image)graphic).sprite.name)
                    + (button == null ? "" : button.enabled ? ", enabled" : ", disabled"));
        }
    }

    public static void BuildSplash()
    {
        // SplashControllerScript takes its AudioListener from its own object, so both go on this
        // one.
        var splash = new GameObject("Splash");
        splash.AddComponent<AudioListener>();
        splash.AddComponent<SplashControllerScript>();
    }

    /// <summary>
    /// The Game scene: one object for each script, and one for each public field the scripts point
    /// at, named after the field, filled as the editor's scene would fill it.
    /// </summary>
    public static void BuildGame()
    {
        var named = new Dictionary<string, GameObject>();
        // Returns the object already made under a name unchanged and ignores type, so the first
        // call for a name decides its components. Each new object gets an Animator. A Button also
        // gets an Image, whose sprite bears the object's name, and an AudioSource. Transform is
        // skipped because every GameObject already has one.
        Func<string, Type, GameObject> make = (name, type) =>
        {
            GameObject made;
            if (named.TryGetValue(name, out made))
                return made;
            made = named[name] = new GameObject(name);
            made.AddComponent<Animator>();
            if (type == typeof(Button))
            {
                made.AddComponent<Image>().sprite = new Sprite { name = name };
                made.AddComponent<AudioSource>();
            }
            if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
                made.AddComponent(type);
            return made;
        };
        // Each script gets its own object, named after its type except GameController and
        // infoBlur, the names that Find and the group list below use. List order matters: the
        // field search takes the first script object that holds a type.
        var scripts = new[] { typeof(GameControllerScript), typeof(PauseScript), typeof(ScoresScripts), typeof(GanarMonedasScript), typeof(BallenaScript), typeof(InfoBlurControllerScript), typeof(SceneFade), typeof(CameraSizeScript), typeof(CanvasScaleScript) }
            .Select(type => make(type == typeof(GameControllerScript) ? "GameController" : type == typeof(InfoBlurControllerScript) ? "infoBlur" : type.Name, type)).ToList();
        // These are added before the fields are filled, so a Camera or CanvasScaler field points
        // at these objects.
        named["CameraSizeScript"].AddComponent<Camera>();
        named["CanvasScaleScript"].AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920f, 1080f);

        // GetComponent<MonoBehaviour> gives the script, the only MonoBehaviour on each of these
        // objects. Only public instance fields are read; fields of other types keep their
        // defaults.
        foreach (var script in scripts.Select(o => o.GetComponent<MonoBehaviour>()))
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var type = field.FieldType;
                if (type == typeof(Sprite))
                    field.SetValue(script, new Sprite { name = field.Name });
                else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
                {
                    // A field whose type a script object already has points there; an Animator
                    // field, which every script object has, gets GameController's. Transform and
                    // GameObject fields go to an object named after the field.
                    var holder = scripts.FirstOrDefault(o => type != typeof(Transform) && type != typeof(GameObject) && o.GetComponent(type) != null);
                    // Two fields are renamed, home to homeButton and maxScore to
                    // maxScoreTextSmall, so they share those objects; any other field uses its own
                    // name.
                    var made = holder ?? make(field.Name == "home" ? "homeButton" : field.Name == "maxScore" ? "maxScoreTextSmall" : field.Name, type);
                    // A GameObject field takes the object itself, and a component field takes the
                    // first component of its type on it. That is null if the name was first made
                    // for another type.
                    field.SetValue(script, type == typeof(GameObject) ? made : made.GetComponent(type));
                }
            }

        // The Image is added after the fields are filled, so the search above matches no Image
        // field to infoBlur.
        named["infoBlur"].AddComponent<Image>();
        var game = named["GameController"].GetComponent<GameControllerScript>();
        game.shake = 0.5f;
        named["SceneFade"].GetComponent<SceneFade>().speed = 1.5f;
        // Each group reads "parent: children". Every child must already be in named from the field
        // pass, or the lookup throws; a missing parent is made bare. A child's activeInHierarchy
        // follows its parent, so hiding continueButton hides continueText and continueMoneyText
        // from Find.
        foreach (var group in ("buttons: shopButton whaleButton leaderboardButton twitterButton settingsButton; settingsButtons: soundButton tutorialButton rateButton infoButton backSettingsButton; "
            + "continueButton: continueText continueMoneyText; earnCoinsButton: earnCoinsText; rateUsButton: rateUsText rateWhaleIcon rateMoneyTextIcon; giftButton: giftText; "
            + "newWhaleButton: newWhaleText; unlockButton: unlockText; multiplier: multiplierText; multiplierSmall: multiplierSmallText").Split("; "))
            foreach (var child in group.Split(": ")[1].Split(' '))
                named[child].transform.parent = make(group.Split(": ")[0], typeof(GameObject)).transform;
        // Shown only when the game calls for them.
        foreach (var name in "continueButton earnCoinsButton rateUsButton rateMoneyTextIcon giftButton newWhaleButton unlockButton finalScoreText quickShop infoBlur pauseButton pauseText multiplierSmall".Split(' '))
            named[name].SetActive(false);
    }
}
