// Stand-in for Unity's UnityEngine.Resources and TextAsset (engine not available here): data files shipped under <AppContext.BaseDirectory>/Resources load as TextAssets; a GameObject is the prefab the host registered under the path (Host.Prefab); other art is a blank placeholder named after the path's last part (a shipped PNG gives it its size).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }

		public string text
		{
			get
			{
				// like Unity, a UTF-8 byte order mark is not part of the text
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return m_Bytes; } }

		public override string ToString() { return text; }
	}

	public sealed class Resources
	{
		enum Kind { None, Text, Texture, Sprite, Material, Audio, Font, Animation }

		// Unity hands back the same asset object for every load of a path.
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		// Forget loaded assets (Host.Reset).
		internal static void ClearCache() { s_Cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type type = systemTypeInstance ?? typeof(Object);
			path = path.Replace('\\', '/').Trim('/');

			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = Host.FindPrefab(path);
				if (prefab != null)
				{
					if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
					return prefab;
				}
				if (type != typeof(Object)) return null;
			}

			string file = FindFile(path);
			Kind kind;
			if (file != null)
			{
				kind = KindOfFile(file);
				if (kind == Kind.None) return null;
				if (kind == Kind.Texture && type == typeof(Sprite)) kind = Kind.Sprite;
			}
			else
			{
				kind = KindOfType(type);
				if (kind == Kind.None && type == typeof(Object)) kind = GuessKind(path);
				if (kind == Kind.None || kind == Kind.Text) return null;
			}
			Object asset = Asset(path, file, kind);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			Object[] all = LoadAll(path, typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
			return result;
		}

		// Every asset of that type in the folder (and its subfolders), or the single asset at the path.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> result = new List<Object>();
			if (path == null) return result.ToArray();
			path = path.Replace('\\', '/').Trim('/');
			string dir = FindDirectory(path);
			if (dir == null)
			{
				Object one = Load(path, systemTypeInstance);
				if (one != null) result.Add(one);
				return result.ToArray();
			}
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				if (KindOfFile(f) == Kind.None) continue;
				string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
				rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
				Object o = Load(rel, systemTypeInstance);
				if (o != null) result.Add(o);
			}
			return result.ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		public static void UnloadAsset(Object assetToUnload) { }

		// --- lookup ---

		static string FindDirectory(string path)
		{
			string dir = Root;
			if (!Directory.Exists(dir)) return null;
			if (path.Length == 0) return dir;
			foreach (string part in path.Split('/'))
			{
				string next = null;
				foreach (string d in Directory.GetDirectories(dir))
				{
					string n = Path.GetFileName(d);
					if (n == part) { next = d; break; }
					if (next == null && string.Equals(n, part, StringComparison.OrdinalIgnoreCase)) next = d;
				}
				if (next == null) return null;
				dir = next;
			}
			return dir;
		}

		// "<Root>/<path>.<any ext>" (names compared ignoring case, as Unity's asset paths), or null.
		static string FindFile(string path)
		{
			int slash = path.LastIndexOf('/');
			string dir = FindDirectory(slash < 0 ? "" : path.Substring(0, slash));
			if (dir == null) return null;
			string last = path.Substring(slash + 1);
			string found = null;
			List<string> files = new List<string>(Directory.GetFiles(dir));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				if (KindOfFile(f) == Kind.None) continue;
				string n = Path.GetFileNameWithoutExtension(f);
				if (n == last) return f;
				if (found == null && string.Equals(n, last, StringComparison.OrdinalIgnoreCase)) found = f;
			}
			return found;
		}

		static Kind KindOfFile(string file)
		{
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".meta": case ".cs": case ".js": case ".boo": case ".dll": case ".prefab": case ".unity": case ".asset":
					return Kind.None;
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": case ".gif": case ".bmp": case ".tif": case ".tiff": case ".exr": case ".pvr":
					return Kind.Texture;
				case ".wav": case ".mp3": case ".ogg": case ".aif": case ".aiff": case ".m4a":
					return Kind.Audio;
				case ".mat":
					return Kind.Material;
				case ".anim":
					return Kind.Animation;
				case ".ttf": case ".otf": case ".fontsettings":
					return Kind.Font;
				default:
					return Kind.Text;	// .txt .bytes .xml .json .plist .csv ... : Unity's TextAsset
			}
		}

		static Kind KindOfType(Type type)
		{
			if (type == typeof(TextAsset)) return Kind.Text;
			if (type == typeof(Texture2D) || type == typeof(Texture)) return Kind.Texture;
			if (type == typeof(Sprite)) return Kind.Sprite;
			if (type == typeof(Material)) return Kind.Material;
			if (type == typeof(AudioClip)) return Kind.Audio;
			if (type == typeof(Font)) return Kind.Font;
			if (type == typeof(AnimationClip)) return Kind.Animation;
			return Kind.None;
		}

		// An untyped Load of a missing asset: the folder names say what the project keeps there
		// ("Sounds", "VONSFX", "StoryBooks/Clips" hold clips, "Materials" materials, "Animations" clips of animation
		// unless under "Sprites"/"Textures"); "Prefabs" with no registered prefab load as nothing; anything else is art (a texture).
		static Kind GuessKind(string path)
		{
			string[] parts = path.ToLowerInvariant().Split('/');
			bool art = false, audio = false, material = false, animation = false, prefab = false, font = false;
			// a game's folder named after sound ("CW_WordSoundBlending/Sprites/...") gives way to a deeper folder saying what it holds
			int audioAt = -1, otherAt = -1;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				string p = parts[i];
				if (p.Contains("sound") || p.Contains("audio") || p.Contains("sfx") || p.Contains("music") || p.Contains("voice") || p == "vo" || p == "clips") { audio = true; audioAt = i; continue; }
				else if (p.Contains("sprite") || p.Contains("texture") || p.Contains("image") || p.Contains("icon")) art = true;
				else if (p.Contains("material")) material = true;
				else if (p.Contains("anim")) animation = true;
				else if (p.Contains("prefab")) prefab = true;
				else if (p.Contains("font")) font = true;
				else continue;
				otherAt = i;
			}
			if (audio && audioAt > otherAt) return Kind.Audio;
			if (material) return Kind.Material;
			if (art) return Kind.Texture;
			if (animation) return Kind.Animation;
			if (prefab) return Kind.None;
			if (font) return Kind.Font;
			return Kind.Texture;
		}

		static Object Asset(string path, string file, Kind kind)
		{
			string key = kind + ":" + (file ?? path.ToLowerInvariant());
			Object asset;
			if (s_Cache.TryGetValue(key, out asset) && asset != null) return asset;
			string name = file != null ? Path.GetFileNameWithoutExtension(file) : path.Substring(path.LastIndexOf('/') + 1);
			switch (kind)
			{
				case Kind.Text:
					asset = new TextAsset(name, File.ReadAllBytes(file));
					break;
				case Kind.Texture:
					asset = Placeholders.Texture(name, file);
					break;
				case Kind.Sprite:
					asset = Placeholders.Sprite(name);
					break;
				case Kind.Material:
					asset = Placeholders.Material(name);
					break;
				case Kind.Audio:
					asset = new AudioClip(name);
					break;
				case Kind.Font:
					asset = Placeholders.Font(name);
					break;
				case Kind.Animation:
					asset = Placeholders.AnimationClip(name);
					break;
			}
			if (asset != null) s_Cache[key] = asset;
			return asset;
		}
	}

	// Blank assets for art the stand-in has no file for (also used by AssetBundle and WWW).
	static class Placeholders
	{
		internal static Texture2D Texture(string name)
		{
			Texture2D t = new Texture2D(2, 2);
			t.name = name;
			return t;
		}

		// A shipped PNG gives its size (from its header), so code that works in the picture's pixels has them; its pixels stay blank.
		internal static Texture2D Texture(string name, string file)
		{
			byte[] head = new byte[24];
			if (file == null || !file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
				return Texture(name);
			using (FileStream stream = File.OpenRead(file))
				if (stream.Read(head, 0, 24) < 24)
					return Texture(name);
			int width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
			int height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
			Texture2D t = new Texture2D(width, height);
			t.name = name;
			return t;
		}

		internal static Sprite Sprite(string name)
		{
			Sprite s = UnityEngine.Sprite.Create(Texture(name), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}

		internal static Material Material(string name)
		{
			Material m = new Material(Shader.Find("Diffuse"));
			m.name = name;
			return m;
		}

		internal static Font Font(string name)
		{
			Font f = new Font();
			f.name = name;
			return f;
		}

		internal static AnimationClip AnimationClip(string name)
		{
			AnimationClip a = new AnimationClip();
			a.name = name;
			return a;
		}
	}
}
