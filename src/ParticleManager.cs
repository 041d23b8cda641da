/*
 * Holds scene references to background and effect particle objects, reached through a lazily found
 * singleton. Callers pass an EParticle value to EmitBG or DisEmitBG. Within these, the BGAngry
 * case shows or hides m_bgAngry by enabling or disabling its renderer rather than its emitter.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour {

    // 파티클 오브젝트/
    // 배경 파티클
    public GameObject m_bgFire;
    public GameObject m_bgSmoke;
    public GameObject m_bgAngry;

    // 이펙트
    public GameObject m_starEffectPrefeb;
    public GameObject m_angryPointEffectPrefeb;

    


    /// <summary>
    /// easy singleton
    /// </summary>
    static ParticleManager _instance;

    /// <summary>
    /// The first access searches the scene and caches the result. If no instance exists, it creates
    /// a new GameObject whose prefab and particle fields are unassigned.
    /// </summary>
    public static ParticleManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ParticleManager)) as ParticleManager;

                if( _instance == null )
                {
                    _instance = (new GameObject("Particle Manager")).AddComponent<ParticleManager>();
                }
            }

            return _instance;
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void DisEmitBGAll()
    {
    }

    // 배경 파티클 핸들링
    public void EmitBG(EParticle a_eParticle)
    {
        switch(a_eParticle)
        {
            case EParticle.BGFire:

                break;
            case EParticle.BGSmoke:
                break;
            case EParticle.BGAngry:
                // Toggling the renderer hides the object without stopping its emitter, so
                // particles resume visibly when it is re-enabled.
                m_bgAngry.GetComponent<Renderer>().enabled = true;
                break;
        }
    }

    public void DisEmitBG(EParticle a_eParticle)
    {
        switch (a_eParticle)
        {
            case EParticle.BGFire:
                break;
            case EParticle.BGSmoke:
                break;
            case EParticle.BGAngry:
                m_bgAngry.GetComponent<Renderer>().enabled = false;
                break;
        }
    }
    /// <summary>
    /// Selects which background particle EmitBG and DisEmitBG act on.
    /// </summary>
    public enum EParticle
    {
        BGFire,
        BGSmoke,
        BGAngry,
    };
}
