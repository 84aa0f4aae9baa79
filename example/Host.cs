// The commands that play Unity's part: frames, input, UI presses, contacts, and what the screen
// and the inspector would show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text commands in place of Unity's player loop and input devices. Exec
/// splits a line into words, echoes it, and dispatches on the first word. Time passes only when a
/// command runs frames through Engine.Frame, so input set by hold, tilt or swipe reaches scripts
/// only on the frames that follow. Find resolves object specs for send, swipe, contacts and
/// inspect. Send and Convert call a component method by reflection, as a UI event would. Show and
/// Inspect print what the screen and the inspector would hold, with Format rendering each value.
/// </summary>
public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Exec(string line)
    {
        // Words are split on spaces only and empty entries are dropped, so repeated spaces do no
        // harm; a blank line or one starting with # is skipped without an echo.
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        Console.WriteLine("> " + line.Trim());
        try
        {
            switch (w[0])
            {
                case "frames": Frames(int.Parse(w[1], Inv)); break;
                // Seconds convert at 60 frames each and are rounded: "seconds 1.5" runs 90 frames,
                // and "seconds 0.01" gives 0.6, which rounds to 1 frame.
                case "seconds": Frames((int)Math.Round(float.Parse(w[1], Inv) * 60)); break;
                // The key is down for exactly one frame, and one more frame runs after the release
                // so scripts also see it come up.
                case "key":
                    Input.Press(Key(w[1])); Frames(1);
                    Input.Release(Key(w[1])); Frames(1);
                    break;
                case "hold": Input.Press(Key(w[1])); break;
                case "release": Input.Release(Key(w[1])); break;
                // Only the x axis is set; y and z become 0.
                case "tilt": Input.acceleration = new Vector3(float.Parse(w[1], Inv), 0, 0); break;
                // Every word after the method name is joined back with single spaces into one
                // argument, so "send X M a b" passes "a b"; with no third word the method is
                // called with no argument.
                case "send": Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null); break;
                case "swipe": Swipe(Find(w[1]), float.Parse(w[2], Inv)); break;
                case "trigger": Contact(w[1], w[2], "OnTriggerEnter"); break;
                case "leave": Contact(w[1], w[2], "OnTriggerExit"); break;
                case "collide": Contact(w[1], w[2], "OnCollisionEnter"); break;
                case "show": Show(); break;
                case "inspect": Inspect(Find(w[1])); break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is HostError || e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("command failed: " + e.Message);
        }
    }

    class HostError : Exception { public HostError(string m) : base(m) { } }

    /// <summary>
    /// Names match KeyCode case-insensitively, so "space" and "Space" are the same key.
    /// </summary>
    static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

    static void Frames(int n)
    {
        // The loop stops early once the game quits, so a long frames command ends with the game.
        for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>NAME, TAG#NAME, or a path parent/child; an active object first.</summary>
    public static GameObject Find(string spec)
    {
        // With no '#', IndexOf returns -1, so tag stays null and the substring from 0 is the whole
        // spec; "TAG#a/b" gives tag TAG and the path [a, b].
        string tag = spec.Contains("#") ? spec.Substring(0, spec.IndexOf('#')) : null;
        string[] path = spec.Substring(spec.IndexOf('#') + 1).Split('/');
        // The last segment must be the object's own name and the earlier ones its ancestors in
        // order; the path need not reach the root, so "Hud/Coins" matches a Coins under any Hud.
        List<GameObject> found = Engine.Live().Where(g => (tag == null || g.tag == tag) && Matches(g.transform, path, path.Length - 1)).ToList();
        // An active match wins, but an inactive one is still returned when nothing active matches,
        // so hidden menus can be inspected.
        GameObject go = found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
        if (go == null) throw new HostError("no object " + spec);
        return go;
    }

    static bool Matches(Transform t, string[] path, int i)
    {
        // Segments are consumed from i down to 0 while climbing parents; i below zero means every
        // segment matched, and a null parent before that means no match.
        return i < 0 || (t != null && t.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1)));
    }

    static string Path(GameObject go)
    {
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>What a UI button's OnClick, or a pointer down/up, does: the method called with ARG.</summary>
    static void Send(GameObject go, string method, string arg)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            // Candidates must have exactly one parameter when an argument is given and none
            // otherwise. OrderBy puts false before true, so string overloads come last and "5"
            // reaches an int, float or bool overload first.
            IEnumerable<MethodInfo> candidates = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))
                .OrderBy(m => arg != null && m.GetParameters()[0].ParameterType == typeof(string));
            foreach (MethodInfo m in candidates)
            {
                object value = null;
                // An argument that does not convert skips this overload, then the next component
                // is tried; the error is thrown only when nothing fits.
                if (arg != null && !Convert(arg, m.GetParameters()[0].ParameterType, out value)) continue;
                // An exception inside the called method is logged like a script error instead of
                // failing the command, and the first invocation ends the search, so one method
                // runs at most.
                try { m.Invoke(c, arg == null ? null : new[] { value }); }
                catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
                return;
            }
        }
        throw new HostError("no method " + method + (arg == null ? "()" : "(" + arg + ")") + " on " + go.name);
    }

    static bool Convert(string arg, Type type, out object value)
    {
        value = null;
        // "@SPEC" names an object by Find's rules. A GameObject parameter gets the object and a
        // Component parameter gets its component of that type; any other type, or a missing
        // component, counts as not converted.
        if (arg.StartsWith("@"))
        {
            GameObject target = Find(arg.Substring(1));
            value = type == typeof(GameObject) ? target : typeof(Component).IsAssignableFrom(type) ? (object)target.GetComponent(type) : null;
            return value != null;
        }
        // Plain text converts only to int, float, bool or string, so an overload taking anything
        // else is skipped.
        if (type == typeof(int) && int.TryParse(arg, NumberStyles.Integer, Inv, out int i)) value = i;
        else if (type == typeof(float) && float.TryParse(arg, NumberStyles.Float, Inv, out float f)) value = f;
        else if (type == typeof(bool) && bool.TryParse(arg, out bool b)) value = b;
        else if (type == typeof(string)) value = arg;
        return value != null;
    }

    /// <summary>A mouse drag of dx pixels across the middle of the screen, over ten frames.</summary>
    static void Swipe(GameObject go, float dx)
    {
        // Only the object's activity is checked; the drag itself starts at the screen centre, not
        // at the object.
        if (!go.activeInHierarchy) throw new HostError(go.name + " is not active");
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.Press(KeyCode.Mouse0);
        Frames(1);
        // The press gets a frame of its own, then each of ten moves of dx/10 gets one: with dx =
        // -300 the pointer moves 30 pixels left per frame and ends 300 left of centre.
        for (int i = 0; i < 10; i++)
        {
            Input.mousePosition += new Vector3(dx / 10, 0, 0);
            Frames(1);
        }
        Input.Release(KeyCode.Mouse0);
        Frames(1);
    }

    /// <summary>A contact as the physics engine reports it, to both objects' scripts.</summary>
    static void Contact(string a, string b, string message)
    {
        GameObject first = Find(a), second = Find(b);
        Collider ca = first.GetComponent<Collider>(), cb = second.GetComponent<Collider>();
        if (ca == null || cb == null) throw new HostError("a contact needs a collider on both objects");
        bool collision = message == "OnCollisionEnter";
        // Each object receives the other's collider, wrapped in a Collision for collide and bare
        // for trigger or leave; DontRequireReceiver lets an object with no handler pass quietly.
        first.SendMessage(message, collision ? (object)new Collision(cb) : cb, SendMessageOptions.DontRequireReceiver);
        second.SendMessage(message, collision ? (object)new Collision(ca) : ca, SendMessageOptions.DontRequireReceiver);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevel + " " + Engine.SceneName(Application.loadedLevel) +
                          ", frame " + Engine.frameCount + ", time " + Time.time.ToString("F2", Inv) + ", timeScale " + Time.timeScale.ToString(Inv));
        // Only objects active in the hierarchy are listed, so texts and toggles under hidden menus
        // do not appear.
        List<GameObject> live = Engine.Live().Where(g => g.activeInHierarchy).ToList();
        foreach (GameObject go in live)
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text t) Console.WriteLine("  Text " + Path(go) + " = \"" + t.text + "\"");
                if (c is Image i) Console.WriteLine("  Image " + Path(go) + " fill " + i.fillAmount.ToString("F2", Inv));
                if (c is Toggle o) Console.WriteLine("  Toggle " + Path(go) + " " + (o.isOn ? "on" : "off"));
            }
        // Only root objects are named, each with its tag in brackets unless the tag is Untagged.
        Console.WriteLine("  objects: " + string.Join(", ", live.Where(g => g.transform.parent == null).Select(g => g.name + (g.tag == "Untagged" ? "" : " [" + g.tag + "]"))));
        Console.WriteLine("  prefs: " + string.Join("; ", PlayerPrefs.Lines()));
    }

    static void Inspect(GameObject go)
    {
        // activeSelf and activeInHierarchy differ when the object itself is on but a parent is
        // off.
        Console.WriteLine(Path(go) + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + " active " + go.activeSelf + ", in hierarchy " + go.activeInHierarchy);
        Console.WriteLine("  position " + go.transform.position + ", rotation " + go.transform.rotation.eulerAngles + ", scale " + go.transform.localScale);
        // The first component, the Transform in Unity, is skipped because its values are on the
        // line above.
        foreach (Component c in go.GetComponents<Component>().Skip(1))
        {
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
            // Walks from the component's own class up through its base classes and stops at the
            // engine's base types, so each level's declared public fields and writable properties
            // print once, most derived class first.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.CanWrite))
                    Console.WriteLine("    " + p.Name + " = " + Format(p.GetValue(c)));
            }
        }
    }

    static string Format(object v)
    {
        // Material is tested before the general Object case, so it prints its name together with
        // its render queue.
        if (v is Material m) return m.name + " (queue " + m.renderQueue + ")";
        // The engine object's bool conversion makes a destroyed or empty reference print as null.
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        if (v == null) return "null";
        // Strings are tested before IEnumerable, and dictionaries before other collections, so a
        // string prints quoted rather than as characters, and a dictionary prints as key: value
        // pairs.
        if (v is string s) return "\"" + s + "\"";
        if (v is float f) return f.ToString(Inv);
        if (v is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k]))) + "}";
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        return v.ToString();
    }
}
