/*
 * Second opening screen, using the same timed sequence as the first: a 1 s fade from an opaque
 * cover to clear, a 3 s hold, then a 1 s fade back to opaque that switches to Opening3. The step
 * methods hand off by replacing updateSceneDelegate, which Update invokes each frame, and nothing
 * runs until SetActivity sets it. Clicking jumps to the main menu and changes the music from Intro
 * to Opening.
 */
using UnityEngine;

public class UIOpening2 : MonoBehaviour
{
    private float m_time = 0;
    private delegate void UpdateDelegate();
    private UpdateDelegate updateSceneDelegate;
    public GameObject m_panelFadeInOut;

    private readonly float OpeningTime = 3.0f;
    private Color m_padeColor = new Color(1, 1, 1, 1);
    private readonly float m_fadeInOutTime = 2;

    public void SetActivity(bool _state)
    {
        // The alpha is not reset here; fade-out leaves it clamped at 1, which is where fade-in
        // expects to start.
        m_time = OpeningTime;
        updateSceneDelegate = UpdateSceneFadeIn;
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
        m_padeColor.a += Time.deltaTime / m_fadeInOutTime * 2.0f;
        if (m_padeColor.a > 1)
        {
            m_padeColor.a = 1.0f;
            UIController.Instance.SwitchScene(UIController.EUIScene.Opening3);
        }
        m_panelFadeInOut.GetComponent<Renderer>().material.color = m_padeColor;
    }

    private void UpdateSceneRun()
    {
        m_time -= Time.deltaTime;
        if (m_time < 0)
        {
            updateSceneDelegate = UpdateSceneFadeOut;
        }

    }
    #endregion

    void OnClick()
    {
        UIController.Instance.SwitchScene(UIController.EUIScene.MainMenu);
        SoundManager.Instance.StopBGM(SoundManager.EBGM.Intro);
        SoundManager.Instance.PlayBGM(SoundManager.EBGM.Opening);
    }
}
