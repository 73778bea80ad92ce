using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using DC;

/// <summary>
/// The Unity player's part: loads the first scene, steps frames, and passes on the player's
/// button presses, taps and drags read from standard input, one command a line:
///   press &lt;Script|objectName&gt;.&lt;Method&gt; [arg]   tap &lt;x&gt; &lt;y&gt;   tap &lt;objectName&gt;
///   drag &lt;object&gt; &lt;target&gt;   wait &lt;seconds&gt;   show   quit
/// Options: --seed N (or GAME_SEED) seeds UnityEngine.Random; saves go to GAME_SAVE_DIR's folder.
/// </summary>
public static class Program
{
    /// <summary>
    /// Half a second of play after each acting command. At EngineLoop.Run's default step of 1/30 s
    /// this is 15 frames, so calls deferred to the next frame get to run.
    /// </summary>
    const float Settle = 0.5f;
    /// <summary>
    /// How many entries of EngineLoop.Errors are already printed, so that each exception is
    /// reported once.
    /// </summary>
    static int errorsShown;

    public static int Main(string[] args)
    {
        int at = Array.IndexOf(args, "--seed");
        // A --seed with no value after it falls back to GAME_SEED. A seed that is not an integer
        // makes int.Parse throw before any scene loads.
        string seed = at >= 0 && at + 1 < args.Length ? args[at + 1] : Environment.GetEnvironmentVariable("GAME_SEED");
        if (!string.IsNullOrEmpty(seed)) UnityEngine.Random.InitState(int.Parse(seed, CultureInfo.InvariantCulture));

        Scenes.Register();
        Scenes.Start();
        bool up = Scenes.WaitMainPage();
        EngineLoop.Run(Settle);
        ReportErrors();
        if (!up)
        {
            Console.WriteLine("MainPage did not start.");
            return 1;
        }
        Console.WriteLine("MainPage is up (frame " + EngineLoop.Frame + ").");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // The trimmed line is not empty, so w always has a first word.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w[0] == "quit") break;
            // Cleared before every command, so the sounds line lists only what this command
            // played.
            AudioController.Played.Clear();
            switch (w[0])
            {
                case "show": Show(); break;
                case "wait":
                    // Invariant culture, so "0.5" means half a second in any locale. wait adds no
                    // settling time of its own.
                    if (w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) EngineLoop.Run(s);
                    else Console.WriteLine("usage: wait <seconds>");
                    break;
                case "press": Press(w); EngineLoop.Run(Settle); break;
                case "tap": Tap(w); EngineLoop.Run(Settle); break;
                case "drag": Drag(w); EngineLoop.Run(Settle); break;
                default: Console.WriteLine("commands: press <Script>.<Method> [arg], tap <x> <y>, tap <object>, drag <object> <target>, wait <seconds>, show, quit"); break;
            }
            if (AudioController.Played.Count > 0) Console.WriteLine("  sounds: " + string.Join(" ", AudioController.Played));
            Status();
            ReportErrors();
        }
        return 0;
    }

    // ---- press: a UI button calling a public method of a script ----

    static void Press(string[] w)
    {
        // The last dot splits, so an object name may itself contain dots. A missing dot or an
        // empty name before it gives the usage line.
        int dot = w.Length < 2 ? -1 : w[1].LastIndexOf('.');
        if (dot <= 0 || w.Length > 3)
        {
            Console.WriteLine("usage: press <Script>.<Method> [arg] or press <objectName>.<Method> [arg]");
            return;
        }
        string target = w[1].Substring(0, dot), method = w[1].Substring(dot + 1);
        string arg = w.Length == 3 ? w[2] : null;
        Component comp;

        // A script type of that name wins over an object of the same name.
        Type type = ScriptType(target);
        if (type != null)
        {
            List<Component> all = EngineLoop.AllObjects.SelectMany(Components).Where(type.IsInstanceOfType).ToList();
            if (all.Count == 0)
            {
                Console.WriteLine("no object carries " + type.Name);
                return;
            }
            // A button bound to one argument is looked up before one bound to the method alone.
            if (Scenes.ButtonHosts.TryGetValue(type.Name + "." + method + " " + arg, out GameObject[] hosts)
                || Scenes.ButtonHosts.TryGetValue(type.Name + "." + method, out hosts))
            {
                // A button placed outside the script's object: it works while it is shown.
                if (!hosts.Any(h => h != null && h.activeInHierarchy))
                {
                    Console.WriteLine("refused: the " + type.Name + "." + method + " button is not shown");
                    return;
                }
                // The shown button is the only gate here. The first carrier in creation order is
                // called even if its own object is inactive.
                comp = all[0];
            }
            else
            {
                List<Component> active = all.Where(c => c.gameObject.activeInHierarchy).ToList();
                if (active.Count == 0)
                {
                    Console.WriteLine("refused: " + type.Name + " is not active (" + string.Join(", ", all.Select(c => c.gameObject.name)) + ")");
                    return;
                }
                if (active.Count > 1)
                {
                    Console.WriteLine("several active objects carry " + type.Name + ": " + string.Join(", ", active.Select(c => c.gameObject.name))
                        + "; name one: press <objectName>." + method);
                    return;
                }
                comp = active[0];
            }
        }
        else
        {
            List<GameObject> named = EngineLoop.AllObjects.Where(go => go.name == target).ToList();
            if (named.Count == 0)
            {
                Console.WriteLine("no script or object named " + target);
                return;
            }
            GameObject go = named.FirstOrDefault(g => g.activeInHierarchy);
            if (go == null)
            {
                Console.WriteLine("refused: " + target + " is not active");
                return;
            }
            // This takes the first component with a public method of that name, whatever its
            // parameters. Call checks the argument count afterwards.
            comp = Components(go).FirstOrDefault(c => c.GetType().GetMethods().Any(m => m.Name == method));
            if (comp == null)
            {
                Console.WriteLine(target + " has no script with a method " + method);
                return;
            }
        }
        Call(comp, method, arg);
    }

    static Type ScriptType(string name)
    {
        // Game scripts are searched before engine types, and only the short name is compared, so
        // the first match wins.
        foreach (Assembly a in new[] { typeof(DCManager).Assembly, typeof(GameObject).Assembly })
            foreach (Type t in a.GetTypes())
                if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
        return null;
    }

    static void Call(Component comp, string method, string arg)
    {
        int n = arg == null ? 0 : 1;
        // Overloads are told apart only by parameter count: zero without an argument, one with it.
        MethodInfo m = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == n);
        if (m == null)
        {
            Console.WriteLine(comp.GetType().Name + " has no public method " + method + " taking " + n + " argument(s)");
            return;
        }
        object[] args = null;
        if (n == 1)
        {
            Type pt = m.GetParameters()[0].ParameterType;
            try
            {
                // Enum names are read ignoring case. Other types go through Convert.ChangeType, so
                // "3" becomes an int and "true" a bool.
                args = new[] { pt.IsEnum ? Enum.Parse(pt, arg, true) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) };
            }
            catch (Exception)
            {
                Console.WriteLine("cannot read '" + arg + "' as " + pt.Name);
                return;
            }
        }
        Guard(comp.GetType().Name + "." + method, () => m.Invoke(comp, args));
    }

    // ---- tap: OnMouseDown on a grid tile or a named object ----

    static void Tap(string[] w)
    {
        // Grid coordinates are 1-based: "tap 1 1" hits o_GameTiles[0, 0]. Three words that are not
        // both integers fall through to the usage line.
        if (w.Length == 3 && int.TryParse(w[1], out int x) && int.TryParse(w[2], out int y))
        {
            DCManager dcm = UnityEngine.Object.FindObjectOfType<DCManager>();
            if (dcm == null || dcm.myState != gameState.Game)
            {
                Console.WriteLine("refused: no run going on");
                return;
            }
            if (x < 1 || x > 7 || y < 1 || y > 24 || dcm.o_GameTiles[x - 1, y - 1] == null)
            {
                Console.WriteLine("no tile at " + x + "," + y + " (x 1..7, y 1..24)");
                return;
            }
            dcm.o_GameTiles[x - 1, y - 1].SendMessage("OnMouseDown");
        }
        else if (w.Length == 2)
        {
            GameObject go = ActiveNamed(w[1]);
            if (go != null) go.SendMessage("OnMouseDown");
        }
        else Console.WriteLine("usage: tap <x> <y> or tap <objectName>");
    }

    // ---- drag: begin, drag, drop on the target (or its first parent taking drops), end ----

    static void Drag(string[] w)
    {
        if (w.Length != 3)
        {
            Console.WriteLine("usage: drag <object> <target>");
            return;
        }
        GameObject src = ActiveNamed(w[1]), dst = ActiveNamed(w[2]);
        if (src == null || dst == null) return;
        // One event object serves all four phases, so what a begin-drag handler stores in it is
        // seen at the drop and at the end.
        PointerEventData data = new PointerEventData();
        foreach (IBeginDragHandler h in Components(src).OfType<IBeginDragHandler>().ToList()) Guard("OnBeginDrag", () => h.OnBeginDrag(data));
        // Handlers that read the mouse see the target's position. It is not put back afterwards.
        Input.mousePosition = dst.transform.position;
        foreach (IDragHandler h in Components(src).OfType<IDragHandler>().ToList()) Guard("OnDrag", () => h.OnDrag(data));
        Guard("OnDrop", () => ExecuteEvents.ExecuteHierarchy<IDropHandler>(dst, data, (h, d) => h.OnDrop((PointerEventData)d)));
        foreach (IEndDragHandler h in Components(src).OfType<IEndDragHandler>().ToList()) Guard("OnEndDrag", () => h.OnEndDrag(data));
    }

    // ---- show: the texts a player sees and, during a run, the grid ----

    static void Show()
    {
        foreach (GameObject go in EngineLoop.AllObjects)
        {
            if (!go.activeInHierarchy) continue;
            foreach (TMP_Text t in Components(go).OfType<TMP_Text>())
                if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("  " + go.name + ": " + t.text.Replace("\n", "\\n"));
        }

        DCManager dcm = UnityEngine.Object.FindObjectOfType<DCManager>();
        if (dcm == null || dcm.myState != gameState.Game) return;
        Console.WriteLine("      1234567");
        for (int y = 0; y < 24; y++)
        {
            char[] row = new char[7];
            for (int x = 0; x < 7; x++)
                row[x] = x + 1 == dcm.player.playerPosX && y + 1 == dcm.player.playerPosY ? '@' : Letter(dcm.o_GameTiles[x, y]);
            // Rows print as "01".."24" after six leading characters, which lines the cells up
            // under the "1234567" header.
            Console.WriteLine("  " + (y + 1).ToString("00") + "  " + new string(row));
        }
        Console.WriteLine("  depth " + global::Main.Depth + " m, weapon " + global::Main.TempWeapon + ", shield " + global::Main.TempShield);
    }

    static char Letter(GameObject tile)
    {
        Tile t = tile == null ? null : tile.GetComponent<Tile>();
        if (t == null) return ' ';
        if (t.covered) return '?';
        switch (t.myType)
        {
            case typeTile.Empty: return '.';
            case typeTile.Wood: return 'W';
            case typeTile.Hard: return '#';
            case typeTile.Mob: return 'B';
            case typeTile.Mineral:
                Mineral m = tile.GetComponent<Mineral>();
                // The mineral's enum value indexes the string, so it must stay below the string's
                // length.
                return m == null ? 'R' : "Ricsgm"[(int)m.myMineral];
            case typeTile.Item:
                Pickup p = tile.GetComponent<Pickup>();
                if (p == null) return '*';
                // Panel number 3 shows as '3'. Other pickups index the string by their enum value.
                return p.myPickup == typePickup.Panel ? (char)('0' + p.myPanel) : "ATXYZ"[(int)p.myPickup];
        }
        return '*';
    }

    // One line after each command: the screen shown and the player's counts.
    static void Status()
    {
        DCManager dcm = UnityEngine.Object.FindObjectOfType<DCManager>();
        if (dcm == null) return;
        Console.WriteLine("  [" + dcm.myState + "] gold " + global::Main.TotalCash + ", lives " + global::Main.Life + ", weapon "
            + global::Main.TempWeapon + ", shield " + global::Main.TempShield + (dcm.myState == gameState.Game ? ", depth " + global::Main.Depth + " m" : ""));
    }

    // ---- helpers ----

    // The components of an object, without the lenient placeholders' GetComponent adding any.
    static IEnumerable<Component> Components(GameObject go)
    {
        return go.GetComponents<Component>();
    }

    static GameObject ActiveNamed(string name)
    {
        List<GameObject> named = EngineLoop.AllObjects.Where(go => go.name == name).ToList();
        GameObject found = named.FirstOrDefault(go => go.activeInHierarchy);
        if (found == null) Console.WriteLine(named.Count == 0 ? "no object named " + name : "refused: " + name + " is not active");
        return found;
    }

    static void Guard(string what, Action a)
    {
        try
        {
            a();
        }
        catch (Exception e)
        {
            // Methods called by reflection wrap what they throw; the inner exception is the game's
            // own.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Console.WriteLine("! exception in " + what + ": " + e.GetType().Name + ": " + e.Message);
            foreach (string l in (e.StackTrace ?? "").Split('\n').Take(4)) Console.WriteLine("!   " + l.Trim());
        }
    }

    // Exceptions the game's code threw inside a frame or a message (the engine logs and goes on).
    static void ReportErrors()
    {
        // errorsShown only moves forward, so a later call prints just the exceptions added since.
        for (; errorsShown < EngineLoop.Errors.Count; errorsShown++)
        {
            Exception e = EngineLoop.Errors[errorsShown];
            Console.WriteLine("! exception: " + e.GetType().Name + ": " + e.Message);
            foreach (string l in (e.StackTrace ?? "").Split('\n').Take(4)) Console.WriteLine("!   " + l.Trim());
        }
    }
}
