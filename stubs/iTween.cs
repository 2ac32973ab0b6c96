// Replacement for the iTween tweening library (not its code): ScaleFrom, MoveTo along an iTweenPath,
// Stop, Hash, EaseType and LoopType; tweens run linearly in game time, ticked by the engine each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
    /// <summary>
    /// Easing is never read: every tween is linear, while iTween's own default ease is easeOutExpo.
    /// </summary>
    public enum EaseType { linear }
    public enum LoopType { none, loop, pingPong }

    internal class Tween
    {
        public GameObject Target;
        public Vector3[] Points;
        public bool Scale;
        public float Start, Duration;
        public LoopType Loop;
    }

    internal static readonly List<Tween> Tweens = new List<Tween>();

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    static float Number(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    static void Add(GameObject target, Hashtable args, Vector3[] points, bool scale)
    {
        Tweens.Add(new Tween
        {
            Target = target, Points = points, Scale = scale,
            Start = Time.time + Number(args, "delay", 0), Duration = Number(args, "time", 1),
            Loop = args["looptype"] is LoopType loop ? loop : LoopType.none
        });
    }

    /// <summary>The scale jumps to the given x, y, z and returns to what it was.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 to = target.transform.localScale;
        var from = new Vector3(Number(args, "x", to.x), Number(args, "y", to.y), Number(args, "z", to.z));
        target.transform.localScale = from;
        Add(target, args, new[] { from, to }, true);
    }

    /// <summary>Moves through the nodes of the "path" at an even speed.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var path = args["path"] as Vector3[];
        if (path == null || path.Length == 0) { Debug.LogError("iTween.MoveTo: no path"); return; }
        var points = new Vector3[path.Length + 1];
        points[0] = target.transform.position;
        path.CopyTo(points, 1);
        Add(target, args, points, false);
    }

    public static void Stop(GameObject target)
    {
        Tweens.RemoveAll(t => t.Target == (object)target);
    }

    internal static void Tick()
    {
        foreach (var t in Tweens.ToArray())
        {
            if (!t.Target) { Tweens.Remove(t); continue; }
            float k = (Time.time - t.Start) / t.Duration;
            if (k < 0) continue;
            if (t.Loop == LoopType.pingPong) { k %= 2; if (k > 1) k = 2 - k; }
            else if (t.Loop == LoopType.loop) k %= 1;
            else if (k >= 1) { k = 1; Tweens.Remove(t); }
            Vector3 at = Along(t.Points, k);
            if (t.Scale) t.Target.transform.localScale = at;
            else t.Target.transform.position = at;
        }
    }

    /// <summary>
    /// Joins the points with straight lines, where iTween itself bends a path into a curve through
    /// its nodes.
    /// </summary>
    static Vector3 Along(Vector3[] points, float k)
    {
        float total = 0;
        for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
        float left = k * total;
        for (int i = 1; i < points.Length; i++)
        {
            float part = Vector3.Distance(points[i - 1], points[i]);
            if (left <= part && part > 0) return Vector3.Lerp(points[i - 1], points[i], left / part);
            left -= part;
        }
        return points[points.Length - 1];
    }
}

/// <summary>A named path of nodes placed in a scene.</summary>
public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    public static Vector3[] GetPath(string requestedName)
    {
        var path = Engine.Objects.Find(go => go.GetComponent<iTweenPath>() && go.GetComponent<iTweenPath>().pathName == requestedName);
        if (path == null) { Debug.Log("No path with that name (" + requestedName + ") exists!"); return null; }
        return path.GetComponent<iTweenPath>().nodes.ToArray();
    }
}
