using UnityEngine;

/// <summary>
/// Scrolling background layer: FallingObject writes the layer's share of the flight into m_offset,
/// and this moves the layer's texture by it; 0 is the layer's starting place.
/// </summary>
public class Sprite : MonoBehaviour
{
    // Texture repeats per unit of m_offset
    private const float OffsetScale = 0.001f;

    public float m_offset;

    void Update()
    {
        Material material = GetComponent<Renderer>().material;
        Vector2 offset = material.mainTextureOffset;
        offset.x = m_offset * OffsetScale;
        material.mainTextureOffset = offset;
    }
}
