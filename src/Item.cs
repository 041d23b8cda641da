/*
 * Drives a dropped pickup. It bounces off objects tagged Plane and comes to rest on them, and a
 * tap while it is live catches it. A caught time machine or mammoth item flies toward its screen
 * slot, a star effect spawns, and after 0.3 seconds the item is added to its DataManager stock and
 * destroyed.
 */
using System.Collections;
using UnityEngine;

public class Item : MonoBehaviour
{
    public bool m_isLive;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Flips and damps the vertical velocity on hitting the plane: a fall at -10 bounces back up at
    /// 6.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Plane")
        {
            GetComponent<Rigidbody>().velocity
                = new Vector3(GetComponent<Rigidbody>().velocity.x,
                              -GetComponent<Rigidbody>().velocity.y * 0.6f,
                              GetComponent<Rigidbody>().velocity.z);
        }
    }

    void OnTriggerStay(Collider collider)
    {
        if (collider.tag == "Plane")
        {
            // Keeps the item from sinking below y 1.59 while it touches the plane.
            if (transform.position.y < 1.59f)
            {
                transform.position =
                new Vector3(transform.position.x,
                            1.59f,
                            transform.position.z);
            }
        }
    }

    // A tap on a dropped item catches it
    void OnClick()
    {
        if (m_isLive) Catch();
    }

    /// <summary>
    /// Clearing m_isLive first makes OnClick ignore any further taps.
    /// </summary>
    public void Catch()
    {
        m_isLive = false;

        // Sound
        SoundManager.Instance.PlayEffect(SoundManager.EEffect.ItemCatch);

        if (tag == "ItemTimeMachine")
        {
            // The target is 90% across and 55% up the screen, 25 units in front of the main
            // camera; the mammoth item uses 45% up.
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, Screen.height * 0.55f, 25.0f));

            iTween.MoveTo(gameObject, iTween.Hash("position", pos,
                                                  "easeType", "linear",
                                                  "time", 0.3f));
        }
        else if (tag == "ItemMammothPowerUp")
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.9f, Screen.height * 0.45f, 25.0f));

            iTween.MoveTo(gameObject, iTween.Hash("position", pos,
                                                  "easeType", "linear",
                                                  "time", 0.3f));
        }

        // Effect
        GameObject star = (GameObject)Instantiate(
                    ParticleManager.Instance.m_starEffectPrefeb,
                    transform.position,
                    Quaternion.Euler(0, 0, Random.Range(0, 360)));

        star.GetComponent<StarEffect>().NormalEffect();

        StartCoroutine(Distroy());
    }

    /// <summary>
    /// Waits out the 0.3 second flight before crediting the item; other tags are destroyed without
    /// credit.
    /// </summary>
    IEnumerator Distroy()
    {
        yield return new WaitForSeconds(0.3f);

        if (tag == "ItemTimeMachine")
        {
            DataManager.Instance.timeMachineItemCount.Value++;
        }
        else if (tag == "ItemMammothPowerUp")
        {
            DataManager.Instance.mammothPowerUpItemCount.Value++;
        }

        Destroy(gameObject);
    }
}
