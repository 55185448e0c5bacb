// The console host: does the engine's part for the scripts. It registers the scene builders, loads
// the first scene and reads one command a line from standard input (see README).
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set only by the Application.quitting handler; the input loop checks it before reading each
    /// line, so a command that makes a script quit stops input once that command returns.
    /// </summary>
    static bool quit;

    public static void Main(string[] args)
    {
        // Builders are registered before any scene is loaded, so the start scene can be built by
        // name.
        Scenes.Register();
        // Both handlers are attached before the first load, so that load already prints its
        // "scene" line and an early quit is seen.
        Application.quitting += () => quit = true;
        SceneManager.sceneLoaded += (scene, mode) => System.Console.WriteLine("scene " + scene.name);
        // The first argument picks the start scene, e.g. "City"; with no arguments the host starts
        // at "Splash".
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Splash");
        Engine.Frame(0);
        string line;
        // The loop ends at end of input, when ReadLine returns null, or once quit is set. Quit is
        // tested first, so no further line is read after quitting.
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            // Runs of spaces count as one separator: "move  Ship 1 2 3" gives five words. A blank
            // line gives no words and is skipped.
            string[] w = line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0) Command(w);
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same under any system locale. A malformed number
    /// throws FormatException, which Command reports as a bad command.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An active object of that name first, else an inactive one.</summary>
    public static GameObject Find(string name)
    {
        // Returns null when neither an active object nor an entry of Engine.objects has the name.
        return GameObject.Find(name) ?? Engine.objects.FirstOrDefault(go => go.name == name);
    }

    /// <summary>
    /// w[0] is the verb and w[1] is usually an object name. Output goes to standard output, and
    /// errors are printed rather than thrown.
    /// </summary>
    public static void Command(string[] w)
    {
        // The lookup runs for every command with a second word, even when that word is a key,
        // number or pref name; the result is simply unused then.
        GameObject go = w.Length > 1 ? Find(w[1]) : null;
        // These five verbs take something other than an object name in w[1], so only the other
        // verbs stop with "no object". A one-word command passes this test with go null and fails
        // later inside the try.
        if (w.Length > 1 && w[0] != "wait" && w[0] != "press" && w[0] != "release" && w[0] != "mouse" && w[0] != "pref" && go == null)
        {
            System.Console.WriteLine("no object " + w[1]);
            return;
        }
        try
        {
            switch (w[0])
            {
                // "wait 2" passes 2 to Engine.Run.
                case "wait": Engine.Run(Number(w[1])); break;
                case "click":
                    // Only the object's own components are searched, in order, and the first whose
                    // type Engine.FindMethod resolves for w[2] supplies the method. Its parameter
                    // types shape the argument built next.
                    MethodInfo method = go.GetComponents().Select(c => Engine.FindMethod(c.GetType(), w[2])).FirstOrDefault(m => m != null);
                    if (method == null) { System.Console.WriteLine("no method " + w[2]); break; }
                    // The argument is null when the command has only three words, e.g. "click
                    // PlayButton OnPlay".
                    go.SendMessage(w[2], Argument(method, w));
                    break;
                case "press": Input.Press(w[1]); break;
                case "release": Input.Release(w[1]); break;
                // Two numbers are required and the last two default to 0: "mouse 10 20" calls
                // SetMouse(10, 20, 0, 0).
                case "mouse": Input.SetMouse(Number(w[1]), Number(w[2]), w.Length > 3 ? Number(w[3]) : 0, w.Length > 4 ? Number(w[4]) : 0); break;
                // Both names must resolve; if the target name does not, the NullReferenceException
                // becomes "bad command".
                case "look": go.transform.LookAt(Find(w[2]).transform.position); break;
                case "move": go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
                case "set": Set(go, w[2], w[3]); break;
                // "show Ship speed" prints "Ship speed = …" through Get; "show Ship" prints the
                // Show summary.
                case "show": System.Console.WriteLine(w.Length > 2 ? w[1] + " " + w[2] + " = " + Get(go, w[2]) : Show(go)); break;
                // Reads the pref as an integer, with no object lookup.
                case "pref": System.Console.WriteLine(w[1] + " = " + PlayerPrefs.GetInt(w[1])); break;
                default: System.Console.WriteLine("unknown command " + w[0]); break;
            }
        }
        catch (System.Exception e) when (e is System.IndexOutOfRangeException || e is System.FormatException || e is System.NullReferenceException || e is System.InvalidCastException)
        {
            System.Console.WriteLine("bad command: " + string.Join(" ", w));
        }
    }

    /// <summary>A button's argument: an object's name or a number; for a sound method, the clips of
    /// the named audio objects.</summary>
    static object Argument(MethodInfo method, string[] w)
    {
        // With three words or fewer there is no argument.
        if (w.Length < 4) return null;
        // Only the first parameter decides the conversion; a parameterless method gives a null
        // type and falls through to the name-or-string case.
        System.Type type = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
        if (type == typeof(AudioClip)) return Find(w[3]).GetComponent<AudioSource>().clip;
        // Every word from w[3] on names an audio object: "click X PlayAll a b" passes the clips of
        // a and b in that order.
        if (type == typeof(AudioClip[])) return w.Skip(3).Select(n => Find(n).GetComponent<AudioSource>().clip).ToArray();
        // The cast to object lets ?? mix a GameObject with a string. "click Menu Load 3" passes
        // the string "3" unless an object named "3" exists.
        return (object)Find(w[3]) ?? w[3];
    }

    /// <summary>
    /// GetComponentsInChildren with true also returns components on inactive children. The filter
    /// then keeps only components sitting on go itself, so every helper here ignores children.
    /// </summary>
    static System.Collections.Generic.IEnumerable<Component> GetComponents(this GameObject go) { return go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go); }

    /// <summary>Sets a field (or property) of the first component of the object that has it.</summary>
    static void Set(GameObject go, string field, string value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // Components are tried in order; the first one with a writable member of that name is
        // changed and the rest are left alone.
        foreach (Component c in go.GetComponents())
        {
            // Each type in the chain is searched with DeclaredOnly, because a plain instance
            // lookup does not return private members declared on a base class.
            for (System.Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, all | BindingFlags.DeclaredOnly);
                // A property is looked up only when this type declares no field of that name.
                PropertyInfo p = f == null ? t.GetProperty(field, all | BindingFlags.DeclaredOnly) : null;
                // A read-only property is skipped, and the search goes on to base types and then
                // to later components.
                if (f == null && (p == null || !p.CanWrite)) continue;
                System.Type type = f != null ? f.FieldType : p.PropertyType;
                // "set Ship speed 2.5" turns "2.5" into a float. A target type that ChangeType
                // cannot convert to, such as Vector3, throws InvalidCastException, which Command
                // reports.
                object v = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                return;
            }
        }
        System.Console.WriteLine("no field " + field);
    }

    /// <summary>
    /// Uses the same base-type walk as Set, but accepts read-only properties. Returns false with
    /// value null when no type in the chain declares the name.
    /// </summary>
    static bool Member(object o, string name, out object value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, all | BindingFlags.DeclaredOnly);
            PropertyInfo p = f == null ? t.GetProperty(name, all | BindingFlags.DeclaredOnly) : null;
            if (f == null && p == null) continue;
            value = f != null ? f.GetValue(o) : p.GetValue(o);
            return true;
        }
        value = null;
        return false;
    }

    /// <summary>A field (or property) of the first component that has it; a dotted path reads on
    /// into the value. An engine object shows as its name.</summary>
    static string Get(GameObject go, string path)
    {
        // "hull.health" reads hull on a component and then health on that value.
        string[] names = path.Split('.');
        foreach (Component c in go.GetComponents())
        {
            object v;
            // Components lacking the first name are skipped, so later components still get a
            // chance.
            if (!Member(c, names[0], out v)) continue;
            // Each further segment is read on the previous value. A null partway stops the walk
            // and prints "null". A missing segment returns "no field" at once, without trying
            // other components.
            for (int i = 1; i < names.Length && v != null; i++) if (!Member(v, names[i], out v)) return "no field " + path;
            // An engine object prints its name. A null, or an object whose bool conversion is
            // false, prints "null".
            if (v == null || v is Object) return (Object)v ? ((Object)v).name : "null";
            // Floats are shown with up to three decimals, e.g. 2.5f gives "2.5" and 1f/3 gives
            // "0.333"; other values use ToString.
            return v is float ? ((float)v).ToString("0.###", CultureInfo.InvariantCulture) : v + "";
        }
        return "no field " + path;
    }

    /// <summary>Active state, position, text, fill, animator flags, audio, turn, line, mesh vertices,
    /// minimap items, GUI labels, last one-shot and button state of an object, with its children's animator
    /// flags and particles.</summary>
    public static string Show(GameObject go)
    {
        string s = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Animator anim = go.GetComponent<Animator>();
        AudioSource audio = go.GetComponent<AudioSource>();
        MeshFilter mesh = go.GetComponent<MeshFilter>();
        bl_MiniMap map = go.GetComponent<bl_MiniMap>();
        if (text != null) s += " text \"" + text.text + "\"";
        // The fill is shown with three decimals, with " hidden" added when the Image is disabled.
        if (image != null) s += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + (image.enabled ? "" : " hidden");
        // Speed is appended only when it differs from 1.
        if (anim != null) s += " flags [" + string.Join(",", anim.setFlags) + "]" + (anim.speed != 1 ? " speed " + anim.speed.ToString(CultureInfo.InvariantCulture) : "");
        if (audio != null) s += " audio " + (audio.enabled ? "" : "off ") + (audio.isPlaying ? "playing" : "stopped");
        if (mesh != null && mesh.mesh != null) s += " mesh [" + string.Join(", ", mesh.mesh.vertices) + "]";
        if (map != null) s += " items [" + string.Join(", ", map.items.Select(i => i.Position)) + "]" + (map.hitEffect ? " hit effect" : "");
        // Rotation is shown only when some Euler angle is non-zero.
        if (go.transform.eulerAngles != Vector3.zero) s += " turned " + go.transform.eulerAngles;
        LineRenderer line = go.GetComponent<LineRenderer>();
        // Only the first two line positions are printed.
        if (line != null) s += " line " + line.GetPosition(0) + " to " + line.GetPosition(1);
        // Only direct children are inspected, not deeper descendants.
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            Animator childAnim = child.GetComponent<Animator>();
            ParticleSystem particles = child.GetComponent<ParticleSystem>();
            if (childAnim != null) s += ", " + child.name + " flags [" + string.Join(",", childAnim.setFlags) + "]";
            if (particles != null) s += ", " + child.name + (particles.enableEmission ? " emitting" : " not emitting");
        }
        // GUI.labels is read statically, so the labels printed are whatever it holds, not only
        // those drawn by this object.
        if (go.GetComponents().Any(c => Engine.FindMethod(c.GetType(), "OnGUI") != null)) s += " gui [" + string.Join(", ", GUI.labels) + "]";
        // The pitch printed is the AudioSource's current pitch.
        if (audio != null && audio.lastOneShot != null) s += " one-shot " + audio.lastOneShot.name + " pitch " + audio.pitch.ToString("0.###", CultureInfo.InvariantCulture);
        Button button = go.GetComponent<Button>();
        if (button != null) s += button.interactable ? " interactable" : " not interactable";
        return s;
    }
}
