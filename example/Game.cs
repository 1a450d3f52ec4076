using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: registers the scenes and prefabs, loads MainScene and carries out the
/// player's commands (see README).
/// </summary>
public static class Game
{
    /// <summary>
    /// Order matters: the host is reset first, Prefabs.Register runs before any scene loads (the
    /// sea scene reads Prefabs.Blood, Ink and Bite), and MainScene loads only after every scene is
    /// added.
    /// </summary>
    public static void Start(string prefsFile, int screenWidth = 1920, int screenHeight = 1080)
    {
        Host.Reset();
        // A fresh array each run. The sea scene clones it when it loads, so a purchase set in an
        // earlier run does not carry over.
        SeaScene.storeToolBuff = new bool[2];
        Host.SetScreen(screenWidth, screenHeight);
        Host.PrefsFile = prefsFile;
        Prefabs.Register();
        Host.AddScene("MainScene", Scenes.MainScene);
        Host.AddScene("GameScene_HomeCentre", Scenes.HomeCentre);
        Host.AddScene("GameScene", SeaScene.GameScene);
        SceneManager.LoadScene("MainScene");
        // A scene loaded with SceneManager.LoadScene is not in place until a later frame. This
        // step brings MainScene up before the first command.
        Host.Step();
    }

    /// <summary>Echoes and carries out one command; a wrong one prints why.</summary>
    public static void Do(string line)
    {
        Console.WriteLine("> " + line);
        // The line splits at the first space only, so names and text in the rest keep their
        // spaces. For example, "type InputField hi there" gives the command "type" and the rest
        // "InputField hi there".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // Only these two kinds are reported as a wrong command: missing or unknown arguments, and
        // numbers that don't parse. Anything else thrown here propagates.
        try
        {
            Run(words[0], rest);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("? " + e.Message);
        }
        catch (FormatException e)
        {
            Console.WriteLine("? " + e.Message);
        }
    }

    private static void Run(string command, string rest)
    {
        // Repeated spaces are dropped for commands with several arguments. click, enter, exit,
        // show and hide use the rest whole instead.
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (command)
        {
            case "click":
                // The lookup stays outside Guard, so a missing object is reported as a wrong
                // command. Only what the handler itself throws counts as the script's error.
                Button button = Find<Button>(rest);
                Guard(() => button.onClick.Invoke());
                break;
            case "enter":
                EventTrigger enter = Find<EventTrigger>(rest);
                Guard(() => enter.OnPointerEnter(new PointerEventData()));
                break;
            case "exit":
                EventTrigger exit = Find<EventTrigger>(rest);
                Guard(() => exit.OnPointerExit(new PointerEventData()));
                break;
            case "type":
                // The first word names the field and the remainder is written verbatim. With no
                // remainder, the field is cleared.
                string[] typed = rest.Split(' ', 2);
                Find<InputField>(typed[0]).text = typed.Length > 1 ? typed[1] : "";
                break;
            case "slide":
                Slider slider = Find<Slider>(Arg(args, 0));
                Guard(() => slider.value = Number(Arg(args, 1)));
                break;
            case "call":
                Call(Arg(args, 0), args.Length > 1 ? args[1] : null);
                break;
            case "show":
                // This check comes first so an unknown panel name is a wrong command, not a script
                // error.
                if (Resources.Load<GameObject>("UI/" + rest) == null) throw new ArgumentException("no panel " + rest);
                Guard(() => UIManager.GetInstance().ShowPanel<BasePanel>(rest));
                break;
            case "hide":
                Guard(() => UIManager.GetInstance().HidePanel(rest));
                break;
            case "mouse":
                // Only "left" (0) and "right" (1) are accepted.
                int mouseButton = Arg(args, 0) == "left" ? 0 : Arg(args, 0) == "right" ? 1 : throw new ArgumentException("mouse left or right");
                Camera camera = Camera.main ?? throw new ArgumentException("no camera");
                // An orthographic camera shows 2 * orthographicSize world units over Screen.height
                // pixels. With size 5 and height 1080, one pixel is about 0.00926 units.
                float unit = 2 * camera.orthographicSize / Screen.height;
                Vector3 centre = camera.transform.position;
                // The command gives world coordinates; this turns them into pixels from the
                // bottom-left. With the camera at x 0, size 5 and width 1920, world x 1 becomes
                // 960 + 108 = 1068.
                Host.Press(mouseButton, new Vector3(Screen.width / 2f + (Number(Arg(args, 1)) - centre.x) / unit,
                    Screen.height / 2f + (Number(Arg(args, 2)) - centre.y) / unit, 0));
                break;
            case "joy":
                Host.JoystickInput = new Vector2(Number(Arg(args, 0)), Number(Arg(args, 1)));
                break;
            case "mobile":
                Host.Mobile = true;
                break;
            case "wait":
                Host.Run(Number(Arg(args, 0)));
                break;
            case "print":
                Print();
                break;
            default:
                throw new ArgumentException("unknown command " + command);
        }
    }

    /// <summary>
    /// index counts from 0, but the message counts from 1.
    /// </summary>
    private static string Arg(string[] args, int index)
    {
        if (index >= args.Length) throw new ArgumentException("missing argument " + (index + 1));
        return args[index];
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses whatever the machine's locale is.
    /// </summary>
    private static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>What a script throws from a player's action is reported as Unity logs it.</summary>
    private static void Guard(Action action)
    {
        // A script's exception goes to Host.Report instead of ending the command.
        try { action(); }
        catch (Exception e) { Host.Report(e); }
    }

    /// <summary>The topmost (last made) active object of that name with a T.</summary>
    private static T Find<T>(string name) where T : Component
    {
        // When several objects share a name, such as btn_Close on several panels, the last one
        // made wins. Inactive objects and objects without a T are skipped.
        GameObject found = Host.Objects.LastOrDefault(obj => obj.name == name && obj.activeInHierarchy && obj.GetComponent<T>() is T);
        if (found == null) throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
        return found.GetComponent<T>();
    }

    /// <summary>A public method the editor would wire to a button, on the active component of that type.</summary>
    private static void Call(string target, string arg)
    {
        // The target must be "Type.Method". Any other number of dots leaves no type and ends in
        // "no method".
        string[] parts = target.Split('.');
        Type type = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[0]) : null;
        // DeclaredOnly: methods that the type only inherits are not found on it.
        MethodInfo method = type?.GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
        if (method == null) throw new ArgumentException("no method " + target);
        // The type is known only at run time, so the generic FindObjectOfType is built by
        // reflection. It finds active objects only.
        object component = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
        if (component == null) throw new ArgumentException("no active " + parts[0]);
        ParameterInfo[] parameters = method.GetParameters();
        // An argument must be given exactly when the method takes one parameter. Methods with two
        // or more parameters cannot be called.
        if (parameters.Length != (arg == null ? 0 : 1)) throw new ArgumentException(target + " takes " + parameters.Length + " argument(s)");
        // Enums parse by name; other types go through Convert with invariant culture.
        object[] values = parameters.Select(p => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, arg)
            : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Guard(() => method.Invoke(component, values));
    }

    /// <summary>The screen and the state the jobs are read from.</summary>
    private static void Print()
    {
        // Only active objects are listed in the lines below.
        GameObject[] active = Host.Objects.Where(obj => obj.activeInHierarchy).ToArray();
        Console.WriteLine("scene {0}, time {1:F2}, timeScale {2}, screen {3}x{4} {5}, errors {6}", SceneManager.GetActiveScene().name,
            Time.timeSinceLevelLoad, Time.timeScale, Screen.width, Screen.height, Screen.fullScreen ? "full screen" : "windowed", Host.Errors);
        AudioManager audio = PersistentSingleton<AudioManager>.Instance;
        // "-" and volume 0 stand for no AudioManager.
        Console.WriteLine("sound {0}, bgm {1} volume {2:F2}, url {3}, quit {4}", Host.LastSound ?? "-",
            audio == null ? "-" : audio.audio_NormalBGM.clip?.name ?? "-", audio == null ? 0 : audio.audio_NormalBGM.volume, Host.LastUrl ?? "-", Host.QuitAsked);
        Console.WriteLine("panels: " + Names(active.Where(obj => obj.GetComponent<BasePanel>() is BasePanel)));
        Console.WriteLine("texts: " + string.Join(", ", active.Select(obj => obj.GetComponent<Text>())
            .Where(text => text != null && text.enabled).Select(text => text.name + " \"" + text.text + "\"")));
        Console.WriteLine("images: " + Names(active.Where(obj => obj.GetComponent<Image>() is Image)));
        Camera camera = Camera.main;
        if (camera != null) Console.WriteLine("camera {0} size {1:F2}", camera.transform.position, camera.orthographicSize);
        GameManager game = UnityEngine.Object.FindObjectOfType<GameManager>();
        if (game != null) PrintSea(game, active);
    }

    private static void PrintSea(GameManager game, GameObject[] active)
    {
        // Fields are read by name through reflection, so private ones print too. Each name must
        // match the declared field exactly.
        Console.WriteLine("game: " + Flags(game, "isSunnyDay", "isLandIsland", "isInIsland", "isDeaprture", "getTuna", "isGiveUpGame", "isEatFish")
            + string.Format(", days {0}, landings {1}, level time {2:F2}/{3}", game.days, game.landIslandCount, game.currentLevelTime, game.maxLeveTime));
        PlayerController player = game.playerController;
        Console.WriteLine("player {0}: weight {1}, hunger {2:F1}, willpower {3:F1}, tuna {4}, {5}", player.transform.position, player.getFishWight,
            player.CurrentHungerValue, player.CurrentWillPowerValue, player.TunaWight, Flags(player, "die", "jsDie"));
        HookController hook = game.hookController;
        Console.WriteLine("hook {0} {1}, {2}", hook.hookState, hook.transform.position, Flags(hook, "isFishHook"));
        Console.WriteLine("fish: " + string.Join(", ", active.Select(obj => obj.GetComponent<FishController>()).Where(fish => fish != null)
            .Select(fish => fish.GetType().Name.Replace("FishController_", "") + " " + fish.transform.position)));
        Console.WriteLine("sharks: " + string.Join(", ", active.Where(obj => obj.GetComponent<SharkController>() is SharkController)
            .Select(shark => shark.name + " " + shark.transform.position)));
        // Sprites whose parent is a fish or shark are left out; those are listed with their owner
        // above.
        Console.WriteLine("sprites: " + Names(active.Where(obj => obj.GetComponent<SpriteRenderer>() is SpriteRenderer
            && !(obj.transform.parent is Transform parent && (parent.GetComponent<FishController>() is FishController || parent.GetComponent<SharkController>() is SharkController)))));
    }

    private static string Names(IEnumerable<GameObject> objects)
    {
        // Instantiate appends "(Clone)". Stripping it prints copies under their prefab's name.
        return string.Join(", ", objects.Select(obj => obj.name.Replace("(Clone)", "")));
    }

    private static string Flags(object target, params string[] names)
    {
        // The field is looked up on the runtime type of target, not on the declared type.
        return string.Join(" ", names.Select(name => name + "=" + Build.Field(target.GetType(), name).GetValue(target)));
    }
}
