// Stand-in for iTween: Hash and MoveTo (straight, linear move of the world position; loopType "loop" restarts it).
using System.Collections;
using UnityEngine;

/// <summary>The running move, a component on the moved object.</summary>
public class iTween : MonoBehaviour
{
    Vector3 m_from;
    Vector3 m_to;
    float m_time;
    float m_elapsed;
    bool m_loop;

    /// <summary>Pairs of key and value; keys are compared without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves target to "position" (a Vector3 or a Transform's position), or to "x"/"y"/"z", over "time" seconds (default 1).</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>();
        if (tween == null) tween = target.AddComponent<iTween>();
        Vector3 from = target.transform.position;
        Vector3 to = from;
        object pos = args["position"];
        if (pos is Transform) to = ((Transform)pos).position;
        else if (pos is Vector3) to = (Vector3)pos;
        if (args.ContainsKey("x")) to.x = System.Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) to.y = System.Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) to.z = System.Convert.ToSingle(args["z"]);
        tween.m_from = from;
        tween.m_to = to;
        tween.m_time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.m_elapsed = 0f;
        tween.m_loop = "loop".Equals(args["looptype"] as string, System.StringComparison.OrdinalIgnoreCase);
        tween.enabled = true;
    }

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float f = m_time > 0f ? m_elapsed / m_time : 1f;
        if (f > 1f) f = 1f;
        transform.position = new Vector3(m_from.x + (m_to.x - m_from.x) * f, m_from.y + (m_to.y - m_from.y) * f, m_from.z + (m_to.z - m_from.z) * f);
        if (f < 1f) return;
        if (m_loop) m_elapsed = 0f;
        else enabled = false;
    }
}
