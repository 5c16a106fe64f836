// Replacement for the iTween library (not its code): MoveTo along a path, with the keys that
// Article.CurvilinearMotion passes (path, time, easeType linear, movetopath, orienttopath).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear
    }

    Vector3[] points;
    float time, elapsed;

    /// <summary>Moves the object through the path's points at even speed over "time" seconds, facing along the path, then stops.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.points = ((Transform[])args["path"]).Select(p => p.position).ToArray();
        tween.time = Convert.ToSingle(args["time"]);
    }

    void Update()
    {
        elapsed = Math.Min(elapsed + Time.deltaTime, time);
        float left = elapsed / time * Enumerable.Range(1, points.Length - 1).Sum(i => Vector3.Distance(points[i - 1], points[i]));
        int leg = 1;
        while (leg < points.Length - 1 && left > Vector3.Distance(points[leg - 1], points[leg]))
        {
            left -= Vector3.Distance(points[leg - 1], points[leg]);
            leg++;
        }
        Vector3 way = points[leg] - points[leg - 1];
        transform.position = points[leg - 1] + way.normalized * Math.Min(left, way.magnitude);
        transform.rotation = Quaternion.LookRotation(way);
        enabled = elapsed < time;
    }
}
