// The Unity player's part: registers the scenes and prefabs with the engine stand-in, loads "Logo",
// runs frames and turns typed commands into a player's fingers (see README.md for the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Each Game drives one session: constructing it sets up the engine, the server URL and the first
/// scene, and each Do call runs one command and then frames.
/// </summary>
public class Game
{
    /// <summary>
    /// Commands that reach the end of Do get five frames to act before the next command. The show
    /// command and errors return earlier and run none.
    /// </summary>
    const int FramesAfterCommand = 5;

    /// <summary>
    /// This is set only when no --server is given, and Stop shuts it down.
    /// </summary>
    GameServer server;

    // Settings: --server URL, --prefs FILE, --imsi X, --imei Y.
    public Game(params string[] args)
    {
        var settings = new Dictionary<string, string>();
        // Arguments are read in key-value pairs. A trailing key with no value is dropped, and a
        // repeated key keeps its last value. TrimStart accepts any number of leading dashes.
        for (int i = 0; i + 1 < args.Length; i += 2)
            settings[args[i].TrimStart('-')] = args[i + 1];
        // The engine is reset before the scenes are registered and the first one loaded.
        EngineDriver.Reset();
        string url;
        if (!settings.TryGetValue("server", out url))
        {
            server = new GameServer();
            // With no URL given, a local GameServer is started and the address it returns is used.
            url = server.Start();
        }
        // This must be set before any scene runs, because WebManager reads it at each send.
        InterfaceForServer.url = url;
        string value;
        if (settings.TryGetValue("imsi", out value))
            com.evlero.Common.CommonUtil.imsi = value;
        if (settings.TryGetValue("imei", out value))
            com.evlero.Common.CommonUtil.imei = value;
        if (settings.TryGetValue("prefs", out value))
            EngineDriver.PrefsFile = value;
        Scenes.Register();
        EngineDriver.LoadScene("Logo");
    }

    public bool HasQuit
    {
        get { return Application.isQuitting; }
    }

    public static void Main(string[] args)
    {
        Debug.echo = true;
        var game = new Game(args);
        string line;
        // Reading stops at end of input or once the game has quit, and the server is stopped in
        // both cases.
        while (!game.HasQuit && (line = Console.ReadLine()) != null)
            Console.Write(game.Do(line));
        game.Stop();
    }

    public void Stop()
    {
        if (server != null)
            server.Stop();
    }

    // Carries out one command line and returns what it prints.
    public string Do(string line)
    {
        // The line is split into at most three words, so the last keeps its spaces. For example,
        // "type Name hello world" gives words[2] = "hello world".
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return string.Empty;
        // Commands that need an argument are refused when given alone; key, show and quit take
        // none.
        if (words.Length == 1 && new[] { "tap", "press", "release", "type", "drag", "wait", "tilt", "net" }.Contains(words[0]))
            return words[0] + " needs an argument\n";
        string output = string.Empty;
        GameObject target = null;
        if (words.Length > 1 && (words[0] == "tap" || words[0] == "press" || words[0] == "release" || words[0] == "type"))
        {
            string problem;
            target = Find(words[1], out problem);
            // A failed lookup returns Find's message and runs no frames.
            if (target == null)
                return problem + "\n";
        }
        switch (words[0])
        {
            case "tap":
                if (!UICamera.Tap(target))
                    output = words[1] + " takes no tap\n";
                break;
            case "press":
                // A press that nothing takes reports the same message as a tap.
                if (!UICamera.Press(target, true))
                    output = words[1] + " takes no tap\n";
                break;
            case "release":
                UICamera.Press(target, false);
                break;
            case "type":
                // The text is everything after the object's name, or empty when nothing follows.
                target.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : string.Empty;
                break;
            case "key":
                // Escape is held for exactly one frame and released before the five frames run,
                // whatever follows the word.
                Input.SetKey(KeyCode.Escape, true);
                EngineDriver.Frame(EngineDriver.FrameTime);
                Input.SetKey(KeyCode.Escape, false);
                break;
            case "drag":
                // The whole line is split again, since words holds only three parts. It expects
                // four numbers: x0 y0 x1 y1.
                Drag(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray());
                break;
            case "wait":
                EngineDriver.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                return Show();
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, 0);
                break;
            case "net":
                // Any word other than "on" turns the network off.
                com.mogoomobile.Common.CommonUtil.networkConnected = words[1] == "on";
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                return "unknown command: " + words[0] + "\n";
        }
        EngineDriver.Frames(FramesAfterCommand);
        return output + (HasQuit ? "quit\n" : string.Empty);
    }

    void Drag(float[] p)
    {
        const int steps = 5;
        // The drag is held at six points, both ends included, one frame each, then released at the
        // end. For example, 0 0 100 0 gives x = 0, 20, 40, 60, 80, 100.
        for (int i = 0; i <= steps; i++)
        {
            Input.SetMouse(new Vector3(p[0] + (p[2] - p[0]) * i / steps, p[1] + (p[3] - p[1]) * i / steps, 0), true);
            EngineDriver.Frame(EngineDriver.FrameTime);
        }
        Input.SetMouse(new Vector3(p[2], p[3], 0), false);
    }

    // An object by name, or by the end of its path ("Parent/Name") where a name repeats; active ones first.
    // NAME#N is the Nth of the objects so named (copies of a prefab in a grid).
    static GameObject Find(string name, out string problem)
    {
        problem = null;
        int nth = 0;
        int hash = name.LastIndexOf('#');
        // hash > 0 keeps a leading # in the name. When the text after # is not a number, TryParse
        // leaves nth at 0 and the full name is searched.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth))
            name = name.Substring(0, hash);
        List<GameObject> found = EngineDriver.AllObjects().Where(go => go.name == name || go.Path().EndsWith("/" + name)).ToList();
        List<GameObject> active = found.Where(go => go.activeInHierarchy).ToList();
        // Inactive objects are considered only when no active one matches.
        if (active.Count > 0)
            found = active;
        // An nth past the end falls through to the unique or ambiguous check.
        if (nth > 0 && nth <= found.Count)
            return found[nth - 1];
        if (found.Count == 1)
            return found[0];
        problem = found.Count == 0 ? "no object " + name : name + " is ambiguous: " + string.Join(", ", found.Select(go => go.Path()));
        return null;
    }

    // What the screen shows: open menu and dialog, then each active label, sprite, toggle, slider and button.
    public string Show()
    {
        var text = new StringBuilder();
        if (MenuRootController.instance != null)
            text.Append("menu: " + MenuRootController.instance.currentType() + "\n");
        if (DialogRootController.instance != null)
            text.Append("dialog: " + DialogRootController.instance.CurrentType() + "\n");
        List<GameObject> all = EngineDriver.AllObjects().ToList();
        // Paths of all objects, inactive ones included, decide what ShortName must tell apart.
        List<string> paths = all.Select(g => g.Path()).ToList();
        foreach (GameObject go in all.Where(g => g.activeInHierarchy))
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                // A component matching several of these types prints once, under the first type
                // that matches.
                if (c is UILabel)
                    text.Append("label " + ShortName(go, paths) + ": " + ((UILabel)c).text + "\n");
                else if (c is UISprite)
                    text.Append("sprite " + ShortName(go, paths) + ": " + ((UISprite)c).spriteName + "\n");
                else if (c is UIToggle)
                    text.Append("toggle " + ShortName(go, paths) + ": " + (((UIToggle)c).value ? "on" : "off") + "\n");
                else if (c is UISlider)
                    text.Append("slider " + ShortName(go, paths) + ": " + ((UISlider)c).value.ToString("0.00", CultureInfo.InvariantCulture) + "\n");
                else if (c is UIButton)
                    text.Append("button " + ShortName(go, paths) + ": " + (((UIButton)c).isEnabled ? "enabled" : "disabled") + "\n");
            }
        }
        return text.ToString();
    }

    // The object's name, with as much of its path as makes it unique (or tells copies from the rest).
    static string ShortName(GameObject go, List<string> paths)
    {
        string path = go.Path();
        string name = go.name;
        int cut = path.Length - name.Length;
        // copies counts objects sharing this exact path. Those cannot be told apart, so they stop
        // the widening.
        int copies = paths.Count(p => p == path);
        // The name widens one path segment at a time while more objects match than share the full
        // path. For example, "A/B/Label" beside "C/B/Label" goes Label, then B/Label, then
        // A/B/Label. It also stops at the full path.
        while (cut > 0 && paths.Count(p => p == name || p.EndsWith("/" + name)) > copies)
        {
            cut = path.LastIndexOf('/', cut - 2) + 1;
            name = path.Substring(cut);
        }
        return name;
    }
}
