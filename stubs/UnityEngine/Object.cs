// Stand-in for Unity's UnityEngine.Object (engine not available here): names, instance ids, "destroyed equals null", Destroy/Instantiate/Find.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		static int nextInstanceID = 0;
		int instanceID;
		string m_Name = "";
		internal bool m_Destroyed;

		public Object()
		{
			instanceID = --nextInstanceID;
		}

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public HideFlags hideFlags;

		public int GetInstanceID() { return instanceID; }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}
		public override int GetHashCode() { return instanceID; }

		static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn)
				return xn && yn;
			return object.ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		// ---- destroying ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			Host.QueueDestroy(obj, t);
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// allowDestroyingAssets is ignored and any object is destroyed; Unity refuses to destroy
		/// an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNull(obj))
				return;
			Host.DestroyNow(obj);
		}

		// Marks a plain asset (texture, material, ...) destroyed; GameObject and Component do more.
		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- cloning ----

		public static Object Instantiate(Object original)
		{
			return Host.Clone(original, null, null);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, position, rotation);
		}

		// A plain asset copy: fields copied; arrays, lists and dictionaries copied so that the copy can be written alone (Texture2D pixels, material properties).
		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceID = --nextInstanceID;
			copy.m_Destroyed = false;
			for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)) {
					if (!f.IsLiteral)
						f.SetValue(copy, Host.CopyCollection(f.GetValue(copy)));
				}
			}
			copy.name = name + "(Clone)";
			return copy;
		}


		// ---- finding ----

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// Only active scene game objects and their components are searched, so an asset type such
		/// as Texture2D gives an empty array, and asking for Object yields the game objects but
		/// none of their components; Unity's search returns every loaded object of the type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.AllObjects()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsAssignableFrom(typeof(GameObject))) {
					found.Add(go);
					continue;
				}
				foreach (Component c in go.m_Components) {
					if (c.m_Destroyed || !type.IsInstanceOfType(c))
						continue;
					found.Add(c);
				}
			}
			// as Unity's: an array of the asked type, so `FindObjectsOfType(typeof(T)) as T[]` holds them
			Object[] typed = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, found.Count) : new Object[found.Count];
			found.CopyTo(typed);
			return typed;
		}
	}
}
