using UnityEngine;

/// <summary>
/// Owns the player character: builds it from the selected skin, swings it on a touch and plays its
/// damage and donut effects.
/// </summary>
public class BabaManager : MonoBehaviour
{
    #region Instance
    private static BabaManager _instance;

    public static BabaManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(BabaManager)) as BabaManager;
                if (_instance == null)
                {
                    GameObject container = new GameObject("Baba Manager");
                    _instance = container.AddComponent<BabaManager>();
                }
            }

            return _instance;
        }
    }
    #endregion

    public enum AniState
    {
        Idle,
        Go,
        Damage
    }

    // Donut ring growth per second and the size at which it ends
    private const float DonutGrowSpeed = 10.0f;
    private const float DonutMaxScale = 3.0f;

    // One template per skin, indexed by curCharMode; each has an Animation with "idle", "go", "damage"
    public GameObject[] m_babaPrefebs;
    public GameObject m_donutEffect;

    public GameObject m_baba;
    public AniState m_aniState;
    public bool m_isDonutEffectScale;

    // Time.time at which the current "go" or "damage" clip ends
    private float m_aniEndTime;

    void Start()
    {
        m_donutEffect.transform.localScale = Vector3.zero;
    }

    void Update()
    {
        // Skin changes destroy the character, so it is rebuilt here for the current skin.
        if (m_baba == null)
        {
            CreateBaba();
        }

        GameManager.EGameState gameState = GameManager.Instance.m_gameState;
        if (m_aniState == AniState.Idle
            && Input.GetMouseButtonDown(0)
            && (gameState == GameManager.EGameState.Start || gameState == GameManager.EGameState.Tutorial))
        {
            PlayAni("go", AniState.Go);
        }
        else if (m_aniState != AniState.Idle && Time.time >= m_aniEndTime)
        {
            m_aniState = AniState.Idle;
            m_baba.GetComponent<Animation>().Play("idle");
        }

        if (m_isDonutEffectScale)
        {
            m_donutEffect.transform.localScale += Vector3.one * (DonutGrowSpeed * Time.deltaTime);
            if (m_donutEffect.transform.localScale.x >= DonutMaxScale)
            {
                m_donutEffect.transform.localScale = Vector3.zero;
                m_isDonutEffectScale = false;
            }
        }
    }

    void CreateBaba()
    {
        m_baba = (GameObject)Instantiate(m_babaPrefebs[DataManager.Instance.curCharMode.Value], transform.position, transform.rotation);
        m_aniState = AniState.Idle;
        m_baba.GetComponent<Animation>().Play("idle");
    }

    public void DamageAni()
    {
        PlayAni("damage", AniState.Damage);
    }

    void PlayAni(string a_clip, AniState a_state)
    {
        Animation animation = m_baba.GetComponent<Animation>();
        animation.Play(a_clip);
        m_aniState = a_state;
        m_aniEndTime = Time.time + animation[a_clip].length;
    }
}
