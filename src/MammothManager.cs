/*
 * Owns a pool of 30 mammoth objects placed ahead along x, plus the shared push power their
 * triggers apply. LateStart must run first to create the pool. ResetMommoth then lays the mammoths
 * out past the punch start with random gaps, shows them in normal colour and resets the hit count;
 * PosResetMommoth only moves them. MommothPowerUp raises the power and tints them red, and
 * DisableMomoth hides all of them, which stops their triggers from pushing.
 */
using System.Collections;
using UnityEngine;

public class MammothManager : MonoBehaviour
{
	#region Instance
	private static MammothManager _instance;
	
	/// <summary>
	/// Finds the scene's MammothManager on first use, or creates one on a new object, and caches
	/// it.
	/// </summary>
	public static MammothManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MammothManager)) as MammothManager;
				if (_instance == null)
				{
					GameObject container = new GameObject("Mammoth Manager");
					_instance = container.AddComponent<MammothManager>();
				}
				
			}
			
			return _instance;
		}
	}
	#endregion

	public GameObject m_mammothPrefeb;

	public int m_momothCollisionCount = 0;
	public GameObject[] m_mammoths;
	public Vector2 m_momothPower;
	public GameObject m_mammothEffect;

	private Vector3 m_pos;
    private Color32 m_normalColor;
    private Color32 m_itemColor;

	// Use this for initialization
	void Start()
	{

	}

	public void LateStart()
	{
		// Creates the 30 pooled mammoths at x 100, turned 270 degrees about the up axis;
		// GameManager calls this once behind its m_isLateStart flag.
		m_mammoths = new GameObject[30];
		m_momothPower = new Vector2(7.0f, 30.0f);
		m_pos = new Vector3(100, 0, 0);
        m_normalColor = new Color32(232, 232, 232, 255);
        m_itemColor = new Color32(255, 0, 0, 255);
		for (int i = 0; i < 30; ++i)
		{
			m_mammoths[i] = (GameObject)Instantiate(m_mammothPrefeb, m_pos, Quaternion.AngleAxis(270.0f, Vector3.up));
		}
	}

    public void ResetMommoth(float a_posX)
    {
        // Base push is 15 forward and 27 up.
        m_momothPower.x = 15;
        m_momothPower.y = 27;

        int levelOffset =
           DataManager.Instance.GetSkinUnlock(DataManager.Instance.curCharMode.Value) - 1;

        // Alien multiplies the forward push by 1.02 plus 0.02 per extra unlock level, capped at 4
        // extra levels: 15 * 1.10 = 16.5 at the cap, and at unlock level 0 the offset is -1 and
        // the factor is 1.00.
        if (DataManager.Instance.curCharMode.Value == (int)ECharMode.Alien)
        {
           m_momothPower.x *= 1.02f + (0.02f * ((levelOffset > 4) ? 4 : levelOffset));
           print(1.02f + (0.02f * ((levelOffset > 4) ? 4 : levelOffset)));
           print(m_momothPower.x);
        }

        m_momothCollisionCount = 0;
        // The layout starts one punch force ahead of a_posX, and each mammoth adds a random gap of
        // 80 to 130 plus 5% of punch force; with force 114 the gaps run from 85.7 to 135.7.
        m_pos.x = GameManager.Instance.m_punchForce + a_posX;
        for (int i = 0; i < 30; ++i)
        {
             m_pos.x += Random.Range(
                 GameManager.Instance.m_punchForce * 0.05f + 80.0f, 
                 GameManager.Instance.m_punchForce * 0.05f + 130.0f);
             m_mammoths[i].transform.position = m_pos;
            // Shows again any mammoth hidden by DisableMomoth and clears any power-up tint.
            m_mammoths[i].transform.Find("Box001").GetComponent<Renderer>().enabled = true;
            m_mammoths[i].transform.Find("Box001").GetComponent<Renderer>().material.color = m_normalColor;
        }
    }
	
	public void PosResetMommoth(float a_posX)
	{		
		// Starts only 20% of punch force ahead and leaves visibility, colour and hit count
		// unchanged.
		m_pos.x = GameManager.Instance.m_punchForce * 0.2f + a_posX;
		for (int i = 0; i < 30; ++i)
		{
            m_pos.x += Random.Range(
                GameManager.Instance.m_punchForce * 0.05f + 80.0f,
                GameManager.Instance.m_punchForce * 0.05f + 130.0f);
			m_mammoths[i].transform.position = m_pos;
		}
	}

	/// <summary>
	/// Doubles the forward push to 30 and raises the vertical push to 45, with the same Alien bonus
	/// as ResetMommoth, and tints every mammoth red; ResetMommoth returns both to normal.
	/// </summary>
	public void MommothPowerUp()
	{
		m_momothPower.x = 30;
		m_momothPower.y = 45;

        int levelOffset =
            DataManager.Instance.GetSkinUnlock(DataManager.Instance.curCharMode.Value) - 1;
        
        if (DataManager.Instance.curCharMode.Value == (int)ECharMode.Alien)
        {
            m_momothPower.x *= 1.02f + (0.02f * ((levelOffset > 4) ? 4 : levelOffset));
        }

		// Color
		for (int i = 0; i < 30; ++i)
		{
            m_mammoths[i].transform.Find("Box001").GetComponent<Renderer>().material.color = m_itemColor;
		}
	}

	public void DisableMomoth()
	{
		for (int i = 0; i < 30; ++i)
		{
			// Box001 visibility is what the Mammoth triggers check, so hidden mammoths no longer
			// push.
			m_mammoths[i].transform.Find("Box001").GetComponent<Renderer>().enabled = false;
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
	
	public IEnumerator DisableMommothCoroutine()
	{
		// Waits half a second of scaled time before hiding the mammoths, so the hit that triggered
		// it still plays out.
		yield return new WaitForSeconds(0.5f);
		
		DisableMomoth();
	}
}
