/*
 * Builds a generic NGUI popup that callers create with NGUITools.AddChild and then fill with label
 * keys and a ClickDelegate. Start wires the submit, cancel and optional double buttons. Each
 * button fades every child widget to alpha 0 over 0.2 s, schedules destruction of the popup and
 * reports one UIPopupState to the delegate. The banner ad is shown when a popup wakes and hidden
 * when one is destroyed.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public delegate void ClickDelegate(UIPopupState popupState);

public enum UIPopupState
{
    SUBMIT,
    CANCEL,
    DOUBLE,
    /// <summary>
    /// These aliases share SUBMIT's value, so Submit, UIPopupStateSubmit and OK all compare equal
    /// to SUBMIT.
    /// </summary>
    Submit = SUBMIT, UIPopupStateSubmit = SUBMIT, OK = SUBMIT
}




[AddComponentMenu("NGUI/Interaction/Ex/Popup")]
public class UIPopup : MonoBehaviour
{
    public bool enableCancel = true;
    /// <summary>
    /// When set, Start hooks DoubleButton without a null check, so DoubleButton must be assigned.
    /// </summary>
    public bool enableDouble = false;
    public UIEventListener submitButton;    
    public UIEventListener cancelButton;
    public UIEventListener DoubleButton;    

    public UILocalize titleLabelKey;
    public UILocalize explanationLabelKey;   

    public UILabel titleLabel;
    public UILabel explanationLabel;

    public UILocalize submitLabelKey;
    public UILocalize cancelLabelKey;    

    public UILabel submitLabel;
    public UILabel cancelLabel;

    ClickDelegate _popupDelegate;
    /// <summary>
    /// Set by the first answer; later answers are ignored.
    /// </summary>
    bool _isAnswered;

    private void Awake()
    {
        AdsManager.instance.ShowBanner();
    }
    void Start()
    {
        if (submitButton)
        {
            submitButton.onClick = onSubmitClicked;
        }
        if (cancelButton)
        {
            cancelButton.onClick = onCancelClicked;
        }

        if(enableDouble)
        {
            DoubleButton.onClick = OnDoubleClicked;            
        }
    }

    /// <summary>
    /// ClosePopUpOK and ClosePopUpCancel give other callers the same path as the submit and cancel
    /// buttons.
    /// </summary>
    public void ClosePopUpOK()
    {
        animateDestroy();
        callDelegte(UIPopupState.SUBMIT);
    }
    public void ClosePopUpCancel()
    {
        animateDestroy();
        callDelegte(UIPopupState.CANCEL);
    }

    void OnDestroy()
    {
        AdsManager.instance.HideBanner();

        if (submitButton)
            submitButton.onClick = null;
        // cancelButton is unhooked only when enableCancel is set and it is assigned.
        if(enableCancel && cancelButton)
            cancelButton.onClick = null;
        submitButton = null;
        cancelButton = null;

        titleLabelKey = null;
        explanationLabelKey = null;
        submitLabelKey = null;
        cancelLabelKey = null;
    }

    public void SetClickDelegate(ClickDelegate del)
    {
        _popupDelegate = del;
    }

    void onSubmitClicked(GameObject go)
    {
        animateDestroy();
        callDelegte(UIPopupState.SUBMIT);        
    }
    void onCancelClicked(GameObject go)
    {
        animateDestroy();
        callDelegte(UIPopupState.CANCEL);
    }
    void OnDoubleClicked(GameObject go)
    {
        animateDestroy();
        callDelegte(UIPopupState.DOUBLE);
    }

    void animateDestroy()
    {
        // Animation
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        // Alpha 0 is the fade target; TweenColor.Begin eases each widget's colour toward it.
        Color onAlpha = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        float time = 0.2f;
        foreach(UIWidget sprite in widgets)
        {
            TweenColor tween = TweenColor.Begin(sprite.gameObject, time, onAlpha);
            tween.method = UITweener.Method.EaseOut;
            tween.Play(true);
        }
        // Destroy Popup 
        StartCoroutine(OnAnimateDestroyFinished(time));
    }
    /// <summary>
    /// With timeScale at 0, WaitForSeconds would never finish, so a paused popup is destroyed after
    /// one frame instead.
    /// </summary>
    IEnumerator OnAnimateDestroyFinished(float time)
    {
        if (Time.timeScale > 0.0f)
        {
            yield return new WaitForSeconds(time);
        }
        else if (Time.timeScale <= 0.0f)
        {
            yield return null;
        }
        Destroy(this.gameObject);        
    }
    void callDelegte(UIPopupState state)
    {        
        // A popup answers once: further clicks during its fade call nothing.
        if (_isAnswered)
            return;
        _isAnswered = true;
        // A popup with no delegate still closes but only logs a warning.
        if (_popupDelegate != null)
        {
            _popupDelegate(state);
        }
        else
        {
            Debug.LogWarning("you need set Delegate");
        }        
    }
}
