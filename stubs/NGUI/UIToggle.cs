// Stand-in for NGUI's UIToggle (value, radio groups, onChange) and UIInput (value, isSelected).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A check box. A click flips it (a group member is only switched on); switching a group member on
/// switches the other active members of that group off. Each change runs onChange with current set.
/// Before Start a value is only kept as startsActive and applied at Start.
/// </summary>
public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (mStarted) Set(value);
            else startsActive = value;
        }
    }

    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled) value = group == 0 ? !value : true;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in Object.FindObjectsOfType<UIToggle>())
            {
                if (other != this && other.group == group) other.Set(false);
            }
        }
        mIsActive = state;
        UIToggle prev = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = prev;
    }
}

/// <summary>A text field: value (shown on its label, if any) and whether it has the keyboard focus.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public bool isSelected;
    string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}
