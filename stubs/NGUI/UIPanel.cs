// Stand-in for NGUI's scrolling parts: UIPanel (clip area), UIDraggablePanel (content bounds), SpringPanel, UIDraggableCamera and UIViewport.
using UnityEngine;

/// <summary>
/// A clipped panel. The clip area is clipOffset ± clipSize/2 in the panel's own space; scrolling moves
/// the panel's transform and shifts clipOffset the other way, so the area stays still on screen.
/// </summary>
public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public Vector2 clipSize;

    /// <summary>How far the content box (min, max) must move to sit inside the clip area (or to cover it, when larger).</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        return new Vector3(
            Constrain(min.x, max.x, clipOffset.x - clipSize.x * 0.5f, clipOffset.x + clipSize.x * 0.5f),
            Constrain(min.y, max.y, clipOffset.y - clipSize.y * 0.5f, clipOffset.y + clipSize.y * 0.5f), 0f);
    }

    static float Constrain(float lo, float hi, float areaLo, float areaHi)
    {
        bool larger = hi - lo > areaHi - areaLo;
        if (larger ? lo > areaLo : lo < areaLo) return areaLo - lo;
        if (larger ? hi < areaHi : hi > areaHi) return areaHi - hi;
        return 0f;
    }

    /// <summary>Scrolls by delta: the transform moves, the clip area stays where it is on screen.</summary>
    public void MoveBy(Vector3 delta)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x + delta.x, p.y + delta.y, p.z + delta.z);
        clipOffset = new Vector2(clipOffset.x - delta.x, clipOffset.y - delta.y);
    }
}

/// <summary>The scroll view of a UIPanel on the same object: the bounds of its content, keeping it inside, and a reset to where it began.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    Vector3 mStartPosition;

    void Awake()
    {
        mStartPosition = transform.localPosition;
    }

    /// <summary>The box around every active UIWidget under this object (centred, width × height), in this object's space.</summary>
    public Bounds bounds
    {
        get
        {
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (UIWidget w in widgets)
            {
                float x = 0f, y = 0f;
                for (Transform t = w.transform; t != null && t != transform; t = t.parent)
                {
                    x += t.localPosition.x;
                    y += t.localPosition.y;
                }
                minX = System.Math.Min(minX, x - w.width * 0.5f);
                maxX = System.Math.Max(maxX, x + w.width * 0.5f);
                minY = System.Math.Min(minY, y - w.height * 0.5f);
                maxY = System.Math.Max(maxY, y + w.height * 0.5f);
            }
            return new Bounds(new Vector3((minX + maxX) * 0.5f, (minY + maxY) * 0.5f, 0f), new Vector3(maxX - minX, maxY - minY, 0f));
        }
    }

    /// <summary>Moves the content back inside the clip area, at once or springing there (as when a drag is released).</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (constraint.x * constraint.x + constraint.y * constraint.y < 0.0001f) return false;
        Vector3 p = transform.localPosition;
        if (instant) panel.MoveBy(constraint);
        else SpringPanel.Begin(gameObject, new Vector3(p.x + constraint.x, p.y + constraint.y, p.z), 13f);
        return true;
    }

    /// <summary>Scrolls back to the position the panel had when it was created.</summary>
    public void ResetPosition()
    {
        Vector3 p = transform.localPosition;
        Vector3 delta = new Vector3(mStartPosition.x - p.x, mStartPosition.y - p.y, mStartPosition.z - p.z);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.MoveBy(delta);
        else transform.localPosition = mStartPosition;
    }
}

/// <summary>Scrolls a panel to a target localPosition, covering most of the distance left each frame, then stops.</summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 p = transform.localPosition;
        float k = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
        Vector3 delta = new Vector3((target.x - p.x) * k, (target.y - p.y) * k, (target.z - p.z) * k);
        float dx = target.x - p.x - delta.x, dy = target.y - p.y - delta.y, dz = target.z - p.z - delta.z;
        bool done = dx * dx + dy * dy + dz * dz < 0.0001f;
        if (done) delta = new Vector3(target.x - p.x, target.y - p.y, target.z - p.z);
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.MoveBy(delta);
        else transform.localPosition = new Vector3(p.x + delta.x, p.y + delta.y, p.z + delta.z);
        if (done) enabled = false;
    }
}

/// <summary>A camera that is scrolled by moving its transform.</summary>
public class UIDraggableCamera : MonoBehaviour
{
    public void MoveCamera(Vector2 delta)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x + delta.x, p.y + delta.y, p.z);
    }
}

/// <summary>The size of the world area its camera shows (kept; nothing is drawn).</summary>
public class UIViewport : MonoBehaviour
{
    public float fullSize = 1f;
}
