// Stand-in for Unity's UnityEngine.WWW (engine not available here): file:// and jar:// URLs read local files; http(s) URLs are served from the folder named by the PLAYER_WEB_ROOT setting (URL path, host ignored; a path ending in / serves its index.html; missing file: error "404 Not Found"), and with no setting there is no network (error "offline"). The answer is ready one frame after the request.
using System;
using System.Collections;
using System.IO;
using System.Text;
namespace UnityEngine
{
	public sealed class WWW : IDisposable, IYieldDone
	{
		readonly string m_Url;
		readonly int m_StartFrame;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		AssetBundle m_AssetBundle;
		Texture2D m_Texture;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		/// <summary>
		/// The post data and headers are ignored in this stub, unlike Unity's WWW, which sends a
		/// POST with that body and those headers.
		/// </summary>
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			m_Url = url;
			m_StartFrame = Time.frameCount;
			Fetch();
		}

		/// <summary>
		/// The version and crc are ignored and nothing is cached in this stub, unlike Unity, which
		/// keeps downloaded asset bundles in its cache by version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public string url { get { return m_Url; } }

		// done on the first frame after the request
		public bool isDone { get { return Time.frameCount > m_StartFrame; } }
		bool IYieldDone.keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }

		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return m_Bytes; } }
		public int size { get { return m_Bytes.Length; } }

		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
		public string data { get { return text; } }

		public Texture2D texture
		{
			get
			{
				// This stub builds a placeholder named after the URL's file name instead of
				// decoding the fetched bytes, as Unity does for PNG or JPG data.
				if (m_Texture == null) m_Texture = Placeholders.Texture(LastPart());
				return m_Texture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_Error != null) return null;
				if (m_AssetBundle == null) m_AssetBundle = new AssetBundle(m_Url);
				return m_AssetBundle;
			}
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Dispose aborts a request that is still
		/// running and frees its data.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return s == null ? null : Uri.UnescapeDataString(s.Replace('+', ' ')); }

		string LastPart()
		{
			string u = m_Url ?? "";
			int q = u.IndexOfAny(new char[] { '?', '#' });
			if (q >= 0) u = u.Substring(0, q);
			return Path.GetFileNameWithoutExtension(u.TrimEnd('/'));
		}

		void Fetch()
		{
			string u = m_Url ?? "";
			string lower = u.ToLowerInvariant();
			if (lower.StartsWith("file://"))
			{
				ReadLocal(u.Substring("file://".Length), "Couldn't open file ");
			}
			else if (lower.StartsWith("jar:"))
			{
				// jar:file://<apk>!/assets/<file>: the APK's assets are Application.streamingAssetsPath
				int bang = u.IndexOf("!/", StringComparison.Ordinal);
				if (bang >= 0)
				{
					string inner = u.Substring(bang + 2);
					if (inner.StartsWith("assets/", StringComparison.Ordinal)) inner = inner.Substring("assets/".Length);
					ReadLocal(Path.Combine(Application.streamingAssetsPath, inner), "Couldn't open file ");
				}
				else ReadLocal(u.Substring(lower.StartsWith("jar:file://") ? "jar:file://".Length : "jar:".Length), "Couldn't open file ");
			}
			else if (lower.StartsWith("http://") || lower.StartsWith("https://"))
			{
				string root = Environment.GetEnvironmentVariable("PLAYER_WEB_ROOT");
				if (string.IsNullOrEmpty(root)) { m_Error = "offline"; return; }
				Uri uri;
				if (!Uri.TryCreate(u, UriKind.Absolute, out uri)) { m_Error = "404 Not Found"; return; }
				string rel = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
				if (rel.EndsWith("/")) rel += "index.html";
				string file = Path.GetFullPath(Path.Combine(root, rel));
				if (rel.Length == 0 || !File.Exists(file)) { m_Error = "404 Not Found"; return; }
				m_Bytes = File.ReadAllBytes(file);
			}
			else
			{
				m_Error = "<url> malformed";
			}
		}

		void ReadLocal(string path, string errorPrefix)
		{
			if (!File.Exists(path))
			{
				string unescaped = Uri.UnescapeDataString(path);
				if (File.Exists(unescaped)) path = unescaped;
			}
			if (!File.Exists(path)) { m_Error = errorPrefix + path; return; }
			m_Bytes = File.ReadAllBytes(path);
		}
	}
}
