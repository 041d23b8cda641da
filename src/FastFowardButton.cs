using UnityEngine;

public class FastFowardButton : MonoBehaviour {

    public GameObject blcok;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The overlay lifts only during eFly; every other state blocks fast-forward.
        if (PunchManager.Instance.m_collisionState == PunchManager.ECollisionState.eFly)
        {
            blcok.active = false;
        }
        else
        {
            blcok.active = true;
        }
	}
}
