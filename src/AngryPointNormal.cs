using UnityEngine;

/// <summary>
/// One angry point (rubies): collected once while live, when the flying object touches it or the
/// player taps it.
/// </summary>
public class AngryPointNormal : MonoBehaviour
{
    // Rubies per point before the AP skill
    private const int BaseRuby = 10;

    public bool m_isLive;

    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Roket")
        {
            Collect();
        }
    }

    // NGUI click (a tap on the point's collider)
    void OnClick()
    {
        Collect();
    }

    void Collect()
    {
        if (!m_isLive)
            return;

        m_isLive = false;

        // Each AP skill level adds the base again; the Santa skin (3) gets a third more.
        int ruby = BaseRuby * (1 + DataManager.Instance.moreRubySkillLevel.Value);
        if (DataManager.Instance.curCharMode.Value == 3)
        {
            ruby += ruby / 3;
        }

        GameManager.Instance.getRuby.Value += ruby;
        DataManager.Instance.haveRuby.Value += ruby;

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.AngryPointBox);

        GameObject effect = (GameObject)Instantiate(ParticleManager.Instance.m_angryPointEffectPrefeb, transform.position, Quaternion.identity);
        Destroy(effect, 1.0f);

        if (gameObject == AngryPointBoxManager.Instance.m_pigmentAP)
        {
            GameManager.Instance.m_isReachedPigmentLogo = true;
        }

        gameObject.SetActive(false);
    }
}
