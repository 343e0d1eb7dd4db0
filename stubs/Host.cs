// The host's part, not Unity's API: what Unity's player, its scene files, its Resources folders and
// its input system do for the scripts, for the example and the tests.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static readonly List<Component> All = new List<Component>();
    internal static readonly List<Object> Pending = new List<Object>();
    internal static readonly List<(MonoBehaviour target, string method, float time)> Invokes = new List<(MonoBehaviour, string, float)>();
    internal static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    internal static float Now;

    /// <summary>Runs one frame: Start, Update, OnMouseDown, due Invoke calls, then the deferred Destroys.</summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Now += deltaTime;
        foreach (var b in Live<MonoBehaviour>().Where(b => !b._started))
        {
            b._started = true;
            Send(b, "Start");
        }
        foreach (var b in Live<MonoBehaviour>())
        {
            if (IsLive(b))
            {
                Send(b, "Update");
            }
        }
        if (Input._buttonDown && Camera.main && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
        {
            foreach (var b in Live<MonoBehaviour>().Where(b => b.gameObject == hit.collider.gameObject))
            {
                Send(b, "OnMouseDown");
            }
        }
        foreach (var call in Invokes.Where(i => i.time <= Now).OrderBy(i => i.time).ToList())
        {
            Invokes.Remove(call);
            if (call.target)
            {
                Send(call.target, call.method);
            }
        }
        foreach (var o in Pending.ToList())
        {
            DestroyNow(o);
        }
        Pending.Clear();
        Input._keyDown = null;
        Input._buttonDown = false;
    }

    /// <summary>Drops every object, prefab, pending call and input state.</summary>
    public static void Reset()
    {
        foreach (var c in All.ToList())
        {
            DestroyNow(c.gameObject);
        }
        All.Clear();
        Pending.Clear();
        Invokes.Clear();
        Prefabs.Clear();
        Now = 0;
        Input._keyDown = null;
        Input._button = Input._buttonDown = false;
        EventSystem.current._overUI = false;
    }

    /// <summary>What a scene file does: an object under a parent, at a local position.</summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>What a scene file does: adds a script and sets its serialized fields, given as name and value pairs.</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            for (var t = c.GetType(); ; t = t.BaseType)
            {
                var f = t.GetField((string)fields[i], Flags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(c, fields[i + 1]);
                    break;
                }
            }
        }
        return c;
    }

    /// <summary>What a Resources folder does: holds a prefab under its path, outside the running scene.</summary>
    public static GameObject Prefab(string path)
    {
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { _prefab = true };
        Prefabs[path] = go;
        return go;
    }

    public static void Key(KeyCode key)
    {
        Input._keyDown = key;
    }

    public static void Mouse(float x, float y, bool button)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        Input._buttonDown = button && !Input._button;
        Input._button = button;
    }

    public static void PointerOverUI(bool over)
    {
        EventSystem.current._overUI = over;
    }

    /// <summary>What the UI does on a click: runs the Button's handler while it is there, enabled and showing.</summary>
    public static void Click(GameObject go)
    {
        var button = go.GetComponent<Button>();
        if (button && button.enabled && go.activeInHierarchy)
        {
            button.onClick();
        }
    }

    internal static IEnumerable<T> Live<T>() where T : Component
    {
        return All.OfType<T>().Where(IsLive).ToList();
    }

    static bool IsLive(Component c)
    {
        return c && c.gameObject.InScene && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
    }

    static void Send(MonoBehaviour b, string message)
    {
        b.GetType().GetMethod(message, Flags)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    internal static void Enable(MonoBehaviour b, bool enable)
    {
        if (enable && !b._awoken)
        {
            b._awoken = true;
            Send(b, "Awake");
        }
        Send(b, enable ? "OnEnable" : "OnDisable");
    }

    /// <summary>Sends OnEnable or OnDisable through an object whose activity changed, and its active children.</summary>
    internal static void Activate(GameObject go, bool enable)
    {
        var parent = go.transform.parent;
        if (go.InScene && (parent == null || parent.gameObject.activeInHierarchy))
        {
            foreach (var b in go._components.OfType<MonoBehaviour>().Where(b => b && b.enabled))
            {
                Enable(b, enable);
            }
            foreach (var child in go.transform._children.Where(c => c.gameObject.activeSelf).ToList())
            {
                Activate(child.gameObject, enable);
            }
        }
    }

    static void DestroyNow(Object o)
    {
        if (o is GameObject go && go)
        {
            if (go.activeInHierarchy)
            {
                Activate(go, false);
            }
            go.transform.parent?._children.Remove(go.transform);
            Drop(go);
        }
        else if (o)
        {
            ((Component)o).gameObject._components.Remove((Component)o);
            o._destroyed = true;
        }
        All.RemoveAll(c => c._destroyed);
    }

    static void Drop(GameObject go)
    {
        go.transform._children.ForEach(c => Drop(c.gameObject));
        go._components.ForEach(c => c._destroyed = true);
        go._destroyed = true;
    }
}
