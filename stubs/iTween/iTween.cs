// Stand-in for the iTween plug-in: Hash, MoveTo along a path, the two ease types the game names, and FloatUpdate.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// MoveTo adds (or reuses) this component on the target; while enabled it moves the target's world
/// position along the path's straight segments, by distance, over "time" seconds with "easeType", and
/// disables itself when it arrives.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutQuad
    }

    private Vector3[] path;
    private float time;
    private EaseType easeType;
    private float elapsed;

    /// <summary>
    /// Pairs the arguments up as key, value, key, value...
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            throw new ArgumentException("iTween.Hash needs key/value pairs.");
        }
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Reads "path" (Vector3[]), "time" (seconds, any number; 1 if missing) and "easeType" (linear if
    /// missing). A new MoveTo on the same object replaces the one running. Without a path it does nothing.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3[] nodes = args["path"] as Vector3[];
        if (nodes == null || nodes.Length == 0)
        {
            Debug.Log("iTween.MoveTo: no path given.");
            return;
        }
        iTween tween = target.GetComponent<iTween>();
        if (tween == null)
        {
            tween = target.AddComponent<iTween>();
        }
        tween.path = (Vector3[])nodes.Clone();
        tween.time = args["time"] != null ? Convert.ToSingle(args["time"]) : 1f;
        tween.easeType = args["easeType"] is EaseType ? (EaseType)args["easeType"] : EaseType.linear;
        tween.elapsed = 0f;
        tween.enabled = true;
    }

    /// <summary>
    /// Eases current towards target by the share Time.deltaTime * speed of what is left.
    /// </summary>
    public static float FloatUpdate(float current, float target, float speed)
    {
        return current + (target - current) * Mathf.Clamp01(Time.deltaTime * speed);
    }

    private void Update()
    {
        if (path == null)
        {
            enabled = false;
            return;
        }
        elapsed += Time.deltaTime;
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        transform.position = PointAt(Ease(t));
        if (t >= 1f)
        {
            enabled = false;
        }
    }

    private float Ease(float t)
    {
        if (easeType == EaseType.easeInOutQuad)
        {
            return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
        }
        return t;
    }

    /// <summary>
    /// The point at the given share (0 to 1) of the path's length.
    /// </summary>
    private Vector3 PointAt(float share)
    {
        float total = 0f;
        for (int i = 1; i < path.Length; i++)
        {
            total += Vector3.Distance(path[i - 1], path[i]);
        }
        float left = share * total;
        for (int i = 1; i < path.Length; i++)
        {
            float length = Vector3.Distance(path[i - 1], path[i]);
            if (left <= length && length > 0f)
            {
                return Vector3.Lerp(path[i - 1], path[i], left / length);
            }
            left -= length;
        }
        return path[path.Length - 1];
    }
}
