// Stand-in for iTween's path component: a named list of world positions that iTween.MoveTo can follow.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    private static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

    private void Awake()
    {
        Register();
    }

    private void OnEnable()
    {
        Register();
    }

    private void OnDestroy()
    {
        iTweenPath current;
        if (pathName != null && paths.TryGetValue(pathName, out current) && ReferenceEquals(current, this))
        {
            paths.Remove(pathName);
        }
    }

    private void Register()
    {
        if (!string.IsNullOrEmpty(pathName))
        {
            paths[pathName] = this;
        }
    }

    /// <summary>
    /// The nodes of the path registered under this name, or null if there is none.
    /// </summary>
    public static Vector3[] GetPath(string name)
    {
        iTweenPath path;
        if (name != null && paths.TryGetValue(name, out path) && path != null && path.nodes != null && path.nodes.Count > 0)
        {
            return path.nodes.ToArray();
        }
        return null;
    }
}
