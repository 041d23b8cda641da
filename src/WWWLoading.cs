/*
 * Spins its object one full turn per second about Z, starting upright each time it is enabled.
 */
using UnityEngine;

public class WWWLoading : MonoBehaviour
{
    private float _lotation;
    
    void Start()
    {

    }

	private void OnEnable() 
    {
		transform.rotation = Quaternion.identity;
	}

    void Update()
    {
        transform.Rotate(0f, 0f, -360f * Time.deltaTime);
    }
}
