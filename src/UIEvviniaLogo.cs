/*
 * Shows a logo screen for a fixed time, then raises the cover panel's alpha and hands control to
 * the Logo scene. Update calls whichever step method updateSceneDelegate currently holds, and each
 * step advances the sequence by swapping that delegate. SetActivity starts the timed run, the run
 * moves to fade-out, and fade-out switches scene once alpha passes 1.
 */
using UnityEngine;

public class UIEvviniaLogo : MonoBehaviour
{
    private float m_time = 0;
    private bool m_isFadeOutStarted = false;
    private delegate void UpdateDelegate();
    /// <summary>
    /// Holds the current per-frame step; it is null until SetActivity, so Update does nothing
    /// before then.
    /// </summary>
    private UpdateDelegate updateSceneDelegate;
    public GameObject m_panelFadeInOut;

    private readonly float LOGOTIME = 1f;
    /// <summary>
    /// Colour applied to the fade panel; only its alpha changes, and it starts fully opaque.
    /// </summary>
    private Color m_padeColor = new Color(1, 1, 1, 1);
    private readonly float m_fadeInOutTime = 2;

    public void SetActivity(bool _state)
    {

        m_time = LOGOTIME;
        updateSceneDelegate = UpdateSceneRun;
    }

    public void SceneLoad(bool state = true)
    {
        UIController.Instance.SetLoadingProgress(1.0f);
    }

    #region Unity Functions
    private void Update()
    {
        if (updateSceneDelegate != null) updateSceneDelegate.Invoke();
    }
    #endregion


    #region Update Function
    private void UpdateSceneFadeIn()
    {
        NGUITools.SetActive(m_panelFadeInOut, true);
        m_padeColor.a -= Time.deltaTime / m_fadeInOutTime * 2.0f;
        if (m_padeColor.a <= 0)
        {
            updateSceneDelegate = UpdateSceneRun;
            m_padeColor.a = 0.0f;
            NGUITools.SetActive(m_panelFadeInOut, false);
        }
        m_panelFadeInOut.GetComponent<Renderer>().material.color = m_padeColor;
    }

    private void UpdateSceneFadeOut()
    {
        NGUITools.SetActive(m_panelFadeInOut, true);
        // Alpha moves by deltaTime / 2 * 2, which is one full unit per second: at 60 fps that is
        // about 0.0167 per frame, so it crosses 1 after roughly 60 frames.
        m_padeColor.a += Time.deltaTime / m_fadeInOutTime * 2.0f;
        if (m_padeColor.a > 1)
        {
            m_padeColor.a = 1.0f;
            UIController.Instance.SwitchScene(UIController.EUIScene.Logo);
        }
        m_panelFadeInOut.GetComponent<Renderer>().material.color = m_padeColor;
    }

    private void UpdateSceneRun()
    {
        m_time -= Time.deltaTime;
        // m_time counts down from LOGOTIME (1 s), and the first frame on which it drops below zero
        // hands over to fade-out.
        if (m_time < 0 && m_isFadeOutStarted == false)
        {
            m_isFadeOutStarted = true;
            updateSceneDelegate = UpdateSceneFadeOut;
        }
    }
    #endregion
}
