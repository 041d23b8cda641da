/*
 * Drives one thrown object through a round. Init arms its physics, trail and clip. Each frame in
 * the Start or Tutorial state, Update moves the three cameras and the background offsets to follow
 * it once it has been punched, tints its child renderer by height, and retires it when it leaves
 * the field or a rocket clip nears its end. Ground contact reaches it through the trigger
 * callbacks, which bounce and damp it, count hits and record clashes with tagged animals. DieMeteo
 * ends a throw, and half a second later CameraPosResetCoroutine resets time, cameras and position,
 * then spawns the next object or ends the game. Init reads gameManager, so it needs Start to have
 * run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingObject : MonoBehaviour
{
    /// <summary>
    /// True from Init until the throw ends. Every DieMeteo call site checks it first, and DieMeteo
    /// clears it, so a throw is scored once.
    /// </summary>
    public bool m_isLive = false;
    /// <summary>
    /// Update follows the object with the cameras only while this is true. This class only ever
    /// clears it.
    /// </summary>
    public bool m_isCollisionPunch = false;

    private Vector3 m_meteoPos;
    /// <summary>
    /// Offset of the object from the manager's fixing point, recomputed each following frame.
    /// </summary>
    private Vector3 m_meteoMovePos;
    /// <summary>
    /// Bounce factor copied in Init and multiplied by 0.9 on every ground entry, so 0.8 becomes
    /// 0.72, then 0.648.
    /// </summary>
    private float m_bouncyValue;
    /// <summary>
    /// Working copy of the child's material color. Update steps it every frame and writes it back.
    /// </summary>
    private Color m_meteoColor;
    /// <summary>
    /// Trail effect. When it is named "Bat" it is switched as a GameObject; otherwise its
    /// ParticleEmitter's emit flag is switched.
    /// </summary>
    public GameObject m_particle;
    public GameObject m_childObject;

    /// <summary>
    /// Clip played by Init. The values "Roket1Ani1" and "Roket2Ani2" mark rockets, which are parked
    /// without DieMeteo when they touch the ground or when the clip is almost done.
    /// </summary>
    public string m_meteoAnimationName;

    private FallingObjectManager m_fallingObjectManager;
    private GameManager gameManager;
    /// <summary>
    /// Set by a ground bounce with upward speed over 35. The next following frame in Update uses it
    /// once to start SlowStart.
    /// </summary>
    private bool m_isSlowSwitch = false;

    // Start is called before the first frame update
    void Start()
    {
        // Init, Update and the callbacks all rely on these cached singletons.
        m_fallingObjectManager = FallingObjectManager.Instance;
        gameManager = GameManager.Instance;

        m_meteoColor = m_childObject.GetComponent<Renderer>().material.color;
    }

    public void Init()
    {
        // Arms a new throw: physics runs again and the collider is solid, undoing the kinematic
        // parking done by the rocket and reset paths.
        m_isLive = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Collider>().isTrigger = false;
        m_isCollisionPunch = false;

        if (m_particle.name == "Bat")
        {
            m_particle.SetActive(true);
        }
        else
        {
            m_particle.GetComponent<ParticleEmitter>().emit = true;
        }

        GetComponent<Animation>().Play(m_meteoAnimationName);

        // Resets the bounce decay that OnTriggerEnter applied during the previous throw.
        m_bouncyValue = gameManager.m_bouncyVal;
        // Undoes the angular drag of 1 that OnTriggerStay sets when the object rolls slowly.
        GetComponent<Rigidbody>().angularDrag = 0f;

    }

    // Update is called once per frame
    void Update()
    {
        // Cached once per frame and used by every check below.
        m_meteoPos = transform.position;
        // In tutorial step MoveTouch1, the first frame a live object has x below 8 moves the
        // tutorial on to NotTouch1.
        if (
                TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.MoveTouch1
                && m_isLive
                && gameManager.m_gameState == GameManager.EGameState.Tutorial
                && m_meteoPos.x < 8)
        {
            TutorialManager.Instance.m_tutorialState = TutorialManager.ETutorialState.NotTouch1;
            TutorialManager.Instance.ChangeState();
        }
        // All behaviour below runs only in the Start or Tutorial state.
        if (gameManager.m_gameState == GameManager.EGameState.Start || gameManager.m_gameState == GameManager.EGameState.Tutorial)
        {
            if (PunchManager.Instance.m_collisionState != PunchManager.ECollisionState.eNone && m_isCollisionPunch)
            {
                // Clearing the flag right after starting SlowStart means one bounce triggers slow
                // motion once.
                if (m_isSlowSwitch)
                {
                    StartCoroutine(SlowStart());
                    m_isSlowSwitch = false;
                }
                // For example, the object at (30, 12) with the fixing point at (10, 5) gives an
                // offset of (20, 7).
                m_meteoMovePos = m_meteoPos - m_fallingObjectManager.m_fixingPos;
                // Horizontal follow starts only past the fixing x. Before that, camera x and the
                // background offsets keep their last values.
                if (m_meteoPos.x > m_fallingObjectManager.m_fixingPos.x)
                {
                    m_fallingObjectManager.m_cameraMovePoint.x = m_fallingObjectManager.m_sorceCameraPoint.x + m_meteoMovePos.x;
                    // Every layer scales the same x offset by its own factor, so a larger factor
                    // moves that layer further. With an offset of 20, the first plane gets 360 and
                    // the last heaven layer gets 20.
                    float backGroundOffsetX = m_meteoMovePos.x;

                    m_fallingObjectManager.m_BG1planeSprite.m_offset = backGroundOffsetX * 18;
                    m_fallingObjectManager.m_BG1waterSprite.m_offset = backGroundOffsetX * 10;

                    m_fallingObjectManager.m_BG2smokeSprite.m_offset = backGroundOffsetX * 20;
                    m_fallingObjectManager.m_BG2mountainSprite.m_offset = backGroundOffsetX * 8;
                    m_fallingObjectManager.m_BG2skySprite.m_offset = backGroundOffsetX * 7;

                    m_fallingObjectManager.m_BG3space1Sprite.m_offset = backGroundOffsetX * 5;
                    m_fallingObjectManager.m_BG3space2Sprite.m_offset = backGroundOffsetX * 4;

                    m_fallingObjectManager.m_BG4heaven1Sprite.m_offset = backGroundOffsetX * 2;
                    m_fallingObjectManager.m_BG4heaven2Sprite.m_offset = backGroundOffsetX * 1;

                    //구름, 오로라 이동
                    m_fallingObjectManager.m_BGcloude1Sprite.m_offset = backGroundOffsetX * 18;
                    m_fallingObjectManager.m_BGcloude2Sprite.m_offset = backGroundOffsetX * 18;
                    m_fallingObjectManager.m_BGcloude3Sprite.m_offset = backGroundOffsetX * 18;
                    m_fallingObjectManager.m_BGaurora1Sprite.m_offset = backGroundOffsetX * 18;
                    m_fallingObjectManager.m_BGaurora2Sprite.m_offset = backGroundOffsetX * 18;
                    m_fallingObjectManager.m_BGaurora3Sprite.m_offset = backGroundOffsetX * 18;
                }

                // Vertical follow applies from the fixing y up to just below 262, and only while
                // the object moves right. Inside that band with x velocity at or below zero, no
                // branch runs and the cameras keep their last y.
                if (m_meteoPos.y >= m_fallingObjectManager.m_fixingPos.y && m_meteoPos.y < 262f && GetComponent<Rigidbody>().velocity.x > 0)
                {
                    m_fallingObjectManager.m_cameraMovePoint.y = m_fallingObjectManager.m_sorceCameraPoint.y + m_meteoMovePos.y;
                    m_fallingObjectManager.m_backCameraMovePoint.y = m_fallingObjectManager.m_sorceCameraPoint.y + m_meteoMovePos.y;
                    m_fallingObjectManager.m_frontCameraMovePoint.y = m_fallingObjectManager.m_sorceCameraPoint.y + m_meteoMovePos.y;
                    // Above height 10 the main camera's z drops by 0.12 per unit. At y = 60 it
                    // sits at the source z minus 6.
                    if (m_meteoPos.y > 10)
                    {
                        m_fallingObjectManager.m_cameraMovePoint.z = m_fallingObjectManager.m_sorceCameraPoint.z - (m_meteoPos.y - 10) * 0.12f;
                    }
                }
                else if (m_meteoPos.y < m_fallingObjectManager.m_fixingPos.y)
                {
                    m_fallingObjectManager.m_cameraMovePoint.y = m_fallingObjectManager.m_sorceCameraPoint.y;
                    m_fallingObjectManager.m_backCameraMovePoint.y = m_fallingObjectManager.m_sorceCameraPoint.y;
                    m_fallingObjectManager.m_frontCameraMovePoint.y = m_fallingObjectManager.m_sorceCameraPoint.y;
                }
                else if (m_meteoPos.y >= 262)
                {
                    // At 262 or higher, the camera heights are clamped to 262.
                    m_fallingObjectManager.m_cameraMovePoint.y = 262f;
                    m_fallingObjectManager.m_backCameraMovePoint.y = 262f;
                    m_fallingObjectManager.m_frontCameraMovePoint.y = 262f;
                }

                // Latches that stay set once the object rises past each planet's center. DieMeteo
                // clears them.
                if (!gameManager.m_isReachedMars)
                {
                    if (m_meteoPos.y > m_fallingObjectManager.m_marsCenter.position.y)
                    {
                        gameManager.m_isReachedMars = true;
                    }

                }
                if (!gameManager.m_isReachedJupiter)
                {
                    if (m_meteoPos.y > m_fallingObjectManager.m_jupiterCenter.position.y)
                    {
                        gameManager.m_isReachedJupiter = true;
                    }
                }
                // Camera positions are written every following frame, even when no branch above
                // changed them.
                Camera.main.transform.position = m_fallingObjectManager.m_cameraMovePoint;
                m_fallingObjectManager.m_backCamera.transform.position = m_fallingObjectManager.m_backCameraMovePoint;
                m_fallingObjectManager.m_frontCamera.transform.position = m_fallingObjectManager.m_frontCameraMovePoint;
            }


            // The tint moves 0.003 per frame, so its speed depends on frame rate. Starting from
            // the 0.819 grey, red reaches 1 in about 61 frames and green and blue reach 0.231 in
            // 196 frames.
            float colorChangeValue = 0.003f;
            if (m_meteoPos.y > 90)
            {
                // Each channel stops once it passes its target. Blue follows green's test, not its
                // own value.
                if (m_meteoColor.r < 1)
                {
                    m_meteoColor.r = m_meteoColor.r + colorChangeValue;
                }
                if (m_meteoColor.g > 0.231f)
                {
                    m_meteoColor.g = m_meteoColor.g - colorChangeValue;
                    m_meteoColor.b = m_meteoColor.b - colorChangeValue;
                }
                // Exact values are set only once both red and green have passed their targets.
                if (m_meteoColor.r > 1f && m_meteoColor.g < 0.231f)
                {

                    m_meteoColor.r = 1f;
                    m_meteoColor.g = 0.231f;
                    m_meteoColor.b = 0.231f;
                }

            }
            else if (m_meteoPos.y <= 90)
            {
                // At or below height 90, the color steps back toward an even 0.819 in all three
                // channels.
                if (m_meteoColor.r > 0.819f)
                {
                    m_meteoColor.r = m_meteoColor.r - colorChangeValue;
                }
                if (m_meteoColor.g < 0.819f)
                {
                    m_meteoColor.g = m_meteoColor.g + colorChangeValue;
                    m_meteoColor.b = m_meteoColor.b + colorChangeValue;
                }
                if (m_meteoColor.r <= 0.819f && m_meteoColor.g >= 0.819f)
                {
                    m_meteoColor.r = 0.819f;
                    m_meteoColor.g = 0.819f;
                    m_meteoColor.b = 0.819f;
                }
            }

            // The stepped color is applied to the child's material every frame.
            m_childObject.GetComponent<Renderer>().material.color = m_meteoColor;

            // A live object at or past x = -1.5 counts as a crash. The throw ends, both cameras
            // play their shake once, and the background fire and smoke start.
            if (m_meteoPos.x <= -1.5f && m_isLive == true)
            {
                DieMeteo();
                Camera.main.GetComponent<Animation>().Play("CameraAni");
                Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Once;
                m_fallingObjectManager.m_backCamera.GetComponent<Camera>().GetComponent<Animation>().Play("BackCameraAni");
                m_fallingObjectManager.m_backCamera.GetComponent<Camera>().GetComponent<Animation>().wrapMode = WrapMode.Once;
                BabaManager.Instance.DamageAni();

                ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGFire);
                ParticleManager.Instance.EmitBG(ParticleManager.EParticle.BGSmoke);
            }

            // Rockets retire once their clip passes 90% of its length; a 2 second clip stops at
            // 1.8 seconds. They are parked at (-40, 50, 0) without DieMeteo, so no score or camera
            // reset happens.
            if (m_meteoAnimationName == "Roket1Ani1")
            {
                if (GetComponent<Animation>()["Roket1Ani1"].time / GetComponent<Animation>()["Roket1Ani1"].length > 0.9f)
                {
                    GetComponent<Animation>().Stop();
                    GetComponent<Rigidbody>().isKinematic = true;
                    transform.position = new Vector3(-40, 50, 0);
                    m_particle.GetComponent<ParticleEmitter>().emit = false;
                    m_isLive = false;
                    m_isCollisionPunch = false;
                }
            }
            else if (m_meteoAnimationName == "Roket2Ani2")
            {
                if (GetComponent<Animation>()["Roket2Ani2"].time / GetComponent<Animation>()["Roket2Ani2"].length > 0.9f)
                {
                    GetComponent<Animation>().Stop();
                    GetComponent<Rigidbody>().isKinematic = true;
                    transform.position = new Vector3(-40, 50, 0);
                    m_particle.GetComponent<ParticleEmitter>().emit = false;
                    m_isLive = false;
                    m_isCollisionPunch = false;
                }
            }
        }
    }

    /// <summary>
    /// Ground contact for rockets parks them the same way as in Update. The return skips the bounce
    /// handling and the tag checks.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Plane")
        {
            if (m_meteoAnimationName == "Roket1Ani1" || m_meteoAnimationName == "Roket2Ani2")
            {
                GetComponent<Animation>().Stop();
                GetComponent<Rigidbody>().isKinematic = true;
                transform.position = new Vector3(-40, 50, 0);
                m_particle.GetComponent<ParticleEmitter>().emit = false;
                m_isLive = false;
                m_isCollisionPunch = false;
                return;
            }
        }


        // Ground bounces are ignored while a mammoth hit holds m_isMommothTrigger, which lasts for
        // MammothTrigger's wait.
        if (collider.gameObject.tag == "Plane" && !m_fallingObjectManager.m_isMommothTrigger)
        {
            // Touching the ground during tutorial steps NotTouch1, ApTouch1 or Fly1 fails the
            // step.
            if (
                TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.NotTouch1 ||
                TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.ApTouch1 ||
                TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.Fly1
            )
            {
                TutorialManager.Instance.m_tutorialState = TutorialManager.ETutorialState.Fail1;
                TutorialManager.Instance.ChangeState();
            }
            // Landing before x = 25 while live is a crash. DieMeteo first copies the current gauge
            // into the previous one; outside the tutorial both then gain powerSkillLevel * 3 + 6,
            // which is 12 at level 2.
            if (transform.position.x < 25f && m_isLive == true)
            {
                DieMeteo();
                Camera.main.GetComponent<Animation>().Play("CameraAni");
                Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Once;
                m_fallingObjectManager.m_backCamera.GetComponent<Camera>().GetComponent<Animation>().Play("BackCameraAni");
                m_fallingObjectManager.m_backCamera.GetComponent<Camera>().GetComponent<Animation>().wrapMode = WrapMode.Once;
                BabaManager.Instance.DamageAni();
                if (gameManager.m_gameState != GameManager.EGameState.Tutorial)
                {
                    gameManager.m_prevAngryGuage += DataManager.Instance.powerSkillLevel.Value * 3 + 6;
                    gameManager.m_curAngryGuage += DataManager.Instance.powerSkillLevel.Value * 3 + 6;
                }
            }

            // Every ground entry adds spin, keeps 85% of x speed and reflects y speed scaled by
            // the bounce factor. With a factor of 0.8, (40, -20) becomes (34, 16), and the factor
            // then drops to 0.72.
            GetComponent<Rigidbody>().AddTorque(0f, 0f, -500f);
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x * 0.85f, -GetComponent<Rigidbody>().velocity.y * m_bouncyValue, 0);
            m_bouncyValue *= 0.9f;
            // A strong rebound shakes both cameras and resets the angry point box at the current x
            // and speed.
            if (GetComponent<Rigidbody>().velocity.x > 20f || GetComponent<Rigidbody>().velocity.y > 10f)
            {
                Camera.main.GetComponent<Animation>().Play("CameraAni");
                Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Once;
                m_fallingObjectManager.m_backCamera.GetComponent<Animation>().Play("BackCameraAni");
                m_fallingObjectManager.m_backCamera.GetComponent<Animation>().wrapMode = WrapMode.Once;
                AngryPointBoxManager.Instance.ResetAngryPointBox(transform.position.x, GetComponent<Rigidbody>().velocity.x);
            }
            // A steep rebound arms slow motion, which Update starts while it is following the
            // object.
            if (GetComponent<Rigidbody>().velocity.y > 35f)
            {
                m_isSlowSwitch = true;
            }

            // The mammoth is repositioned when x speed beats punchForce * 0.4 + 50; a punchForce
            // of 100 gives 90.
            if (GetComponent<Rigidbody>().velocity.x > gameManager.m_punchForce * 0.4f + 50)
            {
                MammothManager.Instance.PosResetMommoth(transform.position.x);

            }

            SoundManager.Instance.PlayEffect(SoundManager.EEffect.BoundEffect);

            if (m_fallingObjectManager.m_isMommothTrigger == false)
            {
                // The bound effect is placed at the object's x, height 1.5 and z -2, then hidden
                // by DisableParticle after one particle lifetime.
                m_fallingObjectManager.m_boundParticle.transform.position = new Vector3(transform.position.x + GetComponent<Rigidbody>().velocity.x * 0, 1.5f, -2);
                m_fallingObjectManager.m_boundParticle.GetComponent<ParticleEmitter>().emit = true;
                m_fallingObjectManager.m_boundParticle.GetComponent<Renderer>().enabled = true;
                StartCoroutine("DisableParticle");
            }

        }
        // These tag checks run on every trigger entry, ground or not. A clash is counted only
        // while CheckAmountValue returns true for that achievement.
        if (collider.CompareTag("Mammoth"))
        {
            AngryPointBoxManager.Instance.ResetAngryPointBox(transform.position.x, GetComponent<Rigidbody>().velocity.x);
            if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.ClashMammoth))
            {
                DataManager.Instance._clashMammothCount.Value++;
            }
            // The hit also blocks ground bounces for half a second through MammothTrigger.
            StartCoroutine(MammothTrigger());
        }
        else if (collider.CompareTag("Pelican"))
        {
            if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.ClashPelican))
            {
                DataManager.Instance._clashPelicanCount.Value++;
            }
        }
        else if (collider.CompareTag("Turtle"))
        {
            if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.ClashTurtle))
            {
                DataManager.Instance._clashTurtleCount.Value++;
            }
        }
        else if (collider.CompareTag("Ray"))
        {
            if (AcheiveManager.Instance.CheckAmountValue(AcheiveManager.EAcheive.ClashRay))
            {
                DataManager.Instance._clashRayCount.Value++;
            }
        }

    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so waiting 0.5 * timeScale lasts about 0.5 real seconds at
    /// any fixed scale. At scale 0.1 it waits 0.05 scaled seconds.
    /// </summary>
    IEnumerator MammothTrigger()
    {
        m_fallingObjectManager.m_isMommothTrigger = true;
        yield return new WaitForSeconds(0.5f * Time.timeScale);
        MammothManager.Instance.PosResetMommoth(transform.position.x);
        m_fallingObjectManager.m_isMommothTrigger = false;
    }

    IEnumerator DisableParticle()
    {
        // Waits one particle lifetime, in scaled time, so emitted particles can finish before the
        // effect is hidden.
        yield return new WaitForSeconds(m_fallingObjectManager.m_boundParticle.GetComponent<ParticleEmitter>().maxEnergy);
        m_fallingObjectManager.m_boundParticle.GetComponent<ParticleEmitter>().emit = false;
        m_fallingObjectManager.m_boundParticle.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// Runs for every physics step the object stays on the ground. Keeping 96% of x speed per step
    /// halves it in about 17 steps, since 0.96^17 is about 0.5.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.tag == "Plane")
        {
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x * 0.96f, GetComponent<Rigidbody>().velocity.y, 0);
            // Below x speed 10, angular drag of 1 slows the spin. Above it the object spins
            // freely.
            if (GetComponent<Rigidbody>().velocity.x < 10f)
                GetComponent<Rigidbody>().angularDrag = 1f;
            else
                GetComponent<Rigidbody>().angularDrag = 0;

            // Below x speed 2, the trail stops and the Fly music ends.
            if (GetComponent<Rigidbody>().velocity.x < 2f)
            {
                if (m_particle.name == "Bat")
                {
                    m_particle.SetActive(false);
                }
                else
                {
                    m_particle.GetComponent<ParticleEmitter>().emit = false;
                }
                SoundManager.Instance.StopBGM(SoundManager.EBGM.Fly);
            }

            // Almost stopped while live: the throw ends as a hit. A perfect hit also raises the
            // perfect count, which the reset coroutine uses to pick a bonus throw.
            if (GetComponent<Rigidbody>().velocity.x < 0.05f && m_isLive == true)
            {

                GetComponent<Rigidbody>().angularDrag = 0;
                DieMeteo();
                if (gameManager.m_isPerfectHit)
                {
                    gameManager.m_perfectHitCount++;
                    gameManager.m_hitCount += 1;
                }
                else
                {
                    gameManager.m_hitCount += 1;
                }
            }

            // Keeps the object from sinking below height 1.99 while it stays on the ground.
            if (transform.position.y < 1.99f)
            {
                transform.position = new Vector3(transform.position.x, 1.99f, 0);
            }
        }
    }

    /// <summary>
    /// Ends a throw. It syncs the previous gauge to the current one and, outside the tutorial,
    /// raises the session best distance and stores it truncated to int when it beats the saved one.
    /// It then clears the planet flags and starts the reset by name so Restart can stop it.
    /// </summary>
    public void DieMeteo()
    {
        gameManager.m_prevAngryGuage = gameManager.m_curAngryGuage;
        if (gameManager.highDistance.Value < gameManager.distance.Value
            && gameManager.m_gameState != GameManager.EGameState.Tutorial
            )
        {
            gameManager.highDistance.Value = gameManager.distance.Value;
            if (DataManager.Instance.highDistance.Value < gameManager.highDistance.Value)
            {
                DataManager.Instance.highDistance.Value = (int)gameManager.highDistance.Value;
            }
        }

        m_isLive = false;
        GetComponent<Animation>().Stop(m_meteoAnimationName);
        gameManager.m_isReachedMars = false;
        gameManager.m_isReachedJupiter = false;
        gameManager.m_isReachedPigmentLogo = false;
        AngryPointBoxManager.Instance.StopVelocityAnimation();
        StartCoroutine("CameraPosResetCoroutine");
    }

    /// <summary>
    /// Waits 0.5 scaled seconds so the crash or stop can play out, then resets punch state, time
    /// scale and the cameras and parks the object at (-40, 50, 0). After that it chooses the next
    /// step.
    /// </summary>
    IEnumerator CameraPosResetCoroutine()
    {
        yield return new WaitForSeconds(0.5f);
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;
        gameManager.PrevTotalScoreSet();
        m_isCollisionPunch = false;
        Time.timeScale = 1;
        // Physics runs 50 steps per second of scaled time, so 0.02 at scale 1.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        m_fallingObjectManager.CameraPosReset();
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = new Vector3(-40, 50, 0);
        if (m_particle.name == "Bat")
        {
            m_particle.SetActive(false);
        }
        else
        {
            m_particle.GetComponent<ParticleEmitter>().emit = false;
        }

        // Order matters here: the menu state reloads a throw, and no lives left ends the round. With
        // at least 3 hits, the perfect-hit count picks a bonus throw; 3 or more gives Ray.
        if (gameManager.m_gameState == GameManager.EGameState.MainMenu)
        {
            FallingObjectManager.Instance.SendMessage("CreateMeteo");
        }
        else if (GameManager.Instance.lifeCount.Value <= 0)
        {
            ParticleManager.Instance.DisEmitBGAll();
            // For example, 4 hits with 2 perfect spawn Jupiter, while 2 hits always end the game.
            if (gameManager.m_hitCount >= 3)
            {
                if (gameManager.m_perfectHitCount >= 3)
                {
                    FallingObjectManager.Instance.SendMessage("CreateRay");
                }
                else if (gameManager.m_perfectHitCount >= 2)
                {
                    FallingObjectManager.Instance.SendMessage("CreateJupiter");
                }
                else if (gameManager.m_perfectHitCount >= 1)
                {
                    FallingObjectManager.Instance.SendMessage("CreateMoon");
                }
                else
                {
                    gameManager.EndGame();
                }
            }
            else
            {
                gameManager.EndGame();
            }

        }
        else if (gameManager.m_gameState == GameManager.EGameState.Tutorial)
        {
            if (TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.Success1)
            {
                // Moves to whichever tutorial state follows Success1.
                TutorialManager.Instance.m_tutorialState++;
                TutorialManager.Instance.ChangeState();
            }
            else if (TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.Fail1 ||
                TutorialManager.Instance.m_tutorialState == TutorialManager.ETutorialState.NotTouch1)
            {
                TutorialManager.Instance.m_tutorialState = TutorialManager.ETutorialState.TouchStay1;
                TutorialManager.Instance.ChangeState();
            }
        }
        else
        {
            FallingObjectManager.Instance.SendMessage("CreateMeteo");
        }
    }

    /// <summary>
    /// Cancels a pending reset and does the same cleanup right away. It adds no hit count, spawns
    /// nothing and does not clear the planet flags.
    /// </summary>
    public void Restart()
    {
        StopCoroutine("CameraPosResetCoroutine");
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eNone;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        m_isLive = false;
        GetComponent<Animation>().Stop(m_meteoAnimationName);
        m_isCollisionPunch = false;
        m_fallingObjectManager.CameraPosReset();
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position = new Vector3(-40, 50, 0);
        if (m_particle.name == "Bat")
        {
            m_particle.SetActive(false);
        }
        else
        {
            m_particle.GetComponent<ParticleEmitter>().emit = false;
        }
    }
    /// <summary>
    /// Scales time to 0.1 and fixedDeltaTime to 0.002, which keeps physics at 50 steps per real
    /// second. The 0.05 scaled second wait lasts about half a real second. Normal or double speed
    /// then returns, with a matching step length.
    /// </summary>
    IEnumerator SlowStart()
    {
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eSlow;
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        yield return new WaitForSeconds(0.05f);
        if (gameManager.m_isFastForward)
        {
            Time.timeScale = 2;
        }
        else
        {
            Time.timeScale = 1;
        }
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        // Flight resumes, and the mammoth is moved relative to the object's new x.
        PunchManager.Instance.m_collisionState = PunchManager.ECollisionState.eFly;
        MammothManager.Instance.PosResetMommoth(transform.position.x);
    }
}
