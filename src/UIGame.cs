using UnityEngine;

/// <summary>
/// Game screen: starts the run when shown, keeps the HUD up to date and handles pause and
/// fast-forward. The item buttons call GameManager directly.
/// </summary>
public class UIGame : MonoBehaviour
{
    private static UIGame _instance;
    public static UIGame Instance { get { return _instance; } }

    public GameObject m_focusEffect;
    public GameObject m_pausePanel;

    // HUD
    public UILabel m_lifeLabel;
    public UILabel m_distanceLabel;
    public UILabel m_sumDistanceLabel;
    public UILabel m_rubyLabel;
    public UISprite m_angryGauge;

    private void Awake()
    {
        _instance = this;
    }

    public void SceneLoad(bool state = true)
    {
        UIController.Instance.SetLoadingProgress(1.0f);
    }

    public void SetActivity(bool _state)
    {
        if (_state)
        {
            m_focusEffect.SetActive(false);
            m_pausePanel.SetActive(false);
            GameManager.Instance.m_isFastForward = false;

            GameManager.Instance.StartGame();
        }
    }

    void Update()
    {
        GameManager gameManager = GameManager.Instance;
        // Fast-forward lasts for the flight it was pressed in: the throw's end clears it.
        if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eNone)
            gameManager.m_isFastForward = false;

        m_lifeLabel.text = gameManager.lifeCount.GetDisplayValue.ToString();
        m_distanceLabel.text = string.Format("{0:#,0} m", gameManager.distance.GetDisplayValue);
        m_sumDistanceLabel.text = string.Format("{0:#,0} m", gameManager.sumDistance.GetDisplayValue);
        m_rubyLabel.text = string.Format("{0:#,0}", gameManager.getRuby.GetDisplayValue);
        m_angryGauge.fillAmount = gameManager.m_curAngryGuage / gameManager.m_maxAngryGuage;
    }

    public void SwitchGameOverScene()
    {
        UIController.Instance.SwitchScene(UIController.EUIScene.GameOver);
    }

    void PauseClick()
    {
        GameManager.Instance.Pause();
        m_pausePanel.SetActive(true);
    }

    void ResumeClick()
    {
        GameManager.Instance.Resume();
        m_pausePanel.SetActive(false);
    }

    void FastForwardClick()
    {
        // Only while the object flies; FastFowardButton blocks the button at other times.
        if (PunchManager.Instance.m_collisionState != PunchManager.ECollisionState.eFly)
            return;

        GameManager.Instance.m_isFastForward = !GameManager.Instance.m_isFastForward;
        Time.timeScale = GameManager.Instance.m_isFastForward ? GameManager.Instance.fastForward : 1.0f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }
}
