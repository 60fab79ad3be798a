// A stand-in for the Unity player, not Unity itself: the host's side that loads scenes and runs frames,
// with the held keys, the clicked point and the buttons drawn. Only this stand-in has it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
    public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();   // builders the host registered
    public static HashSet<string> Keys = new HashSet<string>();                              // held key names
    public static Vector2? Click;                                                           // clicked during the next frame
    public static List<(string label, Rect rect)> Buttons = new List<(string, Rect)>();     // drawn by the last frame's OnGUI
    internal static List<GameObject> objects = new List<GameObject>();
    internal static string active, pending;
    internal static Stack<Vector2> origins = new Stack<Vector2>();
    static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

    public static void Load(string name) {
        if (!Scenes.ContainsKey(name)) {
            Log("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return;
        }
        objects.Clear();
        touching.Clear();
        Buttons.Clear();
        active = name;
        Scenes[name]();
    }

    // one frame of 1/60 s
    public static void Frame() {
        List<Component> fresh = Behaviours().Where(b => !b.started).ToList();
        foreach (Component b in fresh) { b.started = true; Call(b, "Awake"); }
        foreach (Component b in fresh) Call(b, "Start");
        foreach (Component b in Behaviours()) Call(b, "Update");
        Contacts();
        Buttons.Clear();
        origins.Push(new Vector2());
        foreach (Component b in Behaviours()) Call(b, "OnGUI");
        origins.Clear();
        Click = null;
        if (pending != null) { string name = pending; pending = null; Load(name); }
    }

    static List<Component> Behaviours() {
        return objects.SelectMany(o => o.components).Where(c => c is MonoBehaviour).ToList();
    }

    // 1x1 boxes that start to overlap: triggers if either collider is one, else collisions
    static void Contacts() {
        List<Collider2D> cs = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
        for (int i = 0; i < cs.Count; i++) {
            for (int j = i + 1; j < cs.Count; j++) {
                GameObject a = cs[i].gameObject, b = cs[j].gameObject;
                if (Math.Abs(a.transform.position.x - b.transform.position.x) >= 1 || Math.Abs(a.transform.position.y - b.transform.position.y) >= 1) continue;
                now.Add((a, b));
                if (touching.Contains((a, b)) || !objects.Contains(a) || !objects.Contains(b)) continue;
                if (cs[i].isTrigger || cs[j].isTrigger) {
                    a.SendMessage("OnTriggerEnter2D", cs[j]);
                    b.SendMessage("OnTriggerEnter2D", cs[i]);
                } else {
                    a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                    b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
                }
            }
        }
        touching = now;
    }

    internal static void Begin(Rect r) {
        Vector2 o = origins.Peek();
        origins.Push(new Vector2(o.x + r.x, o.y + r.y));
    }

    // the callback found by name, as Unity does; an exception is logged and the frame goes on
    internal static void Call(Component c, string name, params object[] args) {
        // GetMethod without binding flags finds only public methods, while Unity also calls
        // private Awake, Start, Update and message methods.
        MethodInfo m = c.GetType().GetMethod(name);
        if (m == null || m.GetParameters().Length != args.Length) return;
        try { m.Invoke(c, args); } catch (TargetInvocationException e) { Log(e.InnerException); }
    }

    internal static void Log(object message) { Console.Error.WriteLine(message); }
}
}
