// Stand-in for Unity's rendering types: Renderer, Material, Shader, Texture, Mesh, Camera, RenderSettings, CanvasGroup (nothing is drawn).
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        [NonSerialized] Material own;

        // 처음 쓸 때 공유 머티리얼을 이 렌더러만의 복사본으로 바꾼다
        public Material material
        {
            get
            {
                if (sharedMaterial != null && !ReferenceEquals(sharedMaterial, own))
                {
                    own = Instantiate(sharedMaterial);
                    own.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = own;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// Any name gives a shader here, made on first request and cached under that name, unlike
        /// Unity, which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s;
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    // 셰이더가 없으니 속성은 이름별 사전에 둔다; 정하지 않은 색은 흰색
    public class Material : Object
    {
        public int renderQueue;
        Dictionary<string, object> props = new Dictionary<string, object>();

        public Material() { }
        /// <summary>
        /// The shader argument is ignored in this stub, so the new material has no shader and no
        /// properties, unlike Unity, which builds the material from the given shader.
        /// </summary>
        public Material(Shader shader) { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string name, Color value) { props[name] = value; }
        public Color GetColor(string name) { object v; return props.TryGetValue(name, out v) && v is Color c ? c : Color.white; }
        public void SetFloat(string name, float value) { props[name] = value; }
        public void SetTexture(string name, Texture value) { props[name] = value; }
        public float GetFloat(string name) { object v; return props.TryGetValue(name, out v) && v is float f ? f : 0f; }
        public Texture GetTexture(string name) { object v; props.TryGetValue(name, out v); return v as Texture; }
        public void SetTextureOffset(string name, Vector2 value) { props[name + "_Offset"] = value; }

        internal override Object CloneObject()
        {
            var m = (Material)base.CloneObject();
            m.props = new Dictionary<string, object>(props);
            return m;
        }
    }

    public class Texture : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;

        // 태그가 MainCamera인 첫 번째 활성 카메라
        public static Camera main
        {
            get
            {
                foreach (GameObject root in Host.Roots())
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                        if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Rendering.AmbientMode ambientMode;
        public static float ambientIntensity = 1f;
        public static Color ambientLight, ambientSkyColor, ambientEquatorColor, ambientGroundColor;
        public static Material skybox;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.Rendering
{
    public enum AmbientMode { Flat, Trilight }
}
