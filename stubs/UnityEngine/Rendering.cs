// Stand-ins for the engine's rendering types (Unity is not here): nothing is drawn; each holds the
// values the scripts set and read back. Art is a blank placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
		public float farClipPlane = 1000f;
		public RenderTexture targetTexture;

		public void Render() { }

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineHost.objects)
				{
					Camera c = g.GetComponent<Camera>();
					if (c != null && c.enabled && g.tag == "MainCamera" && g.activeInHierarchy) return c;
				}
				return null;
			}
		}
	}

	public class Light : Behaviour
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color;
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;

		public void Clear() { }
	}

	public class Shader : Object
	{
		static Dictionary<string, int> ids = new Dictionary<string, int>();

		Shader() { }

		/// <summary>
		/// Any name yields a new shader here, while Unity's Shader.Find returns null when no shader
		/// of that name exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }

		public static int PropertyToID(string name)
		{
			if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
			return id;
		}
	}

	public class Material : Object
	{
		public Color color;
		internal Dictionary<int, float> floats = new Dictionary<int, float>();

		public Material(Shader shader) { name = shader == null ? "" : shader.name; }

		public void SetFloat(int nameID, float value) { floats[nameID] = value; }
	}

	public class Texture : Object
	{
		internal int w, h;

		public int width { get { return w; } }

		public int height { get { return h; } }
	}

	public enum TextureFormat { RGB24 = 3 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

		public void Apply() { }

		/// <summary>
		/// Nothing is read, since textures hold no pixels in this stub; Unity copies the pixels
		/// from the active render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { w = width; h = height; }

		public void Release() { }
	}

	public class Sprite : Object
	{
		Sprite() { }
	}

	public class Mesh : Object
	{
		Mesh() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
