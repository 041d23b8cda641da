using UnityEngine;

public class PauseButton : MonoBehaviour {

    public GameObject blcok;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Pause is blocked only in eSlow and stays usable in every other state.
        if (PunchManager.Instance.m_collisionState != PunchManager.ECollisionState.eSlow)
        {
            blcok.active = false;
        }
        else
        {
            blcok.active = true;
        }
       
	}
}
