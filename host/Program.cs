// The start: plays the engine's part from typed commands, one a line, from "Menu" on a 1280x800
// screen at 30 frames a second. Usage: Host [--prefs FILE]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each object's local position at the moment its scene finished loading, keyed by transform.
    /// Show prints an object's position only when the object is missing from this table or has
    /// moved, so objects made later, such as arrows, always show theirs.
    /// </summary>
    static readonly Dictionary<Transform, Vector3> placed = new Dictionary<Transform, Vector3>();

    public static void Main(string[] args)
    {
        var prefs = "playerprefs.txt";
        // Flags are read in pairs, so a trailing "--prefs" with no file after it is ignored. If
        // the flag is given twice, the last one wins.
        for (var i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs") prefs = args[i + 1];
        // Subscribed before Boot, which itself loads Menu, so the first scene can be recorded too.
        // Each load clears the table and rebuilds it from the objects present.
        Engine.OnSceneLoaded += () => { placed.Clear(); foreach (var o in Engine.Objects) placed[o.transform] = o.transform.localPosition; };
        Scenes.Boot(prefs);
        string line;
        // The session ends at end of input, on a "quit" command, or once Engine.quit is set.
        while (!Engine.quit && (line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>Runs one command; false once it is "quit".</summary>
    public static bool Run(string line)
    {
        // Runs of spaces count as one. An empty line, or one starting with "#", is a comment and
        // keeps the session going.
        var w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        switch (w[0])
        {
            case "wait":
                // Seconds become frames at 30 a second, rounded: "wait 0.5" steps 15 frames and
                // "wait 0.01" steps none. It stops early if the game quits.
                for (var n = (int)Math.Round(Number(w[1]) * 30); n > 0 && !Engine.quit; n--) Engine.Step();
                break;
            case "call": Call(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Step(); break;
            case "mouse":
                // Any word other than "down" releases. Without both coordinates the pointer stays
                // where it was. Each input command steps one frame so the game can see it.
                Input.SetMouse(w[1] == "down", w.Length > 3 ? new Vector3(Number(w[2]), Number(w[3]), 0) : Input.mousePosition);
                Engine.Step();
                break;
            case "finger":
                Input.SetFinger(w[1] == "down", w.Length > 3 ? new Vector3(Number(w[2]), Number(w[3]), 0) : Input.fingerPosition);
                Engine.Step();
                break;
            case "aim": Input.Move(Number(w[1]), Number(w[2])); Engine.Step(); break;
            case "hit": Hit(line.Substring(line.IndexOf(' ') + 1).Trim()); break;
            case "show": Show(); break;
            case "prefs":
                foreach (var p in PlayerPrefs.All) Engine.Log(p.Key + " = " + p.Value);
                break;
            case "quit": return false;
            default: Engine.Log("unknown command: " + w[0]); break;
        }
        return !Engine.quit;
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>A button's click: the public method of the active component of that type.</summary>
    static void Call(string type, string method, string arg)
    {
        // The first match in Engine.Objects order among objects active in the hierarchy, compared
        // by the class's short name.
        var target = Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == type);
        int number;
        var isInt = int.TryParse(arg, out number);
        // Candidates share the name and take no parameter when there is no argument, or one when
        // there is. Sorting on a bool puts false first, so an overload whose int-ness agrees with
        // the argument wins: "call LevelSelection OnLevelSelect 3" picks the int overload. With no
        // argument the test stops at arg != null, so parameterless methods are never indexed.
        var m = target == null ? null : target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .Where(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1))
            .OrderBy(x => arg != null && (x.GetParameters()[0].ParameterType == typeof(int)) != isInt).FirstOrDefault();
        if (m == null) { Engine.Log("no active " + type + "." + method); return; }
        // A numeric word goes in as an int only to an int parameter; otherwise the word is passed
        // as a string.
        try { m.Invoke(target, arg == null ? new object[0] : new object[] { isInt && m.GetParameters()[0].ParameterType == typeof(int) ? (object)number : arg }); }
        catch (TargetInvocationException e) { Engine.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
    }

    /// <summary>The physics engine's part: the newest arrow, started, meets the named object.</summary>
    static void Hit(string name)
    {
        // Unity's implicit bool on the component selects objects carrying ArrowHandler; the last
        // such object is taken as the newest arrow.
        var arrow = Engine.Objects.LastOrDefault(o => o.GetComponent<ArrowHandler>());
        var other = GameObject.Find(name);
        if (!arrow || !other) { Engine.Log("nothing to hit: " + name); return; }
        Engine.Begin(arrow);
        arrow.transform.position = other.transform.position;
        var collider = other.GetComponent<Collider>();
        // A trigger target gets OnTriggerEnter with the arrow's collider, and the arrow gets the
        // target's. Otherwise both get OnCollisionEnter with a Collision naming the other object
        // and using the target's position as the contact point. DontRequireReceiver makes an
        // object with no handler a silent no-op.
        if (collider && collider.isTrigger)
        {
            other.SendMessage("OnTriggerEnter", arrow.GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
            arrow.SendMessage("OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            var point = other.transform.position;
            other.SendMessage("OnCollisionEnter", new Collision(arrow, point), SendMessageOptions.DontRequireReceiver);
            arrow.SendMessage("OnCollisionEnter", new Collision(other, point), SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>The scene as a player sees it: active objects with what they show.</summary>
    static void Show()
    {
        Engine.Log(string.Format(CultureInfo.InvariantCulture, "scene {0}, time {1:F2}, timeScale {2:F2}, volume {3}",
            Engine.sceneName, Time.time, Time.timeScale, AudioListener.volume));
        foreach (var o in Engine.Objects.Where(o => o.transform.parent == null)) Show(o, "");
    }

    static void Show(GameObject o, string indent)
    {
        // An object that is itself inactive is skipped along with its whole subtree.
        if (!o.activeSelf) return;
        var bits = new List<string>();
        foreach (var c in o.GetComponents<Component>())
        {
            // Colour is printed only when not white, fill only below 1, and animator state only
            // when not Idle, so an untouched object prints little.
            if (c is Text text) bits.Add("text \"" + text.text + "\"" + (text.color == Color.white ? "" : " " + text.color));
            if (c is Image image) bits.Add("image " + (image.sprite ? image.sprite.name : "") + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("F2") : ""));
            if (c is Animator animator && animator.lastTrigger != null) bits.Add("animator " + animator.lastTrigger);
            if (c is Animator state && state.state != "Idle") bits.Add("state " + state.state);
            if (c is Renderer renderer && renderer.enabled) bits.Add("shown" + (renderer.color.a < 1 ? " alpha " + renderer.color.a.ToString("F2") : ""));
            if (c is Camera camera && camera.enabled) bits.Add("camera");
            if (c is GUITexture texture) bits.Add("texture " + texture.pixelInset + " " + texture.color);
            if (c is ButtonMe button) bits.Add("hold " + button.leftButtonVal.ToString("F2"));
        }
        Vector3 start;
        if (!placed.TryGetValue(o.transform, out start) || start != o.transform.localPosition) bits.Add("at " + o.transform.localPosition);
        Engine.Log(indent + o.name + (bits.Count > 0 ? ": " + string.Join(", ", bits) : ""));
        foreach (Transform child in o.transform) Show(child.gameObject, indent + "  ");
    }
}
