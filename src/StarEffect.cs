using UnityEngine;

/// <summary>
/// Star burst where an item is caught; it removes itself when done.
/// </summary>
public class StarEffect : MonoBehaviour
{
    public void NormalEffect()
    {
        GetComponent<ParticleEmitter>().emit = true;

        // One second of stars, then the effect object goes away.
        Destroy(gameObject, 1.0f);
    }
}
