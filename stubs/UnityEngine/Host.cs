// Host side of the Unity stand-in (not Unity's API): runs the frame loop, the lifecycle, coroutines, Invoke and Destroy, and takes input, prefabs and scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
namespace UnityEngine
{
	public static class Host
	{
		public static float FrameStep = 1f / 30f;
		public static List<string> Output = new List<string>();
		public static event Action<string> Printed;
		public static event Action BeforeUpdate;

		static List<GameObject> objects = new List<GameObject>();
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<string> sceneOrder = new List<string>();
		static string pendingScene;
		static int deferAwake;
		static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<DestroyEntry> destroyQueue = new List<DestroyEntry>();
		static HashSet<object> destroying = new HashSet<object>(ReferenceEqualityComparer.Instance);

		class InvokeEntry { public MonoBehaviour owner; public string name; public float due; public float repeat; public bool cancelled; }
		class DestroyEntry { public Object obj; public float due; }

		const float Epsilon = 1e-4f;

		// ---------------- public host API ----------------

		public static void Print(string line)
		{
			Output.Add(line);
			if (Printed != null)
				Printed(line);
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			if (!sceneOrder.Contains(name))
				sceneOrder.Add(name);
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) {
				Print("scene " + name + " is not in the host");
				return;
			}
			foreach (GameObject go in AllObjects())
				if ((object)go.transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyGameObject(go);
			int index = sceneOrder.IndexOf(name);
			Application.m_LoadedLevelName = name;
			Application.m_LoadedLevel = index;
			Time.m_LevelLoadTime = Time.m_Time;
			deferAwake++;
			try {
				build();
			} catch (Exception e) {
				Report(e);
			} finally {
				deferAwake--;
			}
			if (deferAwake == 0) {
				foreach (GameObject go in AllObjects())
					if ((object)go.transform.m_Parent == null)
						ActivationChanged(go);
			}
			foreach (MonoBehaviour mb in LiveBehaviours())
				Call(mb, "OnLevelWasLoaded", 1, new object[] { index });
		}

		public static GameObject Prefab(string resourcesPath, string name = null)
		{
			string path = resourcesPath.Replace('\\', '/').Trim('/');
			if (name == null)
				name = path.Substring(path.LastIndexOf('/') + 1);
			GameObject go = new GameObject(name);
			objects.Remove(go);
			go.m_IsAsset = true;
			prefabs[path] = go;
			return go;
		}

		// The prefab registered under a Resources path (for Resources.Load), else null.
		internal static GameObject FindPrefab(string resourcesPath)
		{
			GameObject go;
			if (resourcesPath != null && prefabs.TryGetValue(resourcesPath.Replace('\\', '/').Trim('/'), out go) && !go.m_Destroyed)
				return go;
			return null;
		}

		public static void Reset()
		{
			foreach (GameObject go in AllObjects())
				if ((object)go.transform.m_Parent == null)
					DestroyGameObject(go);
			foreach (GameObject go in prefabs.Values)
				foreach (Transform t in go.transform.Subtree()) {
					t.m_GameObject.m_Destroyed = true;
					foreach (Component c in t.m_GameObject.m_Components)
						c.m_Destroyed = true;
				}
			objects.Clear();
			prefabs.Clear();
			startQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			destroying.Clear();
			pendingScene = null;
			deferAwake = 0;
			Output.Clear();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.m_LoadedLevelName = "";
			Application.m_LoadedLevel = -1;
			Resources.ClearCache();
		}

		public static void Step()
		{
			Time.Advance(FrameStep);
			Input.Update();
			if (BeforeUpdate != null) {
				try {
					BeforeUpdate();
				} catch (Exception e) {
					Report(e);
				}
			}
			RunStarts();
			// Called exactly once per Step, whatever FrameStep is, unlike Unity, which runs
			// FixedUpdate on its own fixed timestep, so zero or several times in one frame.
			CallAll("FixedUpdate");
			RunCoroutines(Phase.Fixed);
			CallAll("Update");
			RunCoroutines(Phase.Normal);
			RunInvokes();
			CallAll("LateUpdate");
			try {
				// Physics is stepped here, after LateUpdate, unlike Unity, which steps physics
				// right after FixedUpdate and before Update.
				Physics.FrameStep();
			} catch (Exception e) {
				Report(e);
			}
			RunCoroutines(Phase.EndOfFrame);
			// objects made during the frame start before it ends (as in Unity), before the frame's Destroy calls take effect
			RunStarts();
			RunDestroys();
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - Epsilon);
			for (int i = 0; i < frames; i++)
				Step();
		}

		public static void PointerDown(Vector2 screenPos) { Input.Pointer(0, screenPos); }
		public static void PointerMove(Vector2 screenPos) { Input.Pointer(1, screenPos); }
		public static void PointerUp() { Input.Pointer(2, Vector2.zero); }
		public static void KeyPress(KeyCode key) { Input.Press(key); }

		// Scene objects (not prefabs), in creation order.
		public static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects)
				if (!go.m_Destroyed)
					list.Add(go);
			return list;
		}

		// ---------------- scene loading (Application) ----------------

		internal static void RequestScene(string name)
		{
			Print("scene: " + name);
			pendingScene = name;
		}
		internal static string SceneAt(int index) { return index >= 0 && index < sceneOrder.Count ? sceneOrder[index] : null; }
		internal static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }

		// ---------------- objects and lifecycle ----------------

		internal static void Created(GameObject go) { objects.Add(go); }

		internal static bool IsLive(GameObject go)
		{
			return (object)go != null && !go.m_IsAsset && !go.m_Destroyed && go.activeInHierarchy;
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
				Refresh(mb);
		}

		internal static void ParentChanged(Transform t)
		{
			GameObject go = t.m_GameObject;
			if ((object)t.m_Parent != null && t.m_Parent.m_GameObject.m_IsAsset && !go.m_IsAsset) {
				foreach (Transform s in t.Subtree()) {
					s.m_GameObject.m_IsAsset = true;
					objects.Remove(s.m_GameObject);
				}
			}
			ActivationChanged(go);
		}

		internal static void ActivationChanged(GameObject go)
		{
			if (go.m_IsAsset)
				return;
			foreach (Transform t in go.transform.Subtree())
				foreach (Component c in t.m_GameObject.m_Components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						Refresh(mb);
				}
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's activity and its enabled flag.
		internal static void Refresh(MonoBehaviour mb)
		{
			GameObject go = mb.m_GameObject;
			if (mb.m_Destroyed || (object)go == null || destroying.Contains(go))
				return;
			bool live = IsLive(go);
			if (live && !mb.m_Awoken) {
				if (deferAwake > 0)
					return;
				mb.m_Awoken = true;
				Call(mb, "Awake", 0, null);
				if (mb.m_Destroyed)
					return;
				live = IsLive(go);
			}
			bool want = live && mb.m_Awoken && mb.enabled;
			if (want && !mb.m_OnEnabled) {
				mb.m_OnEnabled = true;
				if (!mb.m_Started && !mb.m_StartQueued) {
					mb.m_StartQueued = true;
					startQueue.Add(mb);
				}
				Call(mb, "OnEnable", 0, null);
			} else if (!want && mb.m_OnEnabled) {
				mb.m_OnEnabled = false;
				Call(mb, "OnDisable", 0, null);
			}
			if (!live)
				StopCoroutines(mb, null, null, null);
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0) {
				List<MonoBehaviour> batch = new List<MonoBehaviour>(startQueue);
				startQueue.Clear();
				foreach (MonoBehaviour mb in batch) {
					mb.m_StartQueued = false;
					if (mb.m_Destroyed || mb.m_Started || !mb.m_OnEnabled)
						continue;
					mb.m_Started = true;
					Call(mb, "Start", 0, null);
				}
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray()) {
				if (!IsLive(go))
					continue;
				foreach (Component c in go.m_Components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed && mb.m_OnEnabled)
						list.Add(mb);
				}
			}
			return list;
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in LiveBehaviours()) {
				if (mb.m_Destroyed || !mb.m_Started || !mb.m_OnEnabled || !IsLive(mb.m_GameObject))
					continue;
				Call(mb, method, 0, null);
			}
		}

		// ---------------- destroying ----------------

		internal static void QueueDestroy(Object obj, float t)
		{
			destroyQueue.Add(new DestroyEntry { obj = obj, due = Time.m_Time + t });
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj != null && !obj.m_Destroyed)
				obj.DestroyNow();
		}

		static void RunDestroys()
		{
			for (int round = 0; round < 10; round++) {
				List<DestroyEntry> due = new List<DestroyEntry>();
				foreach (DestroyEntry e in destroyQueue)
					if (e.due <= Time.m_Time + Epsilon)
						due.Add(e);
				if (due.Count == 0)
					return;
				foreach (DestroyEntry e in due)
					destroyQueue.Remove(e);
				foreach (DestroyEntry e in due)
					DestroyNow(e.obj);
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed || destroying.Contains(go))
				return;
			List<Transform> sub = go.transform.Subtree();
			foreach (Transform t in sub)
				destroying.Add(t.m_GameObject);
			try {
				foreach (Transform t in sub)
					foreach (Component c in t.m_GameObject.m_Components.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.m_Destroyed && mb.m_OnEnabled) {
							mb.m_OnEnabled = false;
							Call(mb, "OnDisable", 0, null);
						}
					}
				foreach (Transform t in sub)
					foreach (Component c in t.m_GameObject.m_Components.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.m_Destroyed && mb.m_Awoken)
							Call(mb, "OnDestroy", 0, null);
					}
			} finally {
				go.transform.SetParentRaw(null);
				foreach (Transform t in sub) {
					GameObject g = t.m_GameObject;
					g.m_Destroyed = true;
					foreach (Component c in g.m_Components)
						c.m_Destroyed = true;
					objects.Remove(g);
					destroying.Remove(g);
				}
			}
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed || c is Transform)
				return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (mb.m_OnEnabled) {
					mb.m_OnEnabled = false;
					Call(mb, "OnDisable", 0, null);
				}
				if (mb.m_Awoken)
					Call(mb, "OnDestroy", 0, null);
			}
			c.m_Destroyed = true;
			if ((object)c.m_GameObject != null)
				c.m_GameObject.m_Components.Remove(c);
		}

		// ---------------- Instantiate ----------------

		static readonly object Skip = new object();

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if ((object)original == null || original.m_Destroyed)
				throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component)
				src = ((Component)original).m_GameObject;
			if ((object)src == null) {
				Object copy = original.CloneAsset();
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component[]> pairs = new List<Component[]>();
			GameObject root;
			deferAwake++;
			try {
				root = CloneTree(src, null, map, pairs);
				root.name = src.name + "(Clone)";
				foreach (Component[] p in pairs)
					CopyFields(p[0], p[1], map);
				foreach (Component[] p in pairs)
					p[1].OnCloned(p[0]);
				Transform rt = root.transform;
				rt.localPosition = position.HasValue ? position.Value : src.transform.position;
				rt.localRotation = rotation.HasValue ? rotation.Value : src.transform.rotation;
			} finally {
				deferAwake--;
			}
			if (deferAwake == 0)
				ActivationChanged(root);
			if (original is Component)
				return (Object)map[original];
			return root;
		}

		static GameObject CloneTree(GameObject src, GameObject parent, Dictionary<object, object> map, List<Component[]> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.transform.CopyLocal(src.transform);
			if ((object)parent != null)
				go.transform.SetParentRaw(parent.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.m_Components) {
				if (c is Transform || c.m_Destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_GameObject = go;
				go.m_Components.Add(copy);
				map[c] = copy;
				pairs.Add(new Component[] { c, copy });
			}
			foreach (Transform child in src.transform.m_Children.ToArray())
				if (!child.m_GameObject.m_Destroyed)
					CloneTree(child.m_GameObject, go, map, pairs);
			return go;
		}

		// Engine components: every field (references into the clone remapped). Game scripts: what Unity serializes
		// (public or [SerializeField] fields of serializable types); their other fields keep the values a new instance gets.
		static void CopyFields(Component src, Component copy, Dictionary<object, object> map)
		{
			Assembly engine = typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour))
					continue;
				bool isEngine = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsLiteral || (f.IsInitOnly && !isEngine))
						continue;
					object v = f.GetValue(src);
					object nv;
					if (isEngine) {
						nv = CopyEngineValue(v, map);
					} else {
						if (!((f.IsPublic && !f.IsNotSerialized) || HasAttribute(f, "SerializeField")))
							continue;
						nv = CopySerialized(v, f.FieldType, map, 0);
					}
					if (nv != Skip)
						f.SetValue(copy, nv);
				}
			}
		}

		static bool HasAttribute(MemberInfo m, string name)
		{
			foreach (object a in m.GetCustomAttributes(true))
				if (a.GetType().Name == name || a.GetType().Name == name + "Attribute")
					return true;
			return false;
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object m;
			if (v != null && map.TryGetValue(v, out m))
				return m;
			return v;
		}

		static object CopyEngineValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string)
				return v;
			if (v is Object)
				return Remap(v, map);
			Type type = v.GetType();
			if (type.IsArray) {
				Array a = (Array)((Array)v).Clone();
				if (!type.GetElementType().IsValueType && a.Rank == 1)
					for (int i = 0; i < a.Length; i++)
						a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v)
					list.Add(Remap(item, map));
				return list;
			}
			if ((type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>)) || type == typeof(Hashtable)) {
				IDictionary d = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in (IDictionary)v)
					d[e.Key] = Remap(e.Value, map);
				return d;
			}
			return v;
		}

		// For a copied asset (texture, material, ...): its own arrays, lists and dictionaries.
		internal static object CopyCollection(object v)
		{
			if (v == null || v is string)
				return v;
			Type type = v.GetType();
			if (type.IsArray || (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(List<>) || type.GetGenericTypeDefinition() == typeof(Dictionary<,>))) || type == typeof(Hashtable))
				return CopyEngineValue(v, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
			return v;
		}

		static bool IsSystemType(Type t)
		{
			return t.Assembly == typeof(object).Assembly || (t.Namespace != null && t.Namespace.StartsWith("System"));
		}

		static object CopySerialized(object v, Type type, Dictionary<object, object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom(type))
				return Remap(v, map);
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
				return v;
			if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract || type == typeof(object))
				return Skip;
			if (type.Assembly == typeof(Object).Assembly)
				return v;
			if (v == null)
				return type.IsValueType ? Skip : null;
			if (type.IsArray) {
				Type elem = type.GetElementType();
				if (type.GetArrayRank() != 1 || elem.IsArray)
					return Skip;
				Array a = (Array)v;
				Array copy = Array.CreateInstance(elem, a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e = CopySerialized(a.GetValue(i), elem, map, depth + 1);
					if (e == Skip)
						return Skip;
					copy.SetValue(e, i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				Type elem = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) {
					object e = CopySerialized(item, elem, map, depth + 1);
					if (e == Skip)
						return Skip;
					list.Add(e);
				}
				return list;
			}
			if (IsSystemType(type) || !type.IsSerializable || type.IsGenericType || depth > 7)
				return Skip;
			object obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsLiteral)
						continue;
					object fv = f.GetValue(v);
					object nv = ((f.IsPublic && !f.IsNotSerialized) || HasAttribute(f, "SerializeField")) ? CopySerialized(fv, f.FieldType, map, depth + 1) : Skip;
					f.SetValue(obj, nv == Skip ? fv : nv);
				}
			return obj;
		}

		// ---------------- calling script methods ----------------

		static Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// Methods of that name on the type and its bases (private ones included), most derived first.
		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName))
				methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition)
							list.Add(m);
				byName[name] = found = list.ToArray();
			}
			return found;
		}

		static MethodInfo Method(Type type, string name, int parameterCount)
		{
			foreach (MethodInfo m in Methods(type, name))
				if (m.GetParameters().Length == parameterCount)
					return m;
			return null;
		}

		// Calls a lifecycle method if the behaviour has one; an IEnumerator result runs as a coroutine.
		static void Call(MonoBehaviour mb, string name, int parameterCount, object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name, parameterCount);
			if (m == null)
				return;
			object r = Invoke(mb, m, args);
			if (r is IEnumerator)
				StartCoroutine(mb, (IEnumerator)r, null);
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(target, args);
			} catch (Exception e) {
				Report(e);
				return null;
			}
		}

		// Prints an exception thrown by script code and goes on, as Unity logs and continues.
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string where = "";
			if (e.StackTrace != null) {
				string first = e.StackTrace.Split('\n')[0].Trim();
				if (first.StartsWith("at "))
					where = " (" + first + ")";
			}
			// Prints one line with the exception type, message and first stack frame, unlike
			// Unity's console, which keeps the whole stack trace.
			Print("exception: " + e.GetType().Name + ": " + e.Message + where);
		}

		static object ConvertArg(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (value is IConvertible && (type.IsPrimitive || type.IsEnum)) {
				try {
					return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
				} catch (Exception) {
				}
			}
			return value;
		}

		// SendMessage to every script on the object that has the method (0 or 1 parameter). True if one had it.
		internal static bool Deliver(GameObject go, string name, object value)
		{
			bool found = false;
			if ((object)go == null || go.m_Destroyed)
				return false;
			foreach (Component c in go.m_Components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				MethodInfo m = null;
				MethodInfo[] ms = Methods(mb.GetType(), name);
				if (value != null)
					foreach (MethodInfo x in ms)
						if (x.GetParameters().Length == 1 && m == null)
							m = x;
				if (m == null)
					m = Method(mb.GetType(), name, 0) ?? Method(mb.GetType(), name, 1);
				if (m == null)
					continue;
				found = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = ps.Length == 1 ? new object[] { ConvertArg(value, ps[0].ParameterType) } : null;
				object r = Invoke(mb, m, args);
				if (r is IEnumerator)
					StartCoroutine(mb, (IEnumerator)r, null);
			}
			return found;
		}

		// For StartCoroutine(string[, value]): calls the method and hands back its IEnumerator.
		internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = null;
			foreach (MethodInfo x in Methods(mb.GetType(), name))
				if (typeof(IEnumerator).IsAssignableFrom(x.ReturnType) && x.GetParameters().Length <= 1 && (m == null || (x.GetParameters().Length == 1) == (value != null)))
					m = x;
			if (m == null) {
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 1 ? new object[] { ConvertArg(value, ps[0].ParameterType) } : null;
			return Invoke(mb, m, args) as IEnumerator;
		}

		// ---------------- coroutines ----------------

		enum Phase { Normal, Fixed, EndOfFrame }

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null)
				return null;
			if ((object)mb.m_GameObject != null && !IsLive(mb.m_GameObject)) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = mb;
			co.m_MethodName = name;
			co.m_Routine = routine;
			co.m_Stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Finished) {
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try {
					moved = top.MoveNext();
				} catch (Exception e) {
					Report(e);
					co.m_Finished = true;
					return;
				}
				if (co.m_Finished)
					return;
				if (!moved) {
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
						co.m_Finished = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) {
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				co.m_Wait = y;
				co.m_WaitFrame = Time.m_FrameCount;
				if (y is WaitForSeconds)
					co.m_WaitUntil = Time.m_Time + ((WaitForSeconds)y).m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object y = co.m_Wait;
			if (y is WaitForEndOfFrame)
				return phase == Phase.EndOfFrame;
			if (y is WaitForFixedUpdate)
				return phase == Phase.Fixed && Time.m_FrameCount > co.m_WaitFrame;
			if (phase != Phase.Normal || Time.m_FrameCount <= co.m_WaitFrame)
				return false;
			if (y is WaitForSeconds)
				return Time.m_Time + Epsilon >= co.m_WaitUntil;
			if (y is Coroutine)
				return ((Coroutine)y).m_Finished;
			if (y is IYieldDone)
				return !((IYieldDone)y).keepWaiting;
			// An unrecognized yielded object with a public bool isDone is waited on until it
			// reports true, unlike Unity, which resumes after one frame on any such object.
			if (y != null) {
				PropertyInfo p = y.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
				if (p != null && p.PropertyType == typeof(bool))
					return (bool)p.GetValue(y, null);
			}
			return true;
		}

		static void RunCoroutines(Phase phase)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.m_Finished)
					continue;
				if (co.m_Owner.m_Destroyed) {
					co.m_Finished = true;
					continue;
				}
				if (Ready(co, phase)) {
					co.m_Wait = null;
					Advance(co);
				}
			}
			coroutines.RemoveAll(c => c.m_Finished);
		}

		internal static void StopCoroutines(MonoBehaviour mb, string name, IEnumerator routine, Coroutine coroutine)
		{
			foreach (Coroutine co in coroutines) {
				if (!object.ReferenceEquals(co.m_Owner, mb))
					continue;
				if (name != null && co.m_MethodName != name)
					continue;
				if (routine != null && !object.ReferenceEquals(co.m_Routine, routine))
					continue;
				if (coroutine != null && !object.ReferenceEquals(co, coroutine))
					continue;
				co.m_Finished = true;
			}
		}

		// ---------------- Invoke ----------------

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = mb, name = name, due = Time.m_Time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (object.ReferenceEquals(e.owner, mb) && (name == null || e.name == name))
					e.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			foreach (InvokeEntry e in invokes)
				if (!e.cancelled && object.ReferenceEquals(e.owner, mb) && (name == null || e.name == name))
					return true;
			return false;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray()) {
				if (e.cancelled)
					continue;
				if (e.owner.m_Destroyed) {
					e.cancelled = true;
					continue;
				}
				if (e.due > Time.m_Time + Epsilon)
					continue;
				if (e.repeat < 0f)
					e.cancelled = true;
				else if (e.repeat > 0f)
					e.due += e.repeat;
				else
					e.due = Time.m_Time + Epsilon * 2f;
				MethodInfo m = Method(e.owner.GetType(), e.name, 0);
				if (m == null) {
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
					continue;
				}
				Invoke(e.owner, m, null);
			}
			invokes.RemoveAll(x => x.cancelled);
		}

		// ---------------- AddComponent(string) ----------------

		static Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

		internal static Type FindComponentType(string name)
		{
			Type found;
			if (componentTypes.TryGetValue(name, out found))
				return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try {
					types = a.GetTypes();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types;
				}
				foreach (Type t in types)
					if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) {
						found = t;
						break;
					}
				if (found != null)
					break;
			}
			if (found != null)
				componentTypes[name] = found;
			return found;
		}
	}
}
