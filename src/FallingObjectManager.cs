/*
 * Runs the cycle of falling objects that the player punches, and turns a punched object's sideways
 * travel into GameManager's distance value every frame. CreateMeteo picks an object and an
 * animation from the power skill level and hands off to ObjectAnimationChoice. That method resets
 * collision state, the mammoth and the camera move points, then initializes the chosen object.
 * ReCreateMeteo replays the last pick after a delay. ResetRoket, ReStartRoket and PastCreateRoket
 * restart all seven objects and relaunch a coroutine by name. CameraPosReset restores the camera
 * positions captured in Start, which must run first, and zeroes the background scroll offsets.
 */
using UnityEngine;
using System.Collections;


public
class FallingObjectManager
    : MonoBehaviour
{
    /// <summary>
    /// Each of these seven objects carries a FallingObject component. Update checks them in this
    /// declaration order, and ResetRoket restarts all of them.
    /// </summary>
    public GameObject m_meteoParent = null;
    public GameObject m_ufoParent = null;
    public GameObject m_bugParent = null;
    public GameObject m_drumParent = null;
    public GameObject m_roket1Parent = null;
    public GameObject m_roket2Parent = null;
    public GameObject m_pumpkinParent = null;

    /// <summary>
    /// Moon, Jupiter and ray each carry a Moon component. The Create coroutines set its m_isLive
    /// flag before playing their animations.
    /// </summary>
    public GameObject m_moon = null;
    public GameObject m_jupiter = null;
    public GameObject m_ray = null;
    public GameObject m_mammothPrefeb;
    public GameObject m_mammothManager = null;
    public GameObject m_mammoth = null;

    private bool m_isMammoth;

    /// <summary>
    /// Index 0 to 5 into the switch in ObjectAnimationChoice: meteor, drum, bug, UFO, rocket,
    /// pumpkin. It is kept between calls, so ReCreateMeteo replays the same object without rolling
    /// again.
    /// </summary>
    private int m_objectChoice;
    /// <summary>
    /// Either 1 or 2, appended to the clip name, so 2 on a drum gives "DrumAni2". For rockets it
    /// also decides which rocket's collider becomes a trigger.
    /// </summary>
    private int m_animationChoice;

    //전체적인 미터 수치 작용 증가치
    private const int m_meterMultiple = 10;

    //무지개 업적 or 재도전 업적 의 점수 보너스 작용
    float _scoreBonusePercent;

    //걸어지는 배경화면 목록
    public GameObject m_BG1plane = null;
    public GameObject m_BG1water = null;

    public GameObject m_BG2mountain = null;
    public GameObject m_BG2sky = null;
    public GameObject m_BG2smoke = null;

    public GameObject m_BG3space1 = null;
    public GameObject m_BG3space2 = null;

    public GameObject m_BG4heaven1 = null;
    public GameObject m_BG4heaven2 = null;

    public GameObject m_BGaurora1 = null;
    public GameObject m_BGaurora2 = null;
    public GameObject m_BGaurora3 = null;

    public GameObject m_BGcloude1 = null;
    public GameObject m_BGcloude2 = null;
    public GameObject m_BGcloude3 = null;

    public GameObject m_Shadow = null;

    /// <summary>
    /// Start fills these from each background object's Sprite component, replacing any inspector
    /// values. CameraPosReset zeroes their m_offset.
    /// </summary>
    public Sprite m_BG1planeSprite = null;
    public Sprite m_BG1waterSprite = null;

    public Sprite m_BG2mountainSprite = null;
    public Sprite m_BG2skySprite = null;
    public Sprite m_BG2smokeSprite = null;

    public Sprite m_BG3space1Sprite = null;
    public Sprite m_BG3space2Sprite = null;

    public Sprite m_BG4heaven1Sprite = null;
    public Sprite m_BG4heaven2Sprite = null;

    public Sprite m_BGaurora1Sprite = null;
    public Sprite m_BGaurora2Sprite = null;
    public Sprite m_BGaurora3Sprite = null;

    public Sprite m_BGcloude1Sprite = null;
    public Sprite m_BGcloude2Sprite = null;
    public Sprite m_BGcloude3Sprite = null;

    /// <summary>
    /// Its position is copied into m_fixingPos once, in Start.
    /// </summary>
    public GameObject m_fixingPoint = null;
    public GameObject m_backCamera = null;
    public GameObject m_frontCamera = null;

    public GameObject m_boundParticle = null;

    //마르스 중심 좌표
    public Transform m_marsCenter = null;

    //목성 중심 좌표
    public Transform m_jupiterCenter = null;

    //화면 연출을 위한 카메라 오리지널 위치좌표
    public Vector3 m_sorceCameraPoint;
    /// <summary>
    /// Start captures these from the live cameras, together with m_sorceCameraPoint. CameraPosReset
    /// and the move-point resets copy them back.
    /// </summary>
    public Vector3 m_sorceBackCameraPoint;
    public Vector3 m_sorceFrontCameraPoint;

    //화면 연출을 위한 카메라 이동 위치좌표
    public Vector3 m_cameraMovePoint;
    /// <summary>
    /// These equal the source points after Start, ObjectAnimationChoice and TutorilaCreateMeteo, so
    /// each new drop begins with the move points at the originals.
    /// </summary>
    public Vector3 m_backCameraMovePoint;
    public Vector3 m_frontCameraMovePoint;

    //로켓 이동 위치 고정 좌표
    public Vector3 m_fixingPos;

    public bool m_isMommothTrigger = false;

    //워닝 프리펩
    public GameObject m_warningEffectPrefeb = null;

    static FallingObjectManager _instance; /// Instance

    GameManager gameManager;

    /// <summary>
    /// Resolves the singleton lazily: it uses the cached field first, then searches the scene. If
    /// no instance exists, it creates a new GameObject named "Falling Object Manager" with this
    /// component attached.
    /// </summary>
    public static FallingObjectManager Instance /// Instance get method
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(FallingObjectManager)) as FallingObjectManager;
                if (_instance == null)
                    _instance = new GameObject("Falling Object Manager").AddComponent<FallingObjectManager>();
            }

            return _instance;
        }
    }

    public
    void
    OnApplicationQuit()
    {
        _instance = null;
    }

    private
    void
    Start()
    {
        // Cached here because Update and ObjectAnimationChoice use it through the field rather
        // than through GameManager.Instance.
        gameManager = GameManager.Instance;

        // All fourteen background objects must be assigned, since each lookup dereferences the
        // object.
        m_BG1planeSprite = m_BG1plane.GetComponent<Sprite>();
        m_BG1waterSprite = m_BG1water.GetComponent<Sprite>();

        m_BG2mountainSprite = m_BG2mountain.GetComponent<Sprite>();
        m_BG2skySprite = m_BG2sky.GetComponent<Sprite>();
        m_BG2smokeSprite = m_BG2smoke.GetComponent<Sprite>();

        m_BG3space1Sprite = m_BG3space1.GetComponent<Sprite>();
        m_BG3space2Sprite = m_BG3space2.GetComponent<Sprite>();

        m_BG4heaven1Sprite = m_BG4heaven1.GetComponent<Sprite>();
        m_BG4heaven2Sprite = m_BG4heaven2.GetComponent<Sprite>();

        m_BGaurora1Sprite = m_BGaurora1.GetComponent<Sprite>();
        m_BGaurora2Sprite = m_BGaurora2.GetComponent<Sprite>();
        m_BGaurora3Sprite = m_BGaurora3.GetComponent<Sprite>();

        m_BGcloude1Sprite = m_BGcloude1.GetComponent<Sprite>();
        m_BGcloude2Sprite = m_BGcloude2.GetComponent<Sprite>();
        m_BGcloude3Sprite = m_BGcloude3.GetComponent<Sprite>();

        // Captured before any drop runs; these originals are what CameraPosReset and the
        // move-point resets restore. Until Start has run they are zero vectors.
        m_sorceCameraPoint = Camera.main.transform.position;
        m_sorceBackCameraPoint = m_backCamera.transform.position;
        m_sorceFrontCameraPoint = m_frontCamera.transform.position;

        m_cameraMovePoint = m_sorceCameraPoint;
        m_backCameraMovePoint = m_sorceBackCameraPoint;
        m_frontCameraMovePoint = m_sorceFrontCameraPoint;

        m_fixingPos = m_fixingPoint.transform.position;
    }

    /// <summary>
    /// Each frame, the first object in fixed order whose FallingObject reports a punch collision
    /// drives the distance, and later objects are not checked that frame. Distance is (x − 3.5) ×
    /// 10 × bonus, truncated to int: x = 5.5 with bonus 1.02 gives 2 × 10 × 1.02 = 20.4, stored as
    /// 20. At x ≤ 3.5 the value is left as it was. When no object is punched, it is set to 0.
    /// </summary>
    private
    void
    Update()
    {
        //로켓 충돌시 스코어 계산
        if (m_meteoParent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //운석 스코어 계산
            if (m_meteoParent.transform.position.x > 3.5f)
            {
                // CreateMeteo sets the bonus to 1 + 0.003 per achievement + 0.0005 per
                // re-achievement, so 10 and 20 give 1.04. Before CreateMeteo first runs the field
                // is 0, so this yields 0.
                gameManager.distance.Value = (int)((m_meteoParent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }
        }
        else if (m_ufoParent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //UFO 스코어 계산
            if (m_ufoParent.transform.position.x > 3.5f)
            {
                gameManager.distance.Value = (int)((m_ufoParent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }
        }
        else if (m_bugParent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //BUG 스코어 계산
            if (m_bugParent.transform.position.x > 3.5f)
            {
                gameManager.distance.Value = (int)((m_bugParent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }
        }
        else if (m_drumParent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //드럼통 스코어 계산
            if (m_drumParent.transform.position.x > 3.5f)
            {
                gameManager.distance.Value = (int)((m_drumParent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }
        }
        else if (m_roket1Parent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //로켓1 스코어 계산
            if (m_roket1Parent.transform.position.x > 3.5f)
            {
                gameManager.distance.Value = (int)((m_roket1Parent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }

            //로켓이 비행모드이면 로켓 파티클 수치 증가
            if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly)
            {
                // Raises the trail from the 10 set at launch to 30 once the punch state is eFly.
                m_roket1Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
                m_roket1Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;
            }
        }
        else if (m_roket2Parent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //로켓2 스코어 계산
            if (m_roket2Parent.transform.position.x > 3.5f)
            {
                gameManager.distance.Value = (int)((m_roket2Parent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }

            //로켓이 비행모드이면 로켓 파티클 수치 증가
            if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly)
            {
                // Same rule as the first rocket, applied to whichever rocket half was punched.
                m_roket2Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
                m_roket2Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;
            }
        }
        else if (m_pumpkinParent.GetComponent<FallingObject>().m_isCollisionPunch == true)
        {
            //호박 스코어 계산
            if (m_pumpkinParent.transform.position.x > 3.5f)
            {
                gameManager.distance.Value = (int)((m_pumpkinParent.transform.position.x - 3.5f) * m_meterMultiple * _scoreBonusePercent);         // 이동거리 갱신
            }
        }
        else
        {
            // Reached only when none of the seven objects is flagged as punched.
            gameManager.distance.Value = 0;
        }
    }

    //반복해서 운석 생성하기
    private
    void
    CreateMeteoReset()
    {
        StartCoroutine("CameraPosResetCoroutine");
    }

    //운석 생성기
    public
    IEnumerator
    CreateMeteo()
    {
        //점수 보너스 계산식
        _scoreBonusePercent = 1 + (DataManager.Instance._achevieCount.Value * 0.003f) + (DataManager.Instance._reAchvieCount.Value * 0.0005f);

        // Cleared here, before the wait, and again in ObjectAnimationChoice, so collision state
        // from the last drop is reset before the next one.
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;

        // A life is spent only after this 2 second pause. Stopping the coroutine by name during
        // the pause, as ReStartRoket and ResetRoket do, cancels both the life loss and the spawn.
        yield return new WaitForSeconds(2f);

        //라이프 감소시키기
        GameManager.Instance.lifeCount.Value--;

        //랜덤으로 오브젝트 초이스

        //기본 에니메이션 출연체는 운석
        if (DataManager.Instance.powerSkillLevel.Value <= 2)
        {
            // Bands by power skill level, where integer Random.Range excludes its upper bound.
            // Levels up to 2 give only the meteor, 3 adds the drum, 4 the bug, 5 the UFO, and 6
            // and up the rocket.
            m_objectChoice = 0;
        }
        //운석 or 드럼통
        else if (DataManager.Instance.powerSkillLevel.Value <= 3)
        {
            m_objectChoice = Random.Range(0, 2);
        }
        //운석 or 드럼통 or 벌레
        else if (DataManager.Instance.powerSkillLevel.Value <= 4)
        {
            m_objectChoice = Random.Range(0, 3);
        }
        //운석 or 드럼통 or UFO or 벌레
        else if (DataManager.Instance.powerSkillLevel.Value <= 5)
        {
            m_objectChoice = Random.Range(0, 4);
        }
        //운석 or 드럼통 or UFO or 벌레 or 로켓
        else
        {
            m_objectChoice = Random.Range(0, 5);
        }

        //Master 스케일이 3이상이면 20프로의 확률로 할로우 등장
        if (DataManager.Instance.powerSkillLevel.Value >= 3 && Random.Range(0, 5) == 0)
        {
            // From level 3 up, Random.Range(0, 5) returns 0 one time in five, and that overrides
            // the band with the pumpkin case.
            m_objectChoice = 5;
        }

        // Yields 1 or 2.
        m_animationChoice = Random.Range(1, 3);

        //Master 스케일 낮으면 운석 그냥 나옴
        if (DataManager.Instance.powerSkillLevel.Value <= 1)
        {
            m_animationChoice = 1;
        }

        ObjectAnimationChoice();
    }

    public
    IEnumerator
    CreateMoon()
    {
        // Shows the warning prefab and plays its sound, then waits 1.5 s and plays the creation
        // sound. After 1 s more, it clears the collision state, marks the moon live, starts its
        // animation and loops CameraMoonAni on the main camera.
        GameObject warningEffect = Instantiate(m_warningEffectPrefeb) as GameObject;

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Warning);

        yield return new WaitForSeconds(1.5f);

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.MoonCreate);

        yield return new WaitForSeconds(1f);

        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;

        m_moon.GetComponent<Moon>().m_isLive = true;

        m_moon.GetComponent<Animation>().Play();
        Camera.main.GetComponent<Animation>().Play("CameraMoonAni");
        Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Loop;
    }

    public
    IEnumerator
    CreateJupiter()
    {
        // Same staged entrance of 1.5 s plus 1 s as CreateMoon, applied to the Jupiter object.
        GameObject warningEffect = Instantiate(m_warningEffectPrefeb) as GameObject;

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Warning);

        yield return new WaitForSeconds(1.5f);
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.MoonCreate);

        yield return new WaitForSeconds(1f);

        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;

        m_jupiter.GetComponent<Moon>().m_isLive = true;

        m_jupiter.GetComponent<Animation>().Play();
        Camera.main.GetComponent<Animation>().Play("CameraMoonAni");
        Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Loop;
    }

    public
    IEnumerator
    CreateRay()
    {
        // Same staged entrance as CreateMoon, applied to the ray object.
        GameObject warningEffect = Instantiate(m_warningEffectPrefeb) as GameObject;

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.Warning);

        yield return new WaitForSeconds(1.5f);

        SoundManager.Instance.PlayEffect(SoundManager.EEffect.MoonCreate);

        yield return new WaitForSeconds(1f);

        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;

        m_ray.GetComponent<Moon>().m_isLive = true;

        m_ray.GetComponent<Animation>().Play();
        // In addition, the child named "ray" under m_ray loops its idle clip while the parent
        // plays its default animation.
        m_ray.transform.Find("ray").GetComponent<Animation>().Play("idle");
        m_ray.transform.Find("ray").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        Camera.main.GetComponent<Animation>().Play("CameraMoonAni");
        Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Loop;
    }

    //과거로 되돌아가기
    IEnumerator
    ReCreateMeteo()
    {
        // The wait is 2.5 s here, against 2 s in CreateMeteo. The choice fields are not rolled
        // again, so the previous object and animation come back.
        yield return new WaitForSeconds(2.5f);

        //라이프 감소시키기
        GameManager.Instance.lifeCount.Value--;

        ObjectAnimationChoice();
    }

    //오브젝트, 에니메이션 초이스
    void
    ObjectAnimationChoice()
    {
        //로켓의 충돌상태 없음으로 초기화
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;

        // Re-enables the mammoth power-up for this drop. The mammoth is reset only when its skill
        // level is nonzero; otherwise it is disabled.
        gameManager.m_canUsingMammothPowerUpItem = true;

        if (DataManager.Instance.mammothSkillLevel.Value != 0)
        {
            MammothManager.Instance.ResetMommoth(0f);
        }
        else
        {
            MammothManager.Instance.DisableMomoth();
        }


        //풀동작X면 초기 점으로 초기화
        m_cameraMovePoint = m_sorceCameraPoint;
        // Together with m_cameraMovePoint, these move points start each drop at the originals
        // captured in Start.
        m_backCameraMovePoint = m_sorceBackCameraPoint;
        m_frontCameraMovePoint = m_sorceFrontCameraPoint;

        // CreateMeteo only produces 0 to 5, the cases below. Each case stores a clip name built
        // from m_animationChoice before sending Init, so the name is already set when Init runs on
        // the object's components.
        switch (m_objectChoice)
        {
            case 0:

                //운석
                m_meteoParent.GetComponent<FallingObject>().m_meteoAnimationName = "MeteoAni" + m_animationChoice;
                m_meteoParent.SendMessage("Init");
                // Applies a negative torque of 300 to 499 on each axis (the integer range excludes
                // 500) to set the object spinning.
                m_meteoParent.GetComponent<Rigidbody>().AddTorque(-Random.Range(300, 500), -Random.Range(300, 500), -Random.Range(300, 500));


                // Sets the trail emission of the launched object to 30 particles for both bounds.
                m_meteoParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
                m_meteoParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;

                SoundManager.Instance.PlayEffect(SoundManager.EEffect.MeteoCreate);

                break;

            case 1:

                //드럼통
                m_drumParent.GetComponent<FallingObject>().m_meteoAnimationName = "DrumAni" + m_animationChoice;
                m_drumParent.SendMessage("Init");
                m_drumParent.GetComponent<Rigidbody>().AddTorque(-Random.Range(300, 500), -Random.Range(300, 500), -Random.Range(300, 500));

                m_drumParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
                m_drumParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;

                SoundManager.Instance.PlayEffect(SoundManager.EEffect.DrumCreate);

                break;

            case 2:

                //벌레
                m_bugParent.GetComponent<FallingObject>().m_meteoAnimationName = "BugAni" + m_animationChoice;
                m_bugParent.SendMessage("Init");

                // The bug gets a fixed orientation instead of a random spin.
                m_bugParent.transform.rotation = Quaternion.Euler(new Vector3(20f, 270f, 0f));

                m_bugParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
                m_bugParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;

                SoundManager.Instance.PlayEffect(SoundManager.EEffect.BugCreate);

                break;

            case 3:

                //UFO
                m_ufoParent.GetComponent<FallingObject>().m_meteoAnimationName = "UfoAni" + m_animationChoice;
                m_ufoParent.SendMessage("Init");
                m_ufoParent.GetComponent<Rigidbody>().AddTorque(-Random.Range(300, 500), -Random.Range(300, 500), -Random.Range(300, 500));

                m_ufoParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
                m_ufoParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;

                SoundManager.Instance.PlayEffect(SoundManager.EEffect.UFOCreate);
                break;

            case 4:

                //로켓
                if (m_animationChoice == 1)
                {
                    // Both rocket halves launch together. With choice 1 only roket1's collider
                    // becomes a trigger; with choice 2 only roket2's does.
                    m_roket1Parent.GetComponent<FallingObject>().m_meteoAnimationName = "Roket1Ani" + m_animationChoice;
                    m_roket1Parent.SendMessage("Init");

                    m_roket1Parent.GetComponent<Collider>().isTrigger = true; //혜성만 트리거 온 (머리)

                    m_roket2Parent.GetComponent<FallingObject>().m_meteoAnimationName = "Roket2Ani" + m_animationChoice;
                    m_roket2Parent.SendMessage("Init");
                }
                else if (m_animationChoice == 2)
                {
                    m_roket1Parent.GetComponent<FallingObject>().m_meteoAnimationName = "Roket1Ani" + m_animationChoice;
                    m_roket1Parent.SendMessage("Init");

                    m_roket2Parent.GetComponent<FallingObject>().m_meteoAnimationName = "Roket2Ani" + m_animationChoice;
                    m_roket2Parent.SendMessage("Init");

                    m_roket2Parent.GetComponent<Collider>().isTrigger = true; //혜성만 트리거 온 (꼬리)
                }

                // Trails start at 10 here, and Update raises them to 30 once the rocket is flying.
                m_roket1Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 10f;
                m_roket1Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 10f;

                m_roket2Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 10f;
                m_roket2Parent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 10f;

                SoundManager.Instance.PlayEffect(SoundManager.EEffect.RocketCreate);
                break;

            case 5:

                //호박
                m_pumpkinParent.GetComponent<FallingObject>().m_meteoAnimationName = "MeteoAni" + m_animationChoice;
                // The pumpkin reuses the meteor clip names and gets spin, but no particle
                // settings.
                m_pumpkinParent.SendMessage("Init");

                m_pumpkinParent.GetComponent<Rigidbody>().AddTorque(-Random.Range(300, 500), -Random.Range(300, 500), -Random.Range(300, 500));

                SoundManager.Instance.PlayEffect(SoundManager.EEffect.PumpkinCreate);
                break;
        }
    }

    //튜토리얼이 발동한 이후의 운석생성
    public
    void
    TutorilaCreateMeteo()
    {
        //풀동작X면 초기 점으로 초기화
        m_cameraMovePoint = m_sorceCameraPoint;
        m_backCameraMovePoint = m_sorceBackCameraPoint;
        m_frontCameraMovePoint = m_sorceFrontCameraPoint;

        //운석
        m_meteoParent.GetComponent<FallingObject>().m_meteoAnimationName = "MeteoAni1";
        // Calls Init directly on FallingObject rather than by message. Unlike
        // ObjectAnimationChoice, this leaves lives, collision state, the mammoth and sound
        // untouched, and always uses the first meteor clip.
        m_meteoParent.GetComponent<FallingObject>().Init();
        m_meteoParent.GetComponent<Rigidbody>().AddTorque(-Random.Range(300, 500), -Random.Range(300, 500), -Random.Range(300, 500));

        m_meteoParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().minEmission = 30f;
        m_meteoParent.GetComponent<FallingObject>().m_particle.GetComponent<ParticleEmitter>().maxEmission = 30f;
    }

    //로켓 위치 돌아오기
    public
    void
    ReStartRoket()
    {
        // Stopping first keeps two CreateMeteo runs from overlapping. Stopping by name only
        // affects coroutines started with the same string, as here.
        StopCoroutine("CreateMeteo");
        ResetRoket();
        StartCoroutine("CreateMeteo");
    }

    //지나간 운석 다시 만들어내기
    public
    void
    PastCreateRoket()
    {
        // ResetRoket also cancels a pending CreateMeteo, so after this only the replay stays
        // scheduled.
        StopCoroutine("ReCreateMeteo");
        ResetRoket();
        StartCoroutine("ReCreateMeteo");
    }

    //운석 리셋 작업
    public void ResetRoket()
    {
        // Every one of the seven objects is restarted, whichever one was active.
        StopCoroutine("CreateMeteo");

        m_meteoParent.GetComponent<FallingObject>().Restart();
        m_ufoParent.GetComponent<FallingObject>().Restart();
        m_bugParent.GetComponent<FallingObject>().Restart();
        m_drumParent.GetComponent<FallingObject>().Restart();
        m_roket1Parent.GetComponent<FallingObject>().Restart();
        m_roket2Parent.GetComponent<FallingObject>().Restart();
        m_pumpkinParent.GetComponent<FallingObject>().Restart();
    }

    //카메라 원래치로 돌려주기 코루틴x
    public
    void
    CameraPosReset()
    {
        //카메라 화면 원상복귀 (좌표, 미디움 배경화면 끄기, 배경 초first 오프셋 값 초기화)
        m_BG1plane.GetComponent<Renderer>().enabled = false;
        // Turns off the renderers of the plane, water, smoke and shadow layers. Turning them off
        // hides the layers without deactivating their objects.
        m_BG1water.GetComponent<Renderer>().enabled = false;
        m_BG2smoke.GetComponent<Renderer>().enabled = false;
        m_Shadow.GetComponent<Renderer>().enabled = false;

        // Puts all three cameras back at the positions captured in Start.
        Camera.main.transform.position = m_sorceCameraPoint;
        m_backCamera.transform.position = m_sorceBackCameraPoint;
        m_frontCamera.transform.position = m_sorceFrontCameraPoint;

        // Zeroes the scroll offsets on the Sprite components fetched in Start, for every layer
        // listed below.
        m_BG1planeSprite.m_offset = 0;
        m_BG2smokeSprite.m_offset = 0;

        m_BG2mountainSprite.m_offset = 0;
        m_BG2skySprite.m_offset = 0;

        m_BG3space1Sprite.m_offset = 0;
        m_BG3space2Sprite.m_offset = 0;

        m_BG4heaven1Sprite.m_offset = 0;
        m_BG4heaven2Sprite.m_offset = 0;

        m_BGcloude1Sprite.m_offset = 0;
        m_BGcloude2Sprite.m_offset = 0;
        m_BGcloude3Sprite.m_offset = 0;

        m_BGaurora1Sprite.m_offset = 0;
        m_BGaurora2Sprite.m_offset = 0;
        m_BGaurora3Sprite.m_offset = 0;
    }
}
