// Stand-in for NGUI's tweens: UITweener and TweenPosition, TweenAlpha, TweenColor.
using UnityEngine;

/// <summary>
/// Moves a factor between 0 (from) and 1 (to) over duration seconds of Time.deltaTime, one step each
/// Update while enabled, in the direction of the last Play; at either end it stops and disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public Method method = Method.Linear;
    public float duration = 1f;

    protected float mFactor;
    protected float mDirection = 1f;

    void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        mFactor += mDirection * step;
        if (mFactor >= 1f || mFactor <= 0f)
        {
            mFactor = mFactor >= 1f ? 1f : 0f;
            Sample(mFactor);
            enabled = false;
            return;
        }
        Sample(mFactor);
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Sample(mFactor);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>Back to the start of the current direction: "from" when playing forward, "to" in reverse.</summary>
    public void Reset()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    protected void Sample(float factor)
    {
        float f = factor;
        if (method == Method.EaseIn) f = 1f - (float)System.Math.Cos(f * System.Math.PI * 0.5);
        else if (method == Method.EaseOut) f = (float)System.Math.Sin(f * System.Math.PI * 0.5);
        else if (method == Method.EaseInOut) f = 0.5f - 0.5f * (float)System.Math.Cos(f * System.Math.PI);
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float f);
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
    }
}

/// <summary>Tweens the alpha of the UIWidget on its GameObject.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * f;
    }
}

/// <summary>Tweens the colour of the UIWidget on its GameObject.</summary>
public class TweenColor : UITweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(1f, 1f, 1f, 1f);

    protected override void OnUpdate(float f)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
    }

    /// <summary>Starts a forward tween from the widget's current colour to color (done at once when duration is 0).</summary>
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = go.GetComponent<TweenColor>();
        if (tween == null) tween = go.AddComponent<TweenColor>();
        UIWidget w = go.GetComponent<UIWidget>();
        tween.from = w != null ? w.color : tween.to;
        tween.to = color;
        tween.duration = duration;
        tween.mFactor = 0f;
        tween.mDirection = 1f;
        tween.enabled = true;
        if (duration <= 0f)
        {
            tween.mFactor = 1f;
            tween.Sample(1f);
            tween.enabled = false;
        }
        return tween;
    }
}
