/*
 * Runs the punch hit on falling objects. When an object tagged "Roket" enters this trigger while
 * BabaManager's animation state is Go and the shared collision state is eNone, it scores the hit
 * from the "go" clip timing and from the angle to a guide line, then launches the object. The
 * state then moves to eSlow for a perfect hit or straight to eFly. Update reads that state every
 * frame to grow and fade a dust effect, and SlowStart moves eSlow on to eFly. Collider names and
 * tags also drive achievement counters, and within this class only Start sets the state to eNone.
 */
using System.Collections;
using UnityEngine;

public class PunchManager : MonoBehaviour
{

    /// <summary>
    /// In this class the flow is eNone to eSlow to eFly for a perfect or celestial hit, or eNone to
    /// eFly for a normal punch; no code here assigns eCollision.
    /// </summary>
    public enum ECollisionState
    {
        eNone,       //처음 상태
        eCollision,  //roket이랑 충돌
        eSlow,       //충돌 후 슬로우 모션 동작
        eFly         //슬로우 모션후 날라가는 중
    }


    public GameObject m_dustEffectPivot;
    public GameObject m_dustEffect;
    /// <summary>
    /// Stays false for the first Update frame of a phase and becomes true at the end of it, so
    /// scaling begins one frame later.
    /// </summary>
    public bool m_effectScaleSwitch;
    public ECollisionState m_collisionState;

    /// <summary>
    /// Only x and y are ever written, so z keeps its default of zero and the launch stays in the XY
    /// plane.
    /// </summary>
    private Vector3 m_reflectionDirect;

    /// <summary>
    /// Timing gauge. After a rocket punch it lies between 0.4 and 1.
    /// </summary>
    private float m_funchGage;
    /// <summary>
    /// Angle gauge. It lies between 0.4 and 1, with 1 when the hit direction matches this object's
    /// direction from the guide line.
    /// </summary>
    private float m_reflectionGage;
    private float reflectionAngle;
    /// <summary>
    /// One-shot flag, so SlowStart is started only once per slow phase instead of every frame.
    /// </summary>
    private bool m_isSlowSwitch;

    private BabaManager m_babaManager;
    GameManager m_gameManager;

    /// <summary>
    /// Kept in a field so OnTriggerStay can reapply the spin from the last punch. It is zero before
    /// any punch.
    /// </summary>
    float m_torque;
    float deltaAngle;

    public Transform m_gideLine;

    public GameObject m_bg1Plane;
    public GameObject m_bg1water;
    public GameObject m_bg2Smoke;

    public GameObject m_shadow;


    //=== Singleton ===
    static PunchManager _instance;
    public static PunchManager Instance
    {
        get
        {

            // Uses an existing PunchManager in the scene if there is one, and otherwise creates a
            // new GameObject to hold one.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PunchManager)) as PunchManager;
                if (_instance == null)
                {
                    GameObject container = new GameObject("Punch Manager");
                    _instance = container.AddComponent<PunchManager>();
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Every scene object is looked up by exact name. A missing one makes the following accesses
    /// throw. The backgrounds and the shadow stay hidden until the first rocket punch.
    /// </summary>
    void Start()
    {
        m_dustEffectPivot = GameObject.Find("Dust Effect Scale Pivot");
        m_dustEffect = GameObject.Find("Dust Effect");
        m_dustEffectPivot.transform.localScale = Vector3.zero;
        m_collisionState = ECollisionState.eNone;
        m_babaManager = BabaManager.Instance;
        m_gameManager = GameManager.Instance;

        m_bg1Plane = GameObject.Find("BG1plane");
        m_bg1water = GameObject.Find("BG1water");
        m_bg2Smoke = GameObject.Find("BG2smoke");

        m_shadow = GameObject.Find("Shadow");
        m_gideLine = GameObject.Find("GideLine").transform;

        m_bg1Plane.GetComponent<Renderer>().enabled = false;
        m_bg1water.GetComponent<Renderer>().enabled = false;
        m_bg2Smoke.GetComponent<Renderer>().enabled = false;
        m_shadow.GetComponent<Renderer>().enabled = false;

        ResetDustEffect();
    }

    void Update()
    {
        // Goes through Instance rather than this, so the state read here is the singleton's.
        if (Instance.m_collisionState == ECollisionState.eSlow)
        {
            if (m_isSlowSwitch)
            {
                StartCoroutine("SlowStart");
                m_isSlowSwitch = false;
            }


            // Growth stops once x reaches 2.7, and the alpha fade starts only after x passes 2.
            if (m_dustEffectPivot.transform.localScale.x < 2.7f)
            {
                if (m_effectScaleSwitch)
                {
                    // Time.deltaTime is scaled by timeScale. At 60 fps under the 0.01 slow motion,
                    // each frame adds about 140 × 0.000167 ≈ 0.023 to x and y, while z gains a
                    // flat 1 per frame.
                    m_dustEffectPivot.transform.localScale += new Vector3(140f * Time.deltaTime, 140f * Time.deltaTime, 1f);

                    if (m_dustEffectPivot.transform.localScale.x > 2f)
                    {
                        m_dustEffect.GetComponent<Renderer>().material.color -= new Color(0, 0, 0, 200f * Time.deltaTime);
                    }
                }
                m_effectScaleSwitch = true;
            }

        }
        else if (Instance. m_collisionState == ECollisionState.eFly)
        {
            if (m_dustEffectPivot.transform.localScale.x < 2.7f)
            {
                if (m_effectScaleSwitch)
                {
                    // Under normal time at 60 fps, each frame adds about 7 × 0.0167 ≈ 0.117.
                    // Starting from the scale of 1 set on a punch, x reaches 2.7 in roughly 15
                    // frames.
                    m_dustEffectPivot.transform.localScale += new Vector3(7f * Time.deltaTime, 7f * Time.deltaTime, 1f);
                    if (m_dustEffectPivot.transform.localScale.x > 2f)
                    {
                        m_dustEffect.GetComponent<Renderer>().material.color -= new Color(0, 0, 0, 10f * Time.deltaTime);
                    }
                }
                m_effectScaleSwitch = true;
            }
        }
        else
        {
            // Any other state resets the effect on every frame, which repeats the name lookups in
            // ResetDustEffect each time.
            ResetDustEffect();
        }
    }

    /// <summary>
    /// Finds both dust objects again, collapses the pivot to zero scale, and restores full alpha
    /// while keeping the material's RGB.
    /// </summary>
    public void ResetDustEffect()
    {
        m_dustEffectPivot = GameObject.Find("Dust Effect Scale Pivot");
        m_dustEffect = GameObject.Find("Dust Effect");
        m_dustEffectPivot.transform.localScale = Vector3.zero;
        m_dustEffect.GetComponent<Renderer>().material.color = new Color(m_dustEffect.GetComponent<Renderer>().material.color.r, m_dustEffect.GetComponent<Renderer>().material.color.g, m_dustEffect.GetComponent<Renderer>().material.color.b, 1f);
        m_effectScaleSwitch = false;
    }

    IEnumerator SlowStart()
    {
        // Scaling fixedDeltaTime along with timeScale keeps the number of physics steps per real
        // second the same during slow motion.
        Time.timeScale = 0.01f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // WaitForSeconds counts scaled time. At timeScale 0.01, 0.016 game seconds last about 1.6
        // real seconds before time returns to normal.
        yield return new WaitForSeconds(0.016f);
        Instance.m_collisionState = ECollisionState.eFly;
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Requiring eNone allows only one rocket punch until something else resets the state.
        if (collider.gameObject.CompareTag("Roket") && m_babaManager.m_aniState == BabaManager.AniState.Go && Instance.m_collisionState == ECollisionState.eNone)
        {
            SoundManager.Instance.PlayBGM(SoundManager.EBGM.Fly);
            m_bg1Plane.GetComponent<Renderer>().enabled = true;
            m_bg1water.GetComponent<Renderer>().enabled = true;
            m_bg2Smoke.GetComponent<Renderer>().enabled = true;
            m_shadow.GetComponent<Renderer>().enabled = true;

            // A particle object named "Bat" is switched on. Any other particle is expected to
            // carry a ParticleEmitter.
            if (collider.gameObject.GetComponent<FallingObject>().m_particle.name == "Bat")
            {
                collider.gameObject.GetComponent<FallingObject>().m_particle.SetActive(true);
            }
            else
            {
                collider.gameObject.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().emit = true;
            }

            m_effectScaleSwitch = false;
            m_babaManager.m_isDonutEffectScale = true;
            collider.GetComponent<FallingObject>().m_isCollisionPunch = true;
            collider.GetComponent<Animation>().Stop();

            // The integer Random.Range excludes its maximum, so the torque falls between -400 and
            // -599 on each axis.
            m_torque = -Random.Range(400, 600);
            collider.GetComponent<Rigidbody>().AddTorque(m_torque, m_torque, m_torque);

            //펀치했을때 펀치 강도, 각도 결정 값
            {
                // This is the elapsed fraction of the "go" clip. A reading of exactly 0 counts as
                // a full swing, and the remap to 0.4 plus 0.6 times the fraction turns 0.5 into
                // 0.7.
                m_funchGage = m_babaManager.m_baba.GetComponent<Animation>()["go"].time / m_babaManager.m_baba.GetComponent<Animation>()["go"].length;
                if (m_funchGage == 0f)
                {
                    m_funchGage = 1f;
                }
                m_funchGage = 0.4f + (m_funchGage * 0.6f);
                if (m_funchGage > 1f)
                {
                    m_funchGage = 1f;
                }

                //기둥에 부딪치는 방향 계산

                m_reflectionDirect.x = collider.transform.position.x - m_gideLine.position.x;
                // Direction from the guide line to the punched object, normalized in XY.
                m_reflectionDirect.y = collider.transform.position.y - m_gideLine.position.y;
                m_reflectionDirect.Normalize();

                //부딪친 방향으로 발사되는 방향
                reflectionAngle = Mathf.Atan2(m_reflectionDirect.y, m_reflectionDirect.x);
                // Converts to degrees, in the range -180 to 180.
                reflectionAngle *= 180f / Mathf.PI;

                //현재 위치 방향
                float currentDirX = this.transform.position.x - m_gideLine.position.x;
                // This object's own direction from the guide line, used as the ideal launch angle.
                float currentDirY = this.transform.position.y - m_gideLine.position.y;
                float currentAngle = Mathf.Atan2(currentDirY, currentDirX);
                currentAngle *= 180f / Mathf.PI;

                //부딪친 방향 값과 현재 방향값... 값이 낮을수록 받을 점수가 높음
                deltaAngle = Mathf.Abs(currentAngle - reflectionAngle);

                // Worked values: 3° gives (100 − 4.5) × 0.01 = 0.955, 7° gives (100 − 31.5) × 0.01
                // = 0.685, 9° gives 0.46, and 10° or more gives 0.4. The difference is not wrapped
                // around 360°.
                if (deltaAngle <= 2f)
                    m_reflectionGage = 1f;
                else if ( deltaAngle < 4f)
                    m_reflectionGage = (100f - (deltaAngle * 1.5f)) * 0.01f;
                else if (deltaAngle < 6f)
                    m_reflectionGage = (100f - (deltaAngle * 3f)) * 0.01f;
                else if ( deltaAngle < 8f)
                    m_reflectionGage = (100f - (deltaAngle * 4.5f)) * 0.01f;
                else if ( deltaAngle < 10f)
                    m_reflectionGage = (100f - (deltaAngle * 6f)) * 0.01f;
                else
                    m_reflectionGage = 0.4f;

                // Keeps the angle gauge from falling below 0.4.
                if (m_reflectionGage < 0.4f)
                {
                    m_reflectionGage = 0.4f;
                }

                //인회전, 분노회전 점수 보정처리
                int maxScore = 100;
                if (GameManager.Instance.m_isAngryBABA)
                {
                    // The unlock count minus one, floored at 0. In modes 2, 5 and 6 it is capped
                    // at 4, so maxScore runs from 112 to 120; for example skinId 3 gives 118.
                    int skinId = DataManager.Instance.GetSkinUnlock(DataManager.Instance.curCharMode.Value) - 1;

                    if (skinId < 0)
                    {
                        skinId = 0;
                    }

                    if(DataManager.Instance.curCharMode.Value == 2 || DataManager.Instance.curCharMode.Value == 5 || DataManager.Instance.curCharMode.Value == 6)
                    {
                        maxScore = 112 + (2 * (skinId > 4 ? 4 : skinId ));
                    }
                    else
                    {
                        maxScore = 110;
                    }
                }

                // The int cast truncates. A timing gauge of 0.7 with maxScore 100 gives 70.
                m_gameManager.timingCount = (int)(m_funchGage * maxScore);
                m_gameManager.angleCount = (int)(m_reflectionGage * maxScore);


                //일정값 이상의 정도의 펀치라면 슬로우 동작 시작 아니라면 바로 날라가는 처리
                //perfect hit 처리부분
                if( m_funchGage + m_reflectionGage >= 1.8f)
                {
                    // A perfect hit needs the two gauges to sum to at least 1.8. Since each is at
                    // most 1, both must be at least 0.8, for example 0.9 + 0.9.
                    SoundManager.Instance.PlayEffect(SoundManager.EEffect.PerfectPunch);

                    Instance.m_collisionState = ECollisionState.eSlow;
                    // Update sees this flag on its next eSlow frame and starts SlowStart, which
                    // later changes the state to eFly.
                    m_isSlowSwitch = true;
                    m_gameManager.m_isPerfectHit = true;

                    // Vibration is tied to the sound setting.
                    if (SoundManager.Instance.bSoundOn)
                    {
                        StartCoroutine(ShowVibrate());
                    }
                }
                else
                {
                    SoundManager.Instance.PlayEffect(SoundManager.EEffect.Punch);

                    // A normal punch skips slow motion, and the dust effect grows at the slower
                    // eFly rate.
                    Instance.m_collisionState = ECollisionState.eFly;
                    m_gameManager.m_isPerfectHit = false;
                }
            }

            if (m_gameManager.m_gameState == GameManager.EGameState.Tutorial)
            {
                if (TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.NotTouch1)
                {
                    TutorialManager.Instance.m_tutorialState = TutorialManager.ETutorialState.Fly1;
                    TutorialManager.Instance.ChangeState();
                }
                // Tutorial launches use a fixed factor of 120 × 0.8 = 96, so perfect gauges give a
                // speed of 96 along the hit direction.
                collider.GetComponent<Rigidbody>().velocity = m_reflectionDirect * m_funchGage * m_reflectionGage * 120f * 0.8f;
            }
            else
            {
                //분노시 단일 데미지 처리
                float damagerate = 0;
                // Damage rate is 0.77 normally. When angry it is 1.0 in modes 2, 5 and 6 and 0.92
                // otherwise, and anger is cleared 0.5 seconds later.
                if (!GameManager.Instance.m_isAngryBABA)
                {
                    damagerate = 0.77f;
                }
                else if( GameManager.Instance.m_isAngryBABA)
                {
                    if(DataManager.Instance.curCharMode.Value == 2 || DataManager.Instance.curCharMode.Value == 5 || DataManager.Instance.curCharMode.Value == 6)
                    {
                        damagerate = 1f;
                    }
                    else
                    {
                        damagerate = 0.92f;
                    }

                    StartCoroutine(DisableAngry());
                }

                // Speed is the product of both gauges, the game's punch force and the damage rate,
                // so the lowest gauges cut it to 0.16 of the full value.
                collider.GetComponent<Rigidbody>().velocity = m_reflectionDirect * m_funchGage * m_reflectionGage * m_gameManager.m_punchForce * damagerate;
                ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGFire);
                ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGSmoke);
            }

            // The punched object's horizontal speed is passed on to the angry point boxes.
            AngryPointBoxManager.Instance.ResetAngryPointBox(0, collider.GetComponent<Rigidbody>().velocity.x);
            // Restarts the dust pivot at scale 1, so Update grows it from there.
            m_dustEffectPivot.transform.localScale = new Vector3(1f, 1f, 0f);
        }

        //보스 업적 달성 처리
        if (collider.name == "Meteo Parent")
        {
            // These checks run for every collider that enters, whether or not it was punched and
            // in any collision state. A counter rises only when CheckAmountValue returns true.
            if (DataManager.Instance.curCharMode.Value == (int)CharMode.CHAR_GIANT)
            {
                if(AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingMeteoGiantBABA))
                    DataManager.Instance._punchingMeteoGiantBABACount.Value += 1;
            }
            if (DataManager.Instance.curCharMode.Value == (int)CharMode.CHAR_ROBOT)
            {
                if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingMetaoRobotBABA))
                    DataManager.Instance._punchingMetaoRobotBABACount.Value += 1;
            }
        }
        else if (collider.name == "UFO Parent")
        {
            if (DataManager.Instance.curCharMode.Value == (int)CharMode.CHAR_ZOMBIE)
            {
                if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingUFOZombieBABA))
                    DataManager.Instance._punchingUFOZombieBABACount.Value += 1;
            }
        }
        else if (collider.name == "Bug Parent")
        {
            if (DataManager.Instance.curCharMode.Value == (int)CharMode.CHAR_GOLEM)
            {
                if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingBugGolemBABA))
                    DataManager.Instance._punchingBugGolemBABACount.Value += 1;
            }
        }
        else if (collider.name == "Drum Parent")
        {
            if (DataManager.Instance.curCharMode.Value == (int)CharMode.CHAR_SANTA)
            {
                if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingWasteSantaBABA))
                    DataManager.Instance._punchingWasteSantaBABACount.Value += 1;
            }
        }
        else if (collider.name == "Roket1 Parent" || collider.name == "Roket2 Parent")
        {
            if (DataManager.Instance.curCharMode.Value == (int)CharMode.CHAR_GANG)
            {
                if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingMissileGangBABA))
                    DataManager.Instance._punchingMissileGangBABACount.Value += 1;
            }
        }

        // Moon, Jupiter and Ray hits need only the Go animation, not the eNone state, and they
        // always enter slow motion.
        if (collider.gameObject.CompareTag("Moon") || collider.gameObject.CompareTag("Jupiter") || collider.gameObject.CompareTag("Ray"))
        {
            if (m_babaManager.m_aniState == BabaManager.AniState.Go)
            {
                if (collider.gameObject.CompareTag("Moon") )
                {
                    if(AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingMoon))
                        DataManager.Instance._punchingMoonCount.Value += 1;
                }
                else if (collider.gameObject.CompareTag("Jupiter"))
                {
                    if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingJupiter))
                        DataManager.Instance._punchingJupiterCount.Value += 1;
                }
                else if (collider.gameObject.CompareTag("Ray") )
                {
                    if(AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.PunchingRay))
                        DataManager.Instance._punchingRayCount.Value += 1;
                }


                m_effectScaleSwitch = false;
                m_babaManager.m_isDonutEffectScale = true;

                Instance.m_collisionState = ECollisionState.eSlow;
                m_isSlowSwitch = true;

                // Here the timing gauge is the raw clip fraction, without the 0.4 to 1 remap used
                // for rockets.
                m_funchGage = m_babaManager.m_baba.GetComponent<Animation>()["go"].time / m_babaManager.m_baba.GetComponent<Animation>()["go"].length;
                collider.gameObject.GetComponent<Moon>().TriggerMoon(15);
                StartCoroutine(DisableAngry());

                // The angry item flag is set in the same frame, before DisableAngry clears the
                // anger half a second later.
                if (GameManager.Instance.m_isAngryBABA)
                {
                    GameManager.Instance.m_isAngryItem = true;
                }
            }
        }
    }


    private void OnTriggerStay(Collider collider)
    {
        // A successful punch leaves eNone, so this only spins rockets still inside the trigger
        // that were not punched, using the stored torque.
        if (collider.gameObject.CompareTag("Roket") && m_babaManager.m_aniState == BabaManager.AniState.Go && Instance.m_collisionState == ECollisionState.eNone)
        {
            collider.GetComponent<Rigidbody>().AddTorque(m_torque, m_torque, m_torque);
        }
    }

    /// <summary>
    /// Waits 0.5 scaled seconds, then ends the angry mode, stops the angry background particles and
    /// empties the gauge.
    /// </summary>
    IEnumerator DisableAngry()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.Instance.m_isAngryBABA = false;
        ParticleManager.Instance.DisEmitBG(ParticleManager.EParticle.BGAngry);
        GameManager.Instance.m_curAngryGuage = 0f;
    }


    IEnumerator ShowVibrate()
    {
        // The delay counts scaled time, so slow motion stretches it.
        yield return new WaitForSeconds(0.005f);
        Handheld.Vibrate();
    }

}
