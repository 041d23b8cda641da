// Stand-in for NGUI's NGUITools: AddChild and SetActive.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab under parent, keeping the prefab's name, at the parent's origin with scale 1.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
