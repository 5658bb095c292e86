// Stand-in for the Unity engine (UnityEngine): plain data for what renders, sounds or
// simulates. Nothing is drawn, heard or simulated here; the values are kept for the code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public int width, height;

        /// <summary>Reads the size from PNG data; anything else gives Unity's 8x8 error texture.</summary>
        public Texture2D(byte[] data)
        {
            bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            width = png ? BigEndian(data, 16) : 8;
            height = png ? BigEndian(data, 20) : 8;
        }

        private static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        /// <summary>
        /// This stub ignores rect, pivot and pixelsPerUnit, whereas Unity uses them to cut out and
        /// place the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture };
    }

    public class Material : Object
    {
        private readonly HashSet<string> keywords = new HashSet<string>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
        public void SetTexture(string property, Texture texture) => textures[property] = texture;
        public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };

        public Material material
        {
            get { return materials[0]; }
            set { materials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }
}
