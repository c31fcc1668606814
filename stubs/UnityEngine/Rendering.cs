// Stand-in for Unity's rendering types: Renderer, LineRenderer, Material, Texture, RenderTexture, Sprite, Gizmos,
// RenderSettings. Nothing is drawn; materials keep the values set on them, and art is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat { ARGB32 = 0 }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
        public readonly int width, height;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();

        internal Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            values = new Dictionary<string, Vector4>(source.values);
        }

        public float GetFloat(string name) { return GetVector(name).x; }

        public Vector4 GetVector(string name)
        {
            Vector4 v;
            return values.TryGetValue(name, out v) ? v : Vector4.zero;
        }

        public void SetVector(string name, Vector4 value) { values[name] = value; }

        public void SetColor(string name, Color value) { values[name] = value; }

        public void SetTextureOffset(string name, Vector2 value) { values[name + "_Offset"] = (Vector3)value; }
    }

    public class Renderer : Component
    {
        Material m_Shared, m_Instance;

        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);

        // The asset's material (a blank one when no art gives it), shared by every renderer using it.
        public Material sharedMaterial
        {
            get { return m_Shared ?? (m_Shared = new Material()); }
        }

        // This renderer's own copy, made from the shared one on first use.
        public Material material
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = m_Shared = new Material(sharedMaterial);
                }
                return m_Instance;
            }
        }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> positions = new List<Vector3>();

        public void SetPosition(int index, Vector3 position)
        {
            while (positions.Count <= index)
            {
                positions.Add(Vector3.zero);
            }
            positions[index] = position;
        }
    }

    // Editor drawing aids: nothing to draw on.
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }

        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class RenderSettings
    {
        public static Color fogColor = Color.gray;
    }
}
