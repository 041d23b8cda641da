using UnityEngine;

/// <summary>
/// Keeps a pool of angry points that are laid out ahead of the flying object, and the one on the
/// pigment logo high above the field.
/// </summary>
public class AngryPointBoxManager : MonoBehaviour
{
    #region Instance
    private static AngryPointBoxManager _instance;

    public static AngryPointBoxManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AngryPointBoxManager)) as AngryPointBoxManager;
                if (_instance == null)
                {
                    GameObject container = new GameObject("Angry Point Box Manager");
                    _instance = container.AddComponent<AngryPointBoxManager>();
                }
            }

            return _instance;
        }
    }
    #endregion

    private const int BoxCount = 10;

    // Seconds of flight between two points, and the extra random gap and height range
    private const float SpacingTime = 0.5f;
    private const float MinGap = 10.0f;
    private const float MaxGap = 20.0f;
    private const float MinHeight = 3.0f;
    private const float MaxHeight = 30.0f;

    public GameObject m_angryPointPrefeb;
    public GameObject m_pigmentAP;

    public GameObject[] m_angryPoints;

    private Vector3 m_parkPos = new Vector3(-100, 0, 0);

    /// <summary>
    /// Creates the pool once, parked and hidden.
    /// </summary>
    public void LateStart()
    {
        m_angryPoints = new GameObject[BoxCount];
        for (int i = 0; i < BoxCount; ++i)
        {
            m_angryPoints[i] = (GameObject)Instantiate(m_angryPointPrefeb, m_parkPos, Quaternion.identity);
            m_angryPoints[i].name = "Angry Point " + i;
            m_angryPoints[i].SetActive(false);
        }
    }

    /// <summary>
    /// Lays the points out ahead of a_posX; the faster the object flies, the wider the gaps.
    /// </summary>
    public void ResetAngryPointBox(float a_posX, float a_velocityX)
    {
        Vector3 pos = new Vector3(a_posX, 0, 0);
        for (int i = 0; i < BoxCount; ++i)
        {
            pos.x += Mathf.Abs(a_velocityX) * SpacingTime + Random.Range(MinGap, MaxGap);
            pos.y = Random.Range(MinHeight, MaxHeight);

            m_angryPoints[i].transform.position = pos;
            m_angryPoints[i].SetActive(true);
            m_angryPoints[i].GetComponent<AngryPointNormal>().m_isLive = true;
        }
    }

    /// <summary>
    /// Parks every pooled point when a throw ends.
    /// </summary>
    public void StopVelocityAnimation()
    {
        for (int i = 0; i < BoxCount; ++i)
        {
            m_angryPoints[i].GetComponent<AngryPointNormal>().m_isLive = false;
            m_angryPoints[i].transform.position = m_parkPos;
            m_angryPoints[i].SetActive(false);
        }
    }

    /// <summary>
    /// Makes the pigment-logo point collectable again for a new run.
    /// </summary>
    public void ResetPigmentAP()
    {
        m_pigmentAP.SetActive(true);
        m_pigmentAP.GetComponent<AngryPointNormal>().m_isLive = true;
    }
}
