// Stand-in for Unity's built-in components and assets: Camera, renderers, Sprite, Material,
// Animator, colliders and CanvasRenderer, holding their values; nothing is drawn. Not Unity itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystemRenderer : Component
    {
        public Material material;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out var value) && value; }
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1f;

        public void SetAlpha(float alpha) { this.alpha = alpha; }

        public float GetAlpha() { return alpha; }
    }

    /// <summary>An orthographic camera: the main camera is the one tagged MainCamera.</summary>
    public class Camera : Component
    {
        public Color backgroundColor;
        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;

        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var centre = transform.position;
            return new Vector3(centre.x + (position.x - 0.5f) * 2 * orthographicSize * aspect,
                centre.y + (position.y - 0.5f) * 2 * orthographicSize, centre.z + position.z);
        }
    }
}
