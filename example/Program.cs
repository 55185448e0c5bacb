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
    static bool quit;

    public static void Main(string[] args)
    {
        Scenes.Register();
        Application.quitting += () => quit = true;
        SceneManager.sceneLoaded += (scene, mode) => System.Console.WriteLine("scene " + scene.name);
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Splash");
        Engine.Frame(0);
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            string[] w = line.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (w.Length > 0) Command(w);
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>An active object of that name first, else an inactive one.</summary>
    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? Engine.objects.FirstOrDefault(go => go.name == name);
    }

    public static void Command(string[] w)
    {
        GameObject go = w.Length > 1 ? Find(w[1]) : null;
        if (w.Length > 1 && w[0] != "wait" && w[0] != "press" && w[0] != "release" && w[0] != "mouse" && w[0] != "pref" && go == null)
        {
            System.Console.WriteLine("no object " + w[1]);
            return;
        }
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(Number(w[1])); break;
                case "click":
                    MethodInfo method = go.GetComponents().Select(c => Engine.FindMethod(c.GetType(), w[2])).FirstOrDefault(m => m != null);
                    if (method == null) { System.Console.WriteLine("no method " + w[2]); break; }
                    go.SendMessage(w[2], Argument(method, w));
                    break;
                case "press": Input.Press(w[1]); break;
                case "release": Input.Release(w[1]); break;
                case "mouse": Input.SetMouse(Number(w[1]), Number(w[2]), w.Length > 3 ? Number(w[3]) : 0, w.Length > 4 ? Number(w[4]) : 0); break;
                case "look": go.transform.LookAt(Find(w[2]).transform.position); break;
                case "move": go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
                case "set": Set(go, w[2], w[3]); break;
                case "show": System.Console.WriteLine(Show(go)); break;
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
        if (w.Length < 4) return null;
        System.Type type = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
        if (type == typeof(AudioClip)) return Find(w[3]).GetComponent<AudioSource>().clip;
        if (type == typeof(AudioClip[])) return w.Skip(3).Select(n => Find(n).GetComponent<AudioSource>().clip).ToArray();
        return (object)Find(w[3]) ?? w[3];
    }

    static System.Collections.Generic.IEnumerable<Component> GetComponents(this GameObject go) { return go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == go); }

    /// <summary>Sets a field (or property) of the first component of the object that has it.</summary>
    static void Set(GameObject go, string field, string value)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        foreach (Component c in go.GetComponents())
        {
            for (System.Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, all | BindingFlags.DeclaredOnly);
                PropertyInfo p = f == null ? t.GetProperty(field, all | BindingFlags.DeclaredOnly) : null;
                if (f == null && (p == null || !p.CanWrite)) continue;
                System.Type type = f != null ? f.FieldType : p.PropertyType;
                object v = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                return;
            }
        }
        System.Console.WriteLine("no field " + field);
    }

    /// <summary>Active state, position, text, fill, animator flags and audio of an object.</summary>
    public static string Show(GameObject go)
    {
        string s = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + go.transform.position;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Animator anim = go.GetComponent<Animator>();
        AudioSource audio = go.GetComponent<AudioSource>();
        if (text != null) s += " text \"" + text.text + "\"";
        if (image != null) s += " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + (image.enabled ? "" : " hidden");
        if (anim != null) s += " flags [" + string.Join(",", anim.setFlags) + "]";
        if (audio != null) s += " audio " + (audio.enabled ? "" : "off ") + (audio.isPlaying ? "playing" : "stopped");
        if (audio != null && audio.lastOneShot != null) s += " one-shot " + audio.lastOneShot.name + " pitch " + audio.pitch.ToString("0.###", CultureInfo.InvariantCulture);
        Button button = go.GetComponent<Button>();
        if (button != null) s += button.interactable ? " interactable" : " not interactable";
        return s;
    }
}
