// Stand-in for Unity's rendering classes: renderers, materials, shaders, meshes, textures, lights and
// particle systems hold the values the game sets and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

	/// <summary>
	/// Find never gives null here, unlike Unity, which gives null for a shader name it does not
	/// know.
	/// </summary>
	public class Shader : Object
	{
		/// <summary>Shader assets are not here: any name answers with a shader of that name.</summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : "Material"; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.m_props) m_props[p.Key] = p.Value;
		}
		public Shader shader { get; set; }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		/// <summary>
		/// Only the offset is kept under _MainTex_ST here, as a Vector2; Unity keeps the texture's
		/// scale and offset together there as one Vector4.
		/// </summary>
		public Vector2 mainTextureOffset { get { return m_props.TryGetValue("_MainTex_ST", out object v) ? (Vector2)v : new Vector2(0f, 0f); } set { m_props["_MainTex_ST"] = value; } }
		public void SetFloat(string propertyName, float value) { m_props[propertyName] = value; }
		public void SetColor(string propertyName, Color color) { m_props[propertyName] = color; }
		public void SetVector(string propertyName, Vector4 vector) { m_props[propertyName] = vector; }
		public void SetTexture(string propertyName, Texture texture) { m_props[propertyName] = texture; }
		Texture GetTexture(string propertyName) { return m_props.TryGetValue(propertyName, out object v) ? v as Texture : null; }
	}

	public class Mesh : Object
	{
		/// <summary>
		/// Settable here; in Unity vertexCount is read-only and counts the mesh's vertices.
		/// </summary>
		public int vertexCount { get; set; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] m_pixels;
		public Texture2D(int width, int height)
		{
			base.width = width;
			base.height = height;
			m_pixels = new Color[Math.Max(0, width * height)];
		}
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_pixels[y * width + x] = color; }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}
		/// <summary>
		/// Does nothing here; in Unity it uploads the pixels set so far to the GPU.
		/// </summary>
		public void Apply() { }

		/// <summary>An image file: its size read from a PNG header, pixels left blank.</summary>
		internal static Texture2D FromFile(string name, string file)
		{
			int w = 2, h = 2;
			byte[] head = new byte[24];
			using (FileStream fs = File.OpenRead(file))
				if (fs.Read(head, 0, 24) == 24 && head[1] == 'P' && head[2] == 'N' && head[3] == 'G')
				{
					w = head[16] << 24 | head[17] << 16 | head[18] << 8 | head[19];
					h = head[20] << 24 | head[21] << 16 | head[22] << 8 | head[23];
				}
			return new Texture2D(w, h) { name = name };
		}
	}

	public class Renderer : Component
	{
		Material[] m_shared = new Material[0];
		bool m_instanced;
		public bool enabled { get; set; } = true;
		public Material[] sharedMaterials { get { return (Material[])m_shared.Clone(); } set { m_shared = value ?? new Material[0]; m_instanced = false; } }
		public Material sharedMaterial
		{
			get { return m_shared.Length > 0 ? m_shared[0] : null; }
			set { if (m_shared.Length == 0) m_shared = new Material[1]; m_shared[0] = value; m_instanced = false; }
		}
		/// <summary>As in Unity: the first read copies the shared materials, so this renderer owns its own.</summary>
		public Material[] materials
		{
			get
			{
				if (m_shared.Length == 0) m_shared = new[] { new Material((Shader)null) { name = "Default-Material" } };
				if (!m_instanced)
				{
					for (int i = 0; i < m_shared.Length; i++) m_shared[i] = m_shared[i] == null ? null : new Material(m_shared[i]) { name = m_shared[i].name + " (Instance)" };
					m_instanced = true;
				}
				return (Material[])m_shared.Clone();
			}
			set { sharedMaterials = value; m_instanced = true; }
		}
		public Material material { get { return materials[0]; } set { sharedMaterial = value; m_instanced = true; } }
		/// <summary>
		/// A box of zero size at the object's position here; Unity gives the world-space bounds of
		/// what the renderer draws.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, new Vector3(0f, 0f, 0f)); } }
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Bounds localBounds { get; set; }
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(localBounds.center), localBounds.size); } }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public static Light[] GetLights(LightType type, int layer)
		{
			List<Light> list = new List<Light>();
			foreach (Component c in Runtime.ActiveComponents(typeof(Light)))
				if (((Light)c).type == type && c.gameObject.layer == layer) list.Add((Light)c);
			return list.ToArray();
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	/// <summary>Plays for its duration (5 s) unless it loops; nothing is emitted.</summary>
	public class ParticleSystem : Component
	{
		float m_start, m_pausedAt;
		bool m_playing, m_paused;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		float time { get { return m_playing ? (m_paused ? m_pausedAt : Time.time) - m_start : 0f; } }
		public bool isPlaying { get { return m_playing && !m_paused && (loop || time < duration); } }
		public bool isPaused { get { return m_playing && m_paused; } }
		public void Play()
		{
			if (m_paused) m_start += Time.time - m_pausedAt;
			else if (!isPlaying) m_start = Time.time;
			m_playing = true;
			m_paused = false;
		}
		public void Stop() { m_playing = m_paused = false; }
		public void Pause() { if (m_playing && !m_paused) { m_paused = true; m_pausedAt = Time.time; } }
		public void Clear() { }
		public void Simulate(float t) { m_playing = m_paused = true; m_start = Time.time - t; m_pausedAt = Time.time; }
	}
}
