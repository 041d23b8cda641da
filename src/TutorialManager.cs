using System.Collections;
using UnityEngine;

/// <summary>
/// Steps of the first-play tutorial: shows each step's hint and acts on entering it. FallingObject
/// and PunchManager move it through the steps that depend on the throw.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    #region Instance
    private static TutorialManager _instance;

    public static TutorialManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
                if (_instance == null)
                {
                    GameObject container = new GameObject("Tutorial Manager");
                    _instance = container.AddComponent<TutorialManager>();
                }
            }

            return _instance;
        }
    }
    #endregion

    public enum ETutorialState
    {
        TouchStay1,
        MoveTouch1,
        NotTouch1,
        Fly1,
        ApTouch1,
        Fail1,
        Success1,
        End
    }

    // The x under which FallingObject counts a landing as failed
    private const float SuccessPosX = 25f;
    // Seconds the first hint shows before the tutorial meteor comes, as CreateMeteo waits
    private const float MeteoDelay = 2f;

    public ETutorialState m_tutorialState;

    // Hint templates indexed by ETutorialState (End has none), added under m_motionParent
    public GameObject[] m_motionPrefebs;
    public GameObject m_motionParent;

    public GameObject m_curMotion;

    void Update()
    {
        // The tutorial throw succeeds once it has flown past the fail line; landing first sets Fail1.
        if (m_tutorialState == ETutorialState.Fly1
            && FallingObjectManager.Instance.m_meteoParent.transform.position.x > SuccessPosX)
        {
            m_tutorialState = ETutorialState.Success1;
            ChangeState();
        }
    }

    public void ChangeState()
    {
        Destroy(m_curMotion);

        if (m_tutorialState == ETutorialState.End)
        {
            GameManager.Instance.isTutorialState = false;
            GameManager.Instance.EndGame();
            return;
        }

        m_curMotion = NGUITools.AddChild(m_motionParent, m_motionPrefebs[(int)m_tutorialState]);

        if (m_tutorialState == ETutorialState.TouchStay1)
        {
            StartCoroutine(TutorialMeteo());
        }
    }

    IEnumerator TutorialMeteo()
    {
        yield return new WaitForSeconds(MeteoDelay);

        FallingObjectManager.Instance.TutorilaCreateMeteo();
        m_tutorialState = ETutorialState.MoveTouch1;
        ChangeState();
    }
}
