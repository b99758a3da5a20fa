// Stand-in for Unity's rendering types (not the engine): cameras, renderers, materials, meshes and textures keep state; nothing is drawn.
using System.Collections.Immutable;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; set; } = 0.3f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}

		// A screen point (pixels; z = distance in front of the camera) in world space.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = p.x / Screen.width * 2 - 1, y = p.y / Screen.height * 2 - 1;
			float h = orthographic ? orthographicSize : p.z * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return transform.position + transform.rotation * new Vector3(x * h * aspect, y * h, p.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always gives a new shader with the name asked for, unlike Unity, which returns null when
		/// no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		internal Object m_Owner;
		ImmutableDictionary<string, object> m_Props = ImmutableDictionary<string, object>.Empty;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; m_Props = source.m_Props; name = source.name; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return m_Props.GetValueOrDefault("_MainTex") as Texture; } set { m_Props = m_Props.SetItem("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return m_Props.GetValueOrDefault("_MainTex_Offset") is Vector2 v ? v : Vector2.zero; } set { m_Props = m_Props.SetItem("_MainTex_Offset", value); } }
		public void SetColor(string name, Color value) { m_Props = m_Props.SetItem(name, value); }
		public Color GetColor(string name) { return m_Props.GetValueOrDefault(name) is Color c ? c : Color.white; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; }
		// The renderer's own copy, made from sharedMaterial on first access.
		public Material material
		{
			get
			{
				Material m = sharedMaterial;
				if (!ReferenceEquals(m, null) && !ReferenceEquals(m.m_Owner, this)) sharedMaterial = m = new Material(m) { name = m.name + " (Instance)", m_Owner = this };
				return m;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time { get; set; } = 5; }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Always gives an empty array, unlike Unity, which encodes the texture's pixels as JPEG
		/// data.
		/// </summary>
		public byte[] EncodeToJPG() { return new byte[0]; }
	}
	public class Sprite : Object { }
	public class Font : Object { }

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		int[] m_Triangles = new int[0];
		internal Object m_Owner;
		// Arrays go in and out as copies, as Unity's do.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
		public int[] triangles { get { return (int[])m_Triangles.Clone(); } set { m_Triangles = (int[])value.Clone(); } }
		public Bounds bounds { get; set; }
		public void Clear() { m_Vertices = m_Normals = new Vector3[0]; m_Triangles = new int[0]; bounds = default; }
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = default; return; }
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		// The filter's own copy, made from sharedMesh on first access.
		public Mesh mesh
		{
			get
			{
				Mesh m = sharedMesh;
				if (!ReferenceEquals(m, null) && !ReferenceEquals(m.m_Owner, this)) { sharedMesh = m = Instantiate(m); m.name = m.name.Replace("(Clone)", " Instance"); m.m_Owner = this; }
				return m;
			}
			set { sharedMesh = value; }
		}
	}

	public class Animator : Behaviour
	{
		ImmutableDictionary<string, bool> m_Bools = ImmutableDictionary<string, bool>.Empty;
		public void SetBool(string name, bool value) { m_Bools = m_Bools.SetItem(name, value); }
		public bool GetBool(string name) { return m_Bools.GetValueOrDefault(name); }
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		/// <summary>
		/// Only sets a flag, so nothing is emitted, unlike Unity, which starts emitting particles.
		/// </summary>
		public void Play() { m_Playing = true; }
	}

	public class Projector : Behaviour { }
}
