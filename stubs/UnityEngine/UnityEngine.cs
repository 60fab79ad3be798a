// A stand-in for the Unity engine, not Unity itself: only the members that the game's scripts call,
// each doing its plain work on the objects of the scene that Engine has loaded.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
    public string name;

    // a copy of the GameObject with its tag, layer and components, at that position
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject o = (GameObject)original;
        GameObject copy = new GameObject(o.name) { tag = o.tag, layer = o.layer };
        foreach (Component c in o.components)
            if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
        copy.transform.position = position;
        return copy;
    }

    /// <summary>
    /// This removes the GameObject from the scene at once, unlike Unity, which destroys it after
    /// the current Update loop. A component passed here is no GameObject, so nothing is removed,
    /// where Unity would remove that component.
    /// </summary>
    public static void Destroy(Object obj) { Engine.objects.Remove(obj as GameObject); }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    internal bool started;
    public Transform transform { get { return gameObject.transform; } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

    internal Component CopyTo(GameObject owner) {
        Component c = (Component)MemberwiseClone();
        c.gameObject = owner;
        c.started = false;
        return c;
    }
}

public class MonoBehaviour : Component {
    public static void print(object message) { Engine.Log(message); }
}

public class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
    public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    // calls the method of that name on each of its behaviours
    public void SendMessage(string methodName, object value) {
        // Only public methods are found, and when no component has the method nothing happens.
        // Unity also calls private methods and logs an error when there is no receiver.
        foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
    }

    public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
    public static GameObject FindWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }
    public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag).ToArray(); }
}

public class Transform : Component {
    public Vector3 position;
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public override string ToString() { return "(" + x + ", " + y + ")"; }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }

    public static float Distance(Vector3 a, Vector3 b) {
        return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
        float d = Distance(current, target);
        if (d <= maxDistanceDelta || d == 0) return target;
        float f = maxDistanceDelta / d;
        return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
    }
}

public struct Quaternion {
    public static Quaternion identity = new Quaternion();
}

public struct Color {
    public float r, g, b, a;
    public static Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
}

public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Mathf {
    public static float Abs(float f) { return Math.Abs(f); }
}

public static class Time {
    /// <summary>
    /// This is a fixed 1/60 s every frame, unlike Unity, where it is the measured time of the last
    /// frame.
    /// </summary>
    public static float deltaTime = 1f / 60;
}

public static class Screen {
    public static int width = 800, height = 600;
}

public static class Input {
    public static bool GetKey(string name) { return Engine.Keys.Contains(name); }
}

public class WaitForSeconds {
    public float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public struct LayerMask {
    public int value;
    static string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
    public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    public static implicit operator int(LayerMask mask) { return mask.value; }
    public static string LayerToName(int layer) { return layer < names.Length ? names[layer] : ""; }
}

public struct Bounds {
    public Vector3 center;
}

public class Renderer : Component {
    public Bounds bounds { get { return new Bounds { center = transform.position }; } }
}

public class Collider2D : Component {
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D {
}

public class Rigidbody2D : Component {
    /// <summary>
    /// These values are only stored: nothing in this stub applies gravity or mass, unlike Unity,
    /// where a dynamic body with gravity scale 1 falls.
    /// </summary>
    public float mass = 1, gravityScale = 1;
}

public class Collision2D {
    public GameObject gameObject;
}

public struct RaycastHit2D {
    public Collider2D collider;
    public Vector2 point;
}

public static class Physics2D {
    // the first collider on a layer in the mask that the ray meets within the distance (each a 1x1 box)
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask, float minDepth, float maxDepth) {
        RaycastHit2D hit = new RaycastHit2D();
        float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
        float dx = direction.x / length, dy = direction.y / length;
        foreach (GameObject o in Engine.objects) {
            Collider2D c = o.GetComponent<Collider2D>();
            Vector3 p = o.transform.position;
            if (c == null || (layerMask >> o.layer & 1) == 0 || p.z < minDepth || p.z > maxDepth) continue;
            float near = 0, far = distance;
            if (Slab(origin.x, dx, p.x, ref near, ref far) && Slab(origin.y, dy, p.y, ref near, ref far)) {
                hit.collider = c;
                hit.point = new Vector2(origin.x + dx * near, origin.y + dy * near);
                distance = near;
            }
        }
        return hit;
    }

    static bool Slab(float origin, float direction, float centre, ref float near, ref float far) {
        if (direction == 0) return Math.Abs(origin - centre) <= 0.5f;
        float a = (centre - 0.5f - origin) / direction, b = (centre + 0.5f - origin) / direction;
        near = Math.Max(near, Math.Min(a, b));
        far = Math.Min(far, Math.Max(a, b));
        return near <= far;
    }
}

public class GUIStyle {
}

public class GUISkin {
    public GUIStyle button;
}

public static class GUI {
    public static GUISkin skin = new GUISkin();
    public static void BeginGroup(Rect position) { Engine.Begin(position); }
    public static void EndGroup() { Engine.origins.Pop(); }

    // true when the point clicked this frame lies in the button's rect, offset by the enclosing groups and areas
    public static bool Button(Rect position, string text) {
        Vector2 o = Engine.origins.Peek();
        Rect r = new Rect(o.x + position.x, o.y + position.y, position.width, position.height);
        Engine.Buttons.Add((text, r));
        Vector2? p = Engine.Click;
        return p != null && p.Value.x >= r.x && p.Value.x < r.x + r.width && p.Value.y >= r.y && p.Value.y < r.y + r.height;
    }
}

public static class GUILayout {
    public static void BeginArea(Rect screenRect) { Engine.Begin(screenRect); }
    public static void EndArea() { Engine.origins.Pop(); }
}
}

namespace UnityEngine.SceneManagement {
public struct Scene {
    public string name;
}

public static class SceneManager {
    public static Scene GetActiveScene() { return new Scene { name = Engine.active }; }
    public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
}
}

namespace UnityEngine.UI {
public class Text : Component {
    public string text;
}
}

namespace UnityScript.Lang {
public class Array : List<object> {
    public int Push(object value) { Add(value); return Count; }
}
}
