// Stand-in for Unity's UnityEngine.AssetBundle (engine not available here): bundle contents cannot be read, so an asset asked of a bundle is what Resources.Load gives for that name (a registered prefab, a shipped data file, or a blank placeholder).
using System;
using System.IO;
namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		bool m_Unloaded;

		internal AssetBundle(string source) { name = Path.GetFileNameWithoutExtension(source ?? ""); }

		// null when there is no such file, as Unity
		public static AssetBundle CreateFromFile(string path) { return path != null && File.Exists(path) ? new AssetBundle(path) : null; }
		public static AssetBundle LoadFromFile(string path) { return CreateFromFile(path); }

		public Object mainAsset { get { return null; } }

		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type) { return m_Unloaded ? null : Resources.Load(name, type); }
		public Object LoadAsset(string name) { return Load(name, typeof(Object)); }
		public Object LoadAsset(string name, Type type) { return Load(name, type); }
		public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }

		public bool Contains(string name) { return !m_Unloaded; }

		public void Unload(bool unloadAllLoadedObjects) { m_Unloaded = true; }
	}
}
