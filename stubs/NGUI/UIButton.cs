// Stand-in for NGUI's click receivers: UIButton (onClick delegates, isEnabled, colour), UIButtonMessage, UIEventListener and EventDelegate.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A method to call: a named method of a MonoBehaviour (private included) or a plain delegate.</summary>
[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
            if (m != null)
            {
                m.Invoke(mTarget, null);
                return;
            }
        }
        Debug.LogWarning("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName);
    }

    /// <summary>Runs every delegate of the list in order (by index, so a delegate may add to the list).</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null) list[i].Execute();
        }
    }
}

/// <summary>Runs its onClick delegates when clicked while enabled; shows the default or disabled colour on its tween target's widget.</summary>
public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    public float duration = 0.2f;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    Color mDefaultColor = new Color(1f, 1f, 1f, 1f);
    bool mInit;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (mInit) return;
        mInit = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) mDefaultColor = w.color;
    }

    /// <summary>Clickable: the behaviour is enabled and its collider, if any, is enabled.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            UpdateColor(value, false);
        }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        Init();
        if (tweenTarget == null) return;
        Color c = shouldBeEnabled ? mDefaultColor : disabledColor;
        if (immediate)
        {
            UIWidget w = tweenTarget.GetComponent<UIWidget>();
            if (w != null) w.color = c;
        }
        else if (tweenTarget.GetComponent<UIWidget>() != null)
        {
            TweenColor.Begin(tweenTarget, duration, c);
        }
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>On click, sends functionName to target (its own GameObject when target is null).</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>Calls onClick(gameObject) when clicked.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}
