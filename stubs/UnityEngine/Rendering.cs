// Stand-in for Unity's Camera, Renderer, Material and the legacy ParticleEmitter / ParticleAnimator: nothing is drawn, values are kept.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_aspect = -1f;

        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.m_components)
                            if (c is Camera cam && cam.enabled && !cam.m_destroyed) return cam;
                return null;
            }
        }

        public float aspect { get { return m_aspect > 0f ? m_aspect : (float)Screen.width / Screen.height; } set { m_aspect = value; } }

        // Screen pixels and a depth in front of the camera to a world point (orthographic or perspective).
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float half = orthographic ? orthographicSize : position.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * half * aspect,
                                    (position.y / Screen.height * 2f - 1f) * half, position.z);
            Transform t = transform;
            return t.position + t.rotation * local;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_material = new Material();

        /// <summary>
        /// The getter hands back the one stored Material; Unity's material getter gives each
        /// renderer its own copy on first use.
        /// </summary>
        public Material material { get { return m_material; } set { m_material = value; } }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEmission = 50f, maxEmission = 50f;
        public float maxEnergy = 3f;
        public float minSize = 0.1f, maxSize = 0.1f;
        public Vector3 localVelocity, rndVelocity;
    }

    public class ParticleAnimator : Component
    {
        public float sizeGrow;
    }
}
