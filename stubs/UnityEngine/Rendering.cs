// Stand-in for Unity's rendering types (Renderer, MeshRenderer, LineRenderer, SpriteRenderer, MeshFilter, Mesh, Material, Shader, Sprite, Font, TextMesh; engine not available here): they keep what they are given, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		Shader(string name) { this.name = name; }

		// Every name is found: the stand-in has no shader files to miss.
		public static Shader Find(string name)
		{
			if (name == null)
				return null;
			Shader shader;
			// Unity returns null for a name with no shader; here a new Shader of that name is made
			// and cached, so later calls give the same object.
			if (!s_Shaders.TryGetValue(name, out shader) || shader == null) {
				shader = new Shader(name);
				s_Shaders[name] = shader;
			}
			return shader;
		}

	}

	public class Material : Object
	{
		Shader m_Shader;
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();
		int m_RenderQueue = -1;
		internal Renderer m_Owner;		// the renderer whose own copy this is (Renderer.material)

		public Material(Shader shader)
		{
			m_Shader = shader;
			m_Colors["_Color"] = Color.white;
			name = "";
		}

		public Material(Material source)
		{
			CopyPropertiesFromMaterial(source);
			m_Shader = source.m_Shader;
			m_RenderQueue = source.m_RenderQueue;
			name = source.name;
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		/// <summary>
		/// An unset queue reads as 2000 whatever the shader, whereas Unity reports the shader's own
		/// queue.
		/// </summary>
		public int renderQueue { get { return m_RenderQueue < 0 ? 2000 : m_RenderQueue; } set { m_RenderQueue = value; } }

		public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
		public Color GetColor(string propertyName)
		{
			Color c;
			return m_Colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}
		public void SetFloat(string propertyName, float value) { m_Floats[propertyName] = value; }
		public float GetFloat(string propertyName)
		{
			float f;
			return m_Floats.TryGetValue(propertyName, out f) ? f : 0f;
		}
		public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return m_Textures.TryGetValue(propertyName, out t) ? t : null;
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return m_Scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}

		public bool HasProperty(string propertyName)
		{
			// Unity asks the shader; here _Color and _MainTex always count, and any other name
			// only after a value has been set for it.
			return propertyName == "_Color" || propertyName == "_MainTex" || m_Colors.ContainsKey(propertyName) || m_Floats.ContainsKey(propertyName)
				|| m_Textures.ContainsKey(propertyName) || m_Offsets.ContainsKey(propertyName) || m_Scales.ContainsKey(propertyName);
		}

		public void CopyPropertiesFromMaterial(Material mat)
		{
			m_Colors = new Dictionary<string, Color>(mat.m_Colors);
			m_Floats = new Dictionary<string, float>(mat.m_Floats);
			m_Textures = new Dictionary<string, Texture>(mat.m_Textures);
			m_Offsets = new Dictionary<string, Vector2>(mat.m_Offsets);
			m_Scales = new Dictionary<string, Vector2>(mat.m_Scales);
		}

		internal override Object CloneAsset()
		{
			Material copy = (Material)base.CloneAsset();
			copy.CopyPropertiesFromMaterial(this);
			copy.m_Owner = null;
			return copy;
		}
	}

	public class Renderer : Component
	{
		bool m_Enabled = true;
		// Never written in place (a new array on each change), so that a cloned renderer does not share it.
		Material[] m_Materials = new Material[1];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public bool castShadows = true;
		public bool receiveShadows = true;
		public int sortingOrder;
		public int sortingLayerID;
		string m_SortingLayerName = "Default";
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }

		/// <summary>
		/// Unity's isVisible means some camera sees the renderer; here it only needs the renderer
		/// enabled and its object active.
		/// </summary>
		public bool isVisible { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

		// The renderer's own copy, made from the shared material the first time it is asked for (a blank one when there is none).
		public Material material
		{
			get { return GetInstance(0); }
			set { SetMaterial(0, value, true); }
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { SetMaterial(0, value, false); }
		}

		// A new array each time, as in Unity: writing an element of it does not change the renderer.
		public Material[] materials
		{
			get
			{
				Material[] result = new Material[Math.Max(1, m_Materials.Length)];
				for (int i = 0; i < result.Length; i++)
					result[i] = GetInstance(i);
				return result;
			}
			set
			{
				Material[] list = value == null ? new Material[0] : (Material[])value.Clone();
				for (int i = 0; i < list.Length; i++)
					if (list[i] != null)
						list[i].m_Owner = this;
				m_Materials = list;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		void SetMaterial(int index, Material value, bool own)
		{
			Material[] list = new Material[Math.Max(index + 1, m_Materials.Length)];
			Array.Copy(m_Materials, list, m_Materials.Length);
			list[index] = value;
			if (own && value != null)
				value.m_Owner = this;
			m_Materials = list;
		}

		Material GetInstance(int index)
		{
			Material source = index < m_Materials.Length ? m_Materials[index] : null;
			if (source != null && (object)source.m_Owner == this)
				return source;
			Material instance;
			if (source != null) {
				instance = new Material(source);
				instance.name = source.name + " (Instance)";
			}
			else
				instance = new Material(Shader.Find("Diffuse"));
			SetMaterial(index, instance, true);
			return instance;
		}

		// World box of what the renderer shows: its mesh, sprite or text, else its collider, else a unit box at the transform (scale applied, rotation ignored, as the colliders do).
		public Bounds bounds
		{
			get
			{
				Bounds local;
				if (LocalBounds(out local))
					return Physics.WorldBox(transform, local.center, local.size);
				Collider collider = GetComponent<Collider>();
				if (collider != null)
					return collider.bounds;
				return Physics.WorldBox(transform, Vector3.zero, Vector3.one);
			}
		}

		internal virtual bool LocalBounds(out Bounds local)
		{
			TextMesh text = GetComponent<TextMesh>();
			if (text != null) {
				local = text.LocalBounds();
				return true;
			}
			MeshFilter filter = GetComponent<MeshFilter>();
			if (filter != null && filter.sharedMesh != null) {
				local = filter.sharedMesh.bounds;
				return true;
			}
			local = new Bounds(Vector3.zero, Vector3.zero);
			return false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public bool useWorldSpace = true;
		public float startWidth = 1f;
		public float endWidth = 1f;
		public Color startColor = Color.white;
		public Color endColor = Color.white;

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count)
		{
			Vector3[] positions = new Vector3[Math.Max(0, count)];
			Array.Copy(m_Positions, positions, Math.Min(m_Positions.Length, positions.Length));
			m_Positions = positions;
		}
		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }

		internal override void OnCloned(Component original) { m_Positions = (Vector3[])m_Positions.Clone(); }
		public int positionCount { get { return m_Positions.Length; } set { SetVertexCount(value); } }
		public Vector3 GetPosition(int index) { return m_Positions[index]; }

		internal override bool LocalBounds(out Bounds local)
		{
			// Positions are not measured, so bounds fall back to a collider or the unit box, while
			// Unity's line renderer bounds enclose its points and width.
			local = new Bounds(Vector3.zero, Vector3.zero);
			return false;
		}
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;

		internal override bool LocalBounds(out Bounds local)
		{
			if (sprite != null) {
				local = sprite.bounds;
				return true;
			}
			local = new Bounds(Vector3.zero, Vector3.zero);
			return true;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		// The filter's own copy, made from the shared mesh the first time it is asked for.
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null) {
					m_Mesh = new Mesh();
					m_Mesh.m_Owner = this;
				}
				else if ((object)m_Mesh.m_Owner != this) {
					Mesh copy = (Mesh)m_Mesh.CloneAsset();
					copy.name = m_Mesh.name + " Instance";
					copy.m_Owner = this;
					m_Mesh = copy;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				if (value != null)
					value.m_Owner = this;
			}
		}
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_UV = new Vector2[0];
		Vector2[] m_UV2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];
		Bounds m_Bounds;
		internal MeshFilter m_Owner;		// the filter whose own copy this is (MeshFilter.mesh)

		public Mesh() { name = ""; }

		internal override Object CloneAsset()
		{
			Mesh copy = (Mesh)base.CloneAsset();
			copy.m_Owner = null;
			return copy;
		}

		// Arrays are copied in and out, as Unity does.
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = value == null ? new Vector4[0] : (Vector4[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])m_UV2.Clone(); } set { m_UV2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = value == null ? new Color[0] : (Color[])value.Clone(); } }
		public Color32[] colors32
		{
			get
			{
				Color32[] result = new Color32[m_Colors.Length];
				for (int i = 0; i < result.Length; i++)
					result[i] = m_Colors[i];
				return result;
			}
			set
			{
				m_Colors = new Color[value == null ? 0 : value.Length];
				for (int i = 0; i < m_Colors.Length; i++)
					m_Colors[i] = value[i];
			}
		}
		// Assigning triangles recalculates the bounds, as in Unity.
		public int[] triangles
		{
			get { return (int[])m_Triangles.Clone(); }
			set
			{
				// Indices are not checked against vertexCount here, while Unity rejects triangles
				// that point past the vertices and logs an error.
				m_Triangles = value == null ? new int[0] : (int[])value.Clone();
				RecalculateBounds();
			}
		}
		public int vertexCount { get { return m_Vertices.Length; } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout)
		{
			// keepVertexLayout is ignored and every array is emptied the same way, whereas Unity
			// uses it to keep or drop the vertex attribute layout.
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_Tangents = new Vector4[0];
			m_UV = new Vector2[0];
			m_UV2 = new Vector2[0];
			m_Colors = new Color[0];
			m_Triangles = new int[0];
			m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) {
				m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = m_Vertices[0], max = m_Vertices[0];
			for (int i = 1; i < m_Vertices.Length; i++) {
				min = Vector3.Min(min, m_Vertices[i]);
				max = Vector3.Max(max, m_Vertices[i]);
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			m_Bounds = b;
		}

		// Face normals of the triangles, averaged per vertex.
		public void RecalculateNormals()
		{
			Vector3[] normals = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3) {
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				if (a >= normals.Length || b >= normals.Length || c >= normals.Length)
					continue;
				Vector3 n = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				normals[a] += n;
				normals[b] += n;
				normals[c] += n;
			}
			for (int i = 0; i < normals.Length; i++)
				normals[i] = normals[i].normalized;
			m_Normals = normals;
		}

	}

	public sealed class Sprite : Object
	{
		Texture2D m_Texture;
		Rect m_Rect;
		Vector2 m_Pivot;		// in pixels from the rect's bottom-left corner
		float m_PixelsPerUnit;

		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		// pivot is relative to the rect (0..1), as Unity takes it.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite sprite = new Sprite();
			sprite.m_Texture = texture;
			sprite.m_Rect = rect;
			sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			sprite.m_PixelsPerUnit = pixelsPerUnit;
			sprite.name = texture != null ? texture.name : "";
			return sprite;
		}

		public Texture2D texture { get { return m_Texture; } }
		public Rect rect { get { return m_Rect; } }
		public Vector2 pivot { get { return m_Pivot; } }
		public float pixelsPerUnit { get { return m_PixelsPerUnit; } }

		// Local box in world units: the rect's size over pixelsPerUnit, placed so that the pivot is at the origin.
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit);
				Vector2 center = new Vector2((m_Rect.width * 0.5f - m_Pivot.x) / m_PixelsPerUnit, (m_Rect.height * 0.5f - m_Pivot.y) / m_PixelsPerUnit);
				return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
			}
		}
	}

	public sealed class Font : Object
	{
		public Material material;
		public string[] fontNames = new string[0];

		public Font() { name = ""; }
		public Font(string name) { this.name = name; }

	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}

	public enum TextAlignment { Left, Center, Right }

	public sealed class TextMesh : Component
	{
		public string text = "Hello World";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public bool richText = true;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public TextAlignment alignment = TextAlignment.Left;
		public Font font;

		// Size of the laid-out text with no font to measure: a line is characterSize * fontSize / 10 high (font size 0 counts as 10),
		// a character 0.6 of that wide; rich-text tags take no room.
		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, VisibleLength(line));
			float lineHeight = characterSize * (fontSize > 0 ? fontSize : 10) / 10f;
			float width = longest * lineHeight * 0.6f;
			float height = lines.Length * lineHeight * lineSpacing;
			if (longest == 0)
				height = 0f;
			float cx = 0f, cy = 0f;
			switch (anchor) {
			case TextAnchor.UpperLeft: case TextAnchor.MiddleLeft: case TextAnchor.LowerLeft: cx = width * 0.5f; break;
			case TextAnchor.UpperRight: case TextAnchor.MiddleRight: case TextAnchor.LowerRight: cx = -width * 0.5f; break;
			}
			switch (anchor) {
			case TextAnchor.UpperLeft: case TextAnchor.UpperCenter: case TextAnchor.UpperRight: cy = -height * 0.5f; break;
			case TextAnchor.LowerLeft: case TextAnchor.LowerCenter: case TextAnchor.LowerRight: cy = height * 0.5f; break;
			}
			return new Bounds(new Vector3(cx, cy, 0f), new Vector3(width, height, 0f));
		}

		int VisibleLength(string line)
		{
			int count = 0;
			bool inTag = false;
			foreach (char c in line) {
				// Any text between < and > takes no room here, while Unity hides only tags it
				// knows; a line whose last < is never closed counts at its full length.
				if (richText && c == '<') inTag = true;
				else if (inTag && c == '>') inTag = false;
				else if (!inTag) count++;
			}
			return inTag ? line.Length : count;
		}
	}
}
