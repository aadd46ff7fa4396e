// Stand-in for iTween (the third-party tweening library, not shipped here): the calls the scripts make, written from their callers.
// A tween is an iTween component added to the target; it runs over frames with Time.deltaTime and the easing equations below,
// then sends "oncomplete" by SendMessage to "oncompletetarget" (default: the tweened object) with "oncompleteparams".
// Keys are case-insensitive, int and double values are taken as float (as iTween's CleanArgs does).
using UnityEngine;
using System;
using System.Collections;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	public string type;
	public string method;
	public string _name;
	public float time;
	public float delay;
	public EaseType easeType;
	public LoopType loopType;
	public bool isRunning;

	Hashtable tweenArguments;
	bool isLocal;
	bool disposed;
	bool reverse;
	bool started;
	float delayLeft;
	float runningTime;

	// targets
	Vector3 startValue, endValue, lastByValue;
	Vector3[] path;
	Renderer fadeRenderer;
	Color startColor, endColor;

	const float DefaultTime = 1f;
	const EaseType DefaultEase = EaseType.easeOutExpo;

	#region Static API

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hashTable = new Hashtable (args.Length / 2);
		if (args.Length % 2 != 0) {
			Debug.LogError ("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length - 1; i += 2)
			hashTable.Add (args [i], args [i + 1]);
		return hashTable;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo (target, Hash ("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "move", "to");
	}

	public static void MoveBy (GameObject target, Vector3 amount, float time)
	{
		MoveBy (target, Hash ("amount", amount, "time", time));
	}

	public static void MoveBy (GameObject target, Hashtable args)
	{
		Launch (target, args, "move", "by");
	}

	public static void ScaleTo (GameObject target, Vector3 scale, float time)
	{
		ScaleTo (target, Hash ("scale", scale, "time", time));
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "scale", "to");
	}

	public static void ScaleBy (GameObject target, Vector3 amount, float time)
	{
		ScaleBy (target, Hash ("amount", amount, "time", time));
	}

	public static void ScaleBy (GameObject target, Hashtable args)
	{
		Launch (target, args, "scale", "by");
	}

	public static void ScaleFrom (GameObject target, Vector3 scale, float time)
	{
		ScaleFrom (target, Hash ("scale", scale, "time", time));
	}

	// jumps to the given scale now and tweens back to the current one
	public static void ScaleFrom (GameObject target, Hashtable args)
	{
		args = CleanArgs (args);
		Vector3 original = target.transform.localScale;
		Vector3 from = original;
		if (args.Contains ("scale")) {
			if (args ["scale"] is Transform)
				from = ((Transform)args ["scale"]).localScale;
			else
				from = (Vector3)args ["scale"];
		} else {
			ReadXYZ (args, ref from);
		}
		target.transform.localScale = from;
		args ["scale"] = original;
		args.Remove ("x");
		args.Remove ("y");
		args.Remove ("z");
		Launch (target, args, "scale", "to");
	}

	public static void RotateTo (GameObject target, Vector3 rotation, float time)
	{
		RotateTo (target, Hash ("rotation", rotation, "time", time));
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch (target, args, "rotate", "to");
	}

	// amounts are in full turns (x 360)
	public static void RotateBy (GameObject target, Vector3 amount, float time)
	{
		RotateBy (target, Hash ("amount", amount, "time", time));
	}

	public static void RotateBy (GameObject target, Hashtable args)
	{
		Launch (target, args, "rotate", "by");
	}

	// jumps to the given rotation now and tweens back to the current one
	public static void RotateFrom (GameObject target, Hashtable args)
	{
		args = CleanArgs (args);
		bool local = args.Contains ("islocal") && ToBool (args ["islocal"]);
		Vector3 original = local ? target.transform.localEulerAngles : target.transform.eulerAngles;
		Vector3 from = original;
		if (args.Contains ("rotation")) {
			if (args ["rotation"] is Transform)
				from = ((Transform)args ["rotation"]).eulerAngles;
			else
				from = (Vector3)args ["rotation"];
		} else {
			ReadXYZ (args, ref from);
		}
		if (local)
			target.transform.localEulerAngles = from;
		else
			target.transform.eulerAngles = from;
		args ["rotation"] = original;
		args.Remove ("x");
		args.Remove ("y");
		args.Remove ("z");
		Launch (target, args, "rotate", "to");
	}

	public static void FadeTo (GameObject target, float alpha, float time)
	{
		FadeTo (target, Hash ("alpha", alpha, "time", time));
	}

	// fades the alpha of the renderer's material colour, and of every child's (children run their own tween without callbacks)
	public static void FadeTo (GameObject target, Hashtable args)
	{
		args = CleanArgs (args);
		if (!args.Contains ("includechildren") || ToBool (args ["includechildren"])) {
			foreach (Transform child in target.transform) {
				Hashtable argsCopy = (Hashtable)args.Clone ();
				argsCopy ["ischild"] = true;
				FadeTo (child.gameObject, argsCopy);
			}
		}
		Launch (target, args, "color", "to");
	}

	public static void PunchScale (GameObject target, Vector3 amount, float time)
	{
		PunchScale (target, Hash ("amount", amount, "time", time));
	}

	public static void PunchScale (GameObject target, Hashtable args)
	{
		Launch (target, args, "punch", "scale");
	}

	public static void Stop (GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
			item.Dispose ();
	}

	public static void StopByName (GameObject target, string name)
	{
		foreach (iTween item in target.GetComponents<iTween>()) {
			if (item._name == name)
				item.Dispose ();
		}
	}

	public static int Count (GameObject target)
	{
		int count = 0;
		// Tweens already disposed are skipped in this stub, while real iTween's Count returns the
		// number of iTween components on the object.
		foreach (iTween item in target.GetComponents<iTween>()) {
			if (!item.disposed)
				count++;
		}
		return count;
	}

	#endregion

	#region Launch and arguments

	static void Launch (GameObject target, Hashtable args, string type, string method)
	{
		args = CleanArgs (args);
		iTween tween = target.AddComponent<iTween> ();
		tween.Init (args, type, method);
	}

	// copy with lower-case keys and int/double values as float
	static Hashtable CleanArgs (Hashtable args)
	{
		Hashtable clean = new Hashtable (args.Count);
		foreach (DictionaryEntry item in args) {
			string key = item.Key.ToString ().ToLowerInvariant ();
			object value = item.Value;
			if (value is int)
				value = (float)(int)value;
			else if (value is double)
				value = (float)(double)value;
			else if (value is long)
				value = (float)(long)value;
			else if (value is decimal)
				value = (float)(decimal)value;
			clean [key] = value;
		}
		return clean;
	}

	static float ToFloat (object value)
	{
		return Convert.ToSingle (value);
	}

	static bool ToBool (object value)
	{
		return value is bool ? (bool)value : Convert.ToBoolean (value);
	}

	static void ReadXYZ (Hashtable args, ref Vector3 v)
	{
		if (args.Contains ("x"))
			v.x = ToFloat (args ["x"]);
		if (args.Contains ("y"))
			v.y = ToFloat (args ["y"]);
		if (args.Contains ("z"))
			v.z = ToFloat (args ["z"]);
	}

	void Init (Hashtable args, string type, string method)
	{
		tweenArguments = args;
		this.type = type;
		this.method = method;
		time = args.Contains ("time") ? ToFloat (args ["time"]) : DefaultTime;
		delay = args.Contains ("delay") ? ToFloat (args ["delay"]) : 0f;
		delayLeft = delay;
		isLocal = args.Contains ("islocal") && ToBool (args ["islocal"]);
		_name = args.Contains ("name") ? (string)args ["name"] : null;
		easeType = DefaultEase;
		if (args.Contains ("easetype")) {
			object ease = args ["easetype"];
			if (ease is EaseType)
				easeType = (EaseType)ease;
			else if (ease is string) {
				try {
					easeType = (EaseType)Enum.Parse (typeof(EaseType), (string)ease, true);
				} catch (ArgumentException) {
					easeType = DefaultEase;
				}
			}
		}
		loopType = LoopType.none;
		if (args.Contains ("looptype")) {
			object loop = args ["looptype"];
			if (loop is LoopType)
				loopType = (LoopType)loop;
			else if (loop is string) {
				try {
					loopType = (LoopType)Enum.Parse (typeof(LoopType), (string)loop, true);
				} catch (ArgumentException) {
					loopType = LoopType.none;
				}
			}
		}
	}

	#endregion

	#region Frame loop

	void Update ()
	{
		if (disposed)
			return;
		// Always the scaled Time.deltaTime in this stub, so a timeScale of 0 freezes every tween,
		// unlike real iTween, which steps by unscaled time when the ignoretimescale key is true.
		float deltaTime = Time.deltaTime;
		if (!isRunning) {
			if (delayLeft > 0f) {
				delayLeft -= deltaTime;
				if (delayLeft > 0.0001f)
					return;
				deltaTime = Mathf.Max (0f, -delayLeft);
				delayLeft = 0f;
			}
			TweenStart ();
			if (disposed)
				return;
		}
		runningTime += deltaTime;
		bool finished = time <= 0f || runningTime >= time - 0.0001f;
		float percentage = finished ? 1f : runningTime / time;
		Apply (reverse ? 1f - percentage : percentage);
		CallBack ("onupdate");
		if (finished)
			TweenComplete ();
	}

	void TweenStart ()
	{
		if (!started) {
			started = true;
			ConflictCheck ();
			if (disposed)
				return;
			GenerateTargets ();
			CallBack ("onstart");
		}
		isRunning = true;
		runningTime = 0f;
	}

	// a running tween of the same kind on this object is replaced by the new one; an identical new one is dropped;
	// one that ends within this frame is finished first so that its callback still comes
	void ConflictCheck ()
	{
		foreach (iTween item in GetComponents<iTween>()) {
			if (item == this || item.disposed || !item.isRunning || item.type != type)
				continue;
			if ((type == "punch" || type == "shake") && item.method != method)
				continue;
			if (IsSameTween (item)) {
				Dispose ();
				return;
			}
			// Finishing an old tween that would end within this frame, and sending its oncomplete,
			// happens only in this stub; real iTween just disposes the old tween, and its
			// oncomplete never comes.
			if (item.loopType == LoopType.none && item.runningTime + Time.deltaTime >= item.time - 0.0001f) {
				item.Apply (item.reverse ? 0f : 1f);
				item.TweenComplete ();
			} else {
				item.Dispose ();
			}
		}
	}

	bool IsSameTween (iTween item)
	{
		if (item.method != method || item.tweenArguments.Count != tweenArguments.Count)
			return false;
		foreach (DictionaryEntry entry in tweenArguments) {
			if (!item.tweenArguments.Contains (entry.Key))
				return false;
			object other = item.tweenArguments [entry.Key];
			if (!Equals (other, entry.Value))
				return false;
		}
		return true;
	}

	void TweenComplete ()
	{
		isRunning = false;
		if (loopType == LoopType.none) {
			Dispose ();
		} else {
			if (loopType == LoopType.loop) {
				Apply (0f);
			} else {
				reverse = !reverse;
			}
			runningTime = 0f;
			delayLeft = delay;
		}
		CallBack ("oncomplete");
	}

	void Dispose ()
	{
		if (disposed)
			return;
		disposed = true;
		isRunning = false;
		Destroy (this);
	}

	void CallBack (string callbackType)
	{
		if (!tweenArguments.Contains (callbackType) || tweenArguments.Contains ("ischild"))
			return;
		GameObject target = gameObject;
		if (tweenArguments.Contains (callbackType + "target"))
			target = (GameObject)tweenArguments [callbackType + "target"];
		if (target == null)
			return;
		object callback = tweenArguments [callbackType];
		if (callback is string) {
			target.SendMessage ((string)callback, tweenArguments [callbackType + "params"], SendMessageOptions.DontRequireReceiver);
		} else {
			Debug.LogError ("iTween Error: Callback method references must be passed as a String!");
		}
	}

	#endregion

	#region Targets

	void GenerateTargets ()
	{
		Transform t = transform;
		Hashtable args = tweenArguments;
		switch (type) {
		case "move":
			if (method == "by") {
				startValue = Vector3.zero;
				endValue = Vector3.zero;
				if (args.Contains ("amount"))
					endValue = (Vector3)args ["amount"];
				else
					ReadXYZ (args, ref endValue);
				lastByValue = Vector3.zero;
				if (args.Contains ("speed"))
					time = endValue.magnitude / ToFloat (args ["speed"]);
			} else if (args.Contains ("path")) {
				GeneratePath (args ["path"]);
			} else {
				startValue = isLocal ? t.localPosition : t.position;
				endValue = startValue;
				if (args.Contains ("position")) {
					if (args ["position"] is Transform)
						endValue = isLocal ? ((Transform)args ["position"]).localPosition : ((Transform)args ["position"]).position;
					else
						endValue = (Vector3)args ["position"];
				} else {
					ReadXYZ (args, ref endValue);
				}
				if (args.Contains ("speed"))
					time = Vector3.Distance (startValue, endValue) / ToFloat (args ["speed"]);
			}
			break;
		case "scale":
			startValue = t.localScale;
			endValue = startValue;
			if (method == "by") {
				Vector3 amount = Vector3.one;
				if (args.Contains ("amount"))
					amount = (Vector3)args ["amount"];
				else
					ReadXYZ (args, ref amount);
				endValue = Vector3.Scale (startValue, amount);
			} else if (args.Contains ("scale")) {
				if (args ["scale"] is Transform)
					endValue = ((Transform)args ["scale"]).localScale;
				else
					endValue = (Vector3)args ["scale"];
			} else {
				ReadXYZ (args, ref endValue);
			}
			if (args.Contains ("speed"))
				time = Vector3.Distance (startValue, endValue) / ToFloat (args ["speed"]);
			break;
		case "rotate":
			if (method == "by") {
				startValue = Vector3.zero;
				endValue = Vector3.zero;
				if (args.Contains ("amount"))
					endValue = (Vector3)args ["amount"];
				else
					ReadXYZ (args, ref endValue);
				endValue *= 360f;
				lastByValue = Vector3.zero;
			} else {
				startValue = isLocal ? t.localEulerAngles : t.eulerAngles;
				endValue = startValue;
				if (args.Contains ("rotation")) {
					if (args ["rotation"] is Transform)
						endValue = ((Transform)args ["rotation"]).eulerAngles;
					else
						endValue = (Vector3)args ["rotation"];
				} else {
					ReadXYZ (args, ref endValue);
				}
				// shortest way round on each axis
				endValue = new Vector3 (startValue.x + ShortestAngle (startValue.x, endValue.x),
				                        startValue.y + ShortestAngle (startValue.y, endValue.y),
				                        startValue.z + ShortestAngle (startValue.z, endValue.z));
			}
			if (args.Contains ("speed"))
				time = Vector3.Distance (startValue, endValue) / ToFloat (args ["speed"]);
			break;
		case "color":
			// Only the first material of the object's own Renderer is faded in this stub, unlike
			// real iTween, whose colour tweens change every material of the renderer and also
			// handle lights and GUI textures and text.
			fadeRenderer = GetComponent<Renderer> ();
			if (fadeRenderer != null) {
				startColor = fadeRenderer.material.color;
				endColor = startColor;
				if (args.Contains ("alpha"))
					endColor.a = ToFloat (args ["alpha"]);
				else if (args.Contains ("amount"))
					endColor.a = ToFloat (args ["amount"]);
			}
			break;
		case "punch":
			startValue = t.localScale;
			endValue = Vector3.zero;
			if (args.Contains ("amount"))
				endValue = (Vector3)args ["amount"];
			else
				ReadXYZ (args, ref endValue);
			break;
		}
	}

	// the object first goes from where it is to the path's start, then through every point (Catmull-Rom)
	void GeneratePath (object pathArg)
	{
		Vector3[] points;
		if (pathArg is Transform[]) {
			Transform[] transforms = (Transform[])pathArg;
			points = new Vector3[transforms.Length];
			for (int i = 0; i < transforms.Length; i++)
				points [i] = isLocal ? transforms [i].localPosition : transforms [i].position;
		} else {
			points = (Vector3[])pathArg;
		}
		// The movetopath key is not read in this stub, so the object always travels from where it
		// stands to the first point, unlike real iTween, which starts at the path's first point
		// when movetopath is false.
		Vector3 current = isLocal ? transform.localPosition : transform.position;
		bool startsHere = points.Length > 0 && points [0] == current;
		path = new Vector3[points.Length + (startsHere ? 0 : 1)];
		int offset = 0;
		if (!startsHere) {
			path [0] = current;
			offset = 1;
		}
		for (int i = 0; i < points.Length; i++)
			path [i + offset] = points [i];
		if (tweenArguments.Contains ("speed")) {
			float length = 0f;
			for (int i = 1; i < path.Length; i++)
				length += Vector3.Distance (path [i - 1], path [i]);
			time = length / ToFloat (tweenArguments ["speed"]);
		}
	}

	static Vector3 PathPoint (Vector3[] pts, float t)
	{
		if (pts.Length == 0)
			return Vector3.zero;
		if (pts.Length == 1)
			return pts [0];
		int segments = pts.Length - 1;
		float scaled = Mathf.Clamp01 (t) * segments;
		int i = Mathf.Min (Mathf.FloorToInt (scaled), segments - 1);
		float u = scaled - i;
		Vector3 p0 = pts [Mathf.Max (i - 1, 0)];
		Vector3 p1 = pts [i];
		Vector3 p2 = pts [i + 1];
		Vector3 p3 = pts [Mathf.Min (i + 2, segments)];
		return 0.5f * ((2f * p1) + (-p0 + p2) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u));
	}

	static float ShortestAngle (float from, float to)
	{
		float difference = (to - from) % 360f;
		if (difference > 180f)
			difference -= 360f;
		else if (difference < -180f)
			difference += 360f;
		return difference;
	}

	#endregion

	#region Apply

	void Apply (float percentage)
	{
		Transform t = transform;
		float eased = Ease (easeType, percentage);
		switch (type) {
		case "move":
			if (method == "by") {
				Vector3 value = LerpUnclamped (startValue, endValue, eased);
				// The space key is not read in this stub, so movement always follows the object's
				// own axes, unlike real iTween, which moves along world axes when space is World.
				t.position += t.rotation * (value - lastByValue);
				lastByValue = value;
			} else {
				// Keys such as orienttopath and looktarget are not read in this stub, so the
				// object keeps its rotation while it moves, unlike real iTween, which can turn it
				// along the path or toward a target.
				Vector3 position = path != null ? PathPoint (path, eased) : LerpUnclamped (startValue, endValue, eased);
				if (isLocal)
					t.localPosition = position;
				else
					t.position = position;
			}
			break;
		case "scale":
			t.localScale = LerpUnclamped (startValue, endValue, eased);
			break;
		case "rotate":
			if (method == "by") {
				Vector3 value = LerpUnclamped (startValue, endValue, eased);
				// Always turns about the object's own axes in this stub, unlike real iTween's
				// RotateBy, which turns about world axes when its space key is World.
				t.localRotation = t.localRotation * Quaternion.Euler (value - lastByValue);
				lastByValue = value;
			} else if (isLocal) {
				t.localEulerAngles = LerpUnclamped (startValue, endValue, eased);
			} else {
				t.eulerAngles = LerpUnclamped (startValue, endValue, eased);
			}
			break;
		case "color":
			if (fadeRenderer != null) {
				Color color = new Color (startColor.r + (endColor.r - startColor.r) * eased,
				                         startColor.g + (endColor.g - startColor.g) * eased,
				                         startColor.b + (endColor.b - startColor.b) * eased,
				                         startColor.a + (endColor.a - startColor.a) * eased);
				if (percentage >= 1f)
					color = endColor;
				fadeRenderer.material.color = color;
			}
			break;
		case "punch":
			t.localScale = new Vector3 (startValue.x + Punch (endValue.x, percentage),
			                            startValue.y + Punch (endValue.y, percentage),
			                            startValue.z + Punch (endValue.z, percentage));
			break;
		}
	}

	static Vector3 LerpUnclamped (Vector3 from, Vector3 to, float t)
	{
		if (t == 1f)
			return to;
		return from + (to - from) * t;
	}

	#endregion

	#region Easing (standard equations, normalised: t in 0..1 gives 0..1)

	static float Ease (EaseType ease, float t)
	{
		const float halfPi = Mathf.PI / 2f;
		switch (ease) {
		case EaseType.linear:
			return t;
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
		case EaseType.easeInCubic:
			return t * t * t;
		case EaseType.easeOutCubic:
			{
				float u = t - 1f;
				return u * u * u + 1f;
			}
		case EaseType.easeInOutCubic:
			{
				if (t < 0.5f)
					return 4f * t * t * t;
				float u = 2f * t - 2f;
				return 0.5f * u * u * u + 1f;
			}
		case EaseType.easeInQuart:
			return t * t * t * t;
		case EaseType.easeOutQuart:
			{
				float u = t - 1f;
				return 1f - u * u * u * u;
			}
		case EaseType.easeInOutQuart:
			{
				if (t < 0.5f)
					return 8f * t * t * t * t;
				float u = t - 1f;
				return 1f - 8f * u * u * u * u;
			}
		case EaseType.easeInQuint:
			return t * t * t * t * t;
		case EaseType.easeOutQuint:
			{
				float u = t - 1f;
				return 1f + u * u * u * u * u;
			}
		case EaseType.easeInOutQuint:
			{
				if (t < 0.5f)
					return 16f * t * t * t * t * t;
				float u = 2f * t - 2f;
				return 0.5f * u * u * u * u * u + 1f;
			}
		case EaseType.easeInSine:
			return 1f - Mathf.Cos (t * halfPi);
		case EaseType.easeOutSine:
			return Mathf.Sin (t * halfPi);
		case EaseType.easeInOutSine:
			return -0.5f * (Mathf.Cos (Mathf.PI * t) - 1f);
		case EaseType.easeInExpo:
			return t <= 0f ? 0f : Mathf.Pow (2f, 10f * (t - 1f));
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow (2f, -10f * t);
		case EaseType.easeInOutExpo:
			if (t <= 0f)
				return 0f;
			if (t >= 1f)
				return 1f;
			return t < 0.5f ? 0.5f * Mathf.Pow (2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow (2f, -20f * t + 10f);
		case EaseType.easeInCirc:
			return 1f - Mathf.Sqrt (Mathf.Max (0f, 1f - t * t));
		case EaseType.easeOutCirc:
			{
				float u = t - 1f;
				return Mathf.Sqrt (Mathf.Max (0f, 1f - u * u));
			}
		case EaseType.easeInOutCirc:
			{
				if (t < 0.5f)
					return 0.5f * (1f - Mathf.Sqrt (Mathf.Max (0f, 1f - 4f * t * t)));
				float u = 2f * t - 2f;
				return 0.5f * (Mathf.Sqrt (Mathf.Max (0f, 1f - u * u)) + 1f);
			}
		case EaseType.spring:
			{
				float c = Mathf.Clamp01 (t);
				return (Mathf.Sin (c * Mathf.PI * (0.2f + 2.5f * c * c * c)) * Mathf.Pow (1f - c, 2.2f) + c) * (1f + (1.2f * (1f - c)));
			}
		case EaseType.easeInBounce:
			return 1f - BounceOut (1f - t);
		case EaseType.easeOutBounce:
			return BounceOut (t);
		case EaseType.easeInOutBounce:
			return t < 0.5f ? 0.5f * (1f - BounceOut (1f - 2f * t)) : 0.5f * BounceOut (2f * t - 1f) + 0.5f;
		case EaseType.easeInBack:
			{
				const float s = 1.70158f;
				return t * t * ((s + 1f) * t - s);
			}
		case EaseType.easeOutBack:
			{
				const float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			}
		case EaseType.easeInOutBack:
			{
				const float s = 1.70158f * 1.525f;
				float u = 2f * t;
				if (u < 1f)
					return 0.5f * (u * u * ((s + 1f) * u - s));
				u -= 2f;
				return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
			}
		case EaseType.easeInElastic:
			{
				if (t <= 0f || t >= 1f)
					return t <= 0f ? 0f : 1f;
				const float p = 0.3f;
				float u = t - 1f;
				return -Mathf.Pow (2f, 10f * u) * Mathf.Sin ((u - p / 4f) * (2f * Mathf.PI) / p);
			}
		case EaseType.easeOutElastic:
			{
				if (t <= 0f || t >= 1f)
					return t <= 0f ? 0f : 1f;
				const float p = 0.3f;
				return Mathf.Pow (2f, -10f * t) * Mathf.Sin ((t - p / 4f) * (2f * Mathf.PI) / p) + 1f;
			}
		case EaseType.easeInOutElastic:
			{
				if (t <= 0f || t >= 1f)
					return t <= 0f ? 0f : 1f;
				const float p = 0.3f * 1.5f;
				float u = 2f * t - 1f;
				if (u < 0f)
					return -0.5f * Mathf.Pow (2f, 10f * u) * Mathf.Sin ((u - p / 4f) * (2f * Mathf.PI) / p);
				return 0.5f * Mathf.Pow (2f, -10f * u) * Mathf.Sin ((u - p / 4f) * (2f * Mathf.PI) / p) + 1f;
			}
		case EaseType.punch:
			return Punch (1f, t);
		}
		return t;
	}

	static float BounceOut (float t)
	{
		if (t < 1f / 2.75f)
			return 7.5625f * t * t;
		if (t < 2f / 2.75f) {
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f) {
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}

	// a damped oscillation that starts and ends at 0
	static float Punch (float amplitude, float t)
	{
		if (t <= 0f || t >= 1f)
			return 0f;
		const float period = 0.3f;
		return amplitude * Mathf.Pow (2f, -10f * t) * Mathf.Sin (t * (2f * Mathf.PI) / period);
	}

	#endregion
}
