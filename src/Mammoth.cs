/*
 * Handles a single mammoth obstacle. When a Roket-tagged object enters it while its Box001 mesh is
 * shown, it throws the rocket forward and up using MammothManager's shared power, plays its
 * animation and sounds, and briefly slows time for a hit effect. Hits are counted on the manager,
 * and once the count reaches the mammoth skill level every mammoth is hidden after 0.5 seconds.
 */
using System.Collections;
using UnityEngine;

public class Mammoth : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Set in the trigger and consumed by Update, which starts SlowStart on the next frame.
    /// </summary>
    private bool m_isSlowSwitch = false;

    // Update is called once per frame
    void Update()
    {
        if (m_isSlowSwitch == true)
        {
            m_isSlowSwitch = false;
            StartCoroutine("SlowStart");
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Roket" && transform.Find("Box001").GetComponent<Renderer>().enabled == true)
        {
            var mammothMng = MammothManager.Instance;
            ++mammothMng.m_momothCollisionCount;
            // With skill level 0, the first hit already meets the count.
            if (mammothMng.m_momothCollisionCount >= DataManager.Instance.mammothSkillLevel.Value)
            {
                StartCoroutine(mammothMng.DisableMommothCoroutine());
            }

            m_isSlowSwitch = true;

            GetComponent<Animation>().Play("go");

            // mammoth로 들어오면 밀쳐내기
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.Mammoth);
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.AngryPointBox);

            // The forward push is added to the current speed, the vertical speed is replaced
            // outright, and z is zeroed.
            collider.GetComponent<Rigidbody>().velocity = new Vector3(
               collider.GetComponent<Rigidbody>().velocity.x + mammothMng.m_momothPower.x,
               mammothMng.m_momothPower.y,
               0);
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Roket" && transform.Find("Box001").GetComponent<Renderer>().enabled == true)
        {
            // Spins the rocket while it stays inside a visible mammoth.
            collider.GetComponent<Rigidbody>().AddTorque(0, 0, -500);
        }
    }

    IEnumerator SlowStart()
    {
        UIGame.Instance.m_focusEffect.SetActive(true);
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eSlow;
        // At timeScale 0.1, the scaled 0.05 second wait lasts about 0.5 real seconds.
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        yield return new WaitForSeconds(0.05f);

        UIGame.Instance.m_focusEffect.SetActive(false);
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eFly;
        // Restores 2.0 under fast-forward and 1.0 otherwise, matching Resume.
        if (GameManager.Instance.m_isFastForward == true)
        {
            Time.timeScale = 2.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
        }
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }
}
