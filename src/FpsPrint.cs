/*
 * Shows a frame rate in the lower-left corner of the screen. It averages frame time over each
 * block of 15 frames and refreshes the label once per block.
 */
using UnityEngine;

public class FpsPrint : MonoBehaviour {

    private float            m_time;
    private float            m_frame;
    private float            m_frameCount;

    // Use this for initialization
    void Start () {
        m_time  = 0.0f;
        m_frame = 0.0f;
        m_frameCount = 0.0f;
    }

    // Update is called once per frame
    void Update () {

        m_time += Time.deltaTime;
        m_frameCount += 1.0f;

        if (m_frameCount >= 15.0f)
        {
            // For example, 15 frames totalling 0.5 s average 0.0333 s each, which gives 30 FPS.
            m_time       = m_time / 15.0f;
            m_frame      = 1.0f / m_time;
            m_time       = 0.0f;
            m_frameCount = 0.0f;
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width * 0.0f, Screen.height * 0.9f, Screen.width * 0.2f, Screen.height * 0.1f), "FPS: " + m_frame);
    }
}
