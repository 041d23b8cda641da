/*
 * A physics object waits held in place at a start point until TriggerMoon launches it with a sound
 * and a fixed velocity. After one second DistroyCoroutine stops the camera animation. It then
 * spawns items and angry points according to the object's tag, and EndGameCoroutine stops the body
 * and calls GameManager.EndGame four seconds later. Separately, entering a "MoonPlane" trigger
 * plays a bound particle burst and the camera animation, stops the body and ends the game at once.
 * All spawned objects destroy themselves after five seconds.
 */
using UnityEngine;
using System.Collections;

public class Moon : MonoBehaviour {

    public GameObject m_angryPointPrefeb;
    public GameObject m_itemTimeMachinePrefeb;
    public GameObject m_itemMammothPowerUpPrefeb;
    public GameObject m_boundParticle;
    /// <summary>
    /// TriggerMoon clears this flag; nothing in this class sets it back to true.
    /// </summary>
    public bool m_isLive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // 초기위치로 리셋
    public void ResetPosition()
    {
        // Kinematic keeps gravity and collisions from moving the object while it waits;
        // TriggerMoon turns this off again to launch it.
        GetComponent<Rigidbody>().isKinematic = true;

        transform.position = new Vector3(-13f, 35f, (0f));

        // Only the "Ray" variant is expected to own a child named "ray" with its own animation.
        if (gameObject.tag == "Ray")
        {
            transform.Find("ray").GetComponent<Animation>().Stop();
        }
    }

    /// <summary>
    /// a_apCount is overwritten inside DistroyCoroutine for the "Moon", "Jupiter" and "Ray" tags,
    /// so the argument only counts for other tags.
    /// </summary>
    public void TriggerMoon(int a_apCount)
    {
        m_isLive = false;
        // Kinematic must be off before the velocity below is assigned, or the body would ignore
        // it.
        GetComponent<Rigidbody>().isKinematic = false;

        if (gameObject.tag == "Moon")
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.PerfectPunch);

        else if (gameObject.tag == "Jupiter")
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.PerfectPunch);
        else if (gameObject.tag == "Ray")
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.PerfectPunch);

        GetComponent<Animation>().Stop();
               

        GetComponent<Rigidbody>().velocity = new Vector3(5f, 5f, 0.0f);

        StartCoroutine(DistroyCoroutine(a_apCount));
    }

    /// <summary>
    /// Timeline after a trigger: items appear at one second, and EndGame runs about four seconds
    /// after that, close to when the spawned objects destroy themselves.
    /// </summary>
    IEnumerator DistroyCoroutine(int a_apCount)
    {
        // 카메라 흔든느 연출 끝나고
        yield return new WaitForSeconds(1.0f);

        // 연출 끝나면 카메라 흔들기 다시 스톱
        Camera.main.GetComponent<Animation>().Stop();

        // 아이템 랜덤 변수
        int itemRnd = 0;

        // Integer Random.Range excludes its maximum, so "Moon" rolls 0..7 and never reaches 8
        // (always a power-up). "Jupiter" rolls 0..8 for a 1-in-9 time machine, and "Ray" rolls
        // 0..9 for a 2-in-10 time machine.
        if (this.tag == "Moon")
        {
            itemRnd = Random.Range(0, 8);
            a_apCount = 10;
        }
        else if (gameObject.tag == "Jupiter")
        {
            itemRnd = Random.Range(0, 9);
            a_apCount = 12;
        }
        else if (gameObject.tag == "Ray")
        {
            itemRnd = Random.Range(0, 10);
            a_apCount = 15;
        }

        // 생성 시간 로봇 아이템
        if (itemRnd >= 8)
        {
            // Integer ranges give x in 5..10 and y in 10..15, with z fixed at -2 so every spawn
            // sits on the same depth plane.
            GameObject itemClock = Instantiate(m_itemTimeMachinePrefeb, new Vector3(Random.Range(5, 11), Random.Range(10, 16), -2f), Quaternion.Euler(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100))) as GameObject;

            itemClock.GetComponent<Rigidbody>().AddTorque(Random.Range(5000, 10000), Random.Range(5000, 10000), (0f));

            itemClock.GetComponent<Rigidbody>().useGravity = true;

            itemClock.GetComponent<Item>().m_isLive = true;

            Destroy(itemClock, 5f);
        }
        // 생성 메머드 슈퍼 펀치력 증가 아이템
        else
        {
            GameObject itemPowerUp = Instantiate(m_itemMammothPowerUpPrefeb, new Vector3(Random.Range(5, 11), Random.Range(10, 16), -2f), Quaternion.Euler(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100))) as GameObject;

            itemPowerUp.GetComponent<Rigidbody>().AddTorque(Random.Range(5000, 10000), Random.Range(5000, 10000), (0f));

            itemPowerUp.GetComponent<Rigidbody>().useGravity = true;

            itemPowerUp.GetComponent<Item>().m_isLive = true;

            Destroy(itemPowerUp, 5f);
        }
        // 앵그리 아이템이 있으면 파워업 아이템 추가 생성
        if (GameManager.Instance.m_isAngryItem)
        {
            GameObject itemPowerUp = Instantiate(m_itemMammothPowerUpPrefeb, new Vector3(Random.Range(5, 11), Random.Range(10, 16), -2f), Quaternion.Euler(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100))) as GameObject;

            itemPowerUp.GetComponent<Rigidbody>().AddTorque(Random.Range(5000, 10000), Random.Range(5000, 10000), (0f));

            itemPowerUp.GetComponent<Rigidbody>().useGravity = true;

            itemPowerUp.GetComponent<Item>().m_isLive = true;

            Destroy(itemPowerUp, 5f);

            GameManager.Instance.m_isAngryItem = false;
        }


        // 생성 앵그리 포인트
        for (int i = 0; i < a_apCount; ++i)
        {
            GameObject angryPoint = Instantiate(m_angryPointPrefeb, new Vector3(Random.Range(5, 11), Random.Range(10, 16), -2f), Quaternion.Euler(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100))) as GameObject;

            angryPoint.GetComponent<Rigidbody>().AddTorque(Random.Range(5000, 10000), Random.Range(5000, 10000), (0f));

            angryPoint.GetComponent<Rigidbody>().useGravity = true;

            angryPoint.GetComponent<AngryPointNormal>().m_isLive = true;

            Destroy(angryPoint, 5f);
        }

        StartCoroutine(EndGameCoroutine());
    }

    IEnumerator EndGameCoroutine()
    {
        // Added to the one-second wait before it, the game ends about five seconds after
        // TriggerMoon.
        yield return new WaitForSeconds(4f);

        // 안 움직이게 정지
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        GameManager.Instance.EndGame();
    }

    void OnTriggerEnter(Collider collider)
    {
        // 달이 플레이어 기준선 밖으로 나갔을떄
        if (collider.gameObject.tag == "MoonPlane")
        {
            SoundManager.Instance.PlayEffect(SoundManager.EEffect.BoundEffect);

            // The burst is placed under the object's x position, at a fixed height and depth.
            m_boundParticle.transform.position = new Vector3(transform.position.x, 1.5f, -5.0f);

            ParticleEmitter particle = m_boundParticle.GetComponent<ParticleEmitter>();
            particle.emit = true;
            m_boundParticle.GetComponent<Renderer>().enabled = true;

            // With size 0.6 the values below come to a minimum of 1.1 and a maximum of 3.3. Local
            // velocity is (0, 6, 0), random velocity is (6, 6, 9), and sizeGrow is 3.3.
            float size = 0.59999996f;

            particle.minSize = size + 0.5f;
            particle.maxSize = size * 3.0f + 1.5f;
            particle.localVelocity = new Vector3(0.0f, size * 10.0f, 0.0f);
            particle.rndVelocity = new Vector3(size * 10.0f, size * 10.0f, size * 15.0f);
            m_boundParticle.GetComponent<ParticleAnimator>().sizeGrow = size * 3.0f + 1.5f;


            GetComponent<Animation>().Stop();

            // This plays the camera shake once; DistroyCoroutine's Stop ends it when the launch
            // path runs.
            Camera.main.GetComponent<Animation>().Play("CameraAni");
            Camera.main.GetComponent<Animation>().wrapMode = WrapMode.Once;

             //안 움직이게 정지
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            // 파티클 끄는 딜레이
            StartCoroutine("DisableParticle");

            GameManager.Instance.EndGame();
        }
    }

    // 경계 범위를 벗어나면 터지는 파티클 끄는 코루틴
    IEnumerator DisableParticle()
    {
        // Waiting maxEnergy, the longest particle lifetime, lets the last emitted particles fade
        // before the renderer is hidden.
        yield return new WaitForSeconds(m_boundParticle.GetComponent<ParticleEmitter>().maxEnergy);
        m_boundParticle.GetComponent<ParticleEmitter>().emit = false;
        m_boundParticle.GetComponent<Renderer>().enabled = false;
    }
}
