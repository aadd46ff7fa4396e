// Stand-in for Unity's UnityEngine.AndroidJavaObject and AndroidJavaClass (engine not available here): no Java side; each call prints "android: <class>.<method>(args)" through Host.Print and returns a plain value (default, or a new stand-in object for object results).
using System;
using System.Globalization;
namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Host.Print("android: new " + className + "(" + Args(args) + ")");
		}

		// a result object handed back by a call: nothing is printed for it
		internal AndroidJavaObject(string className, bool quiet) { m_ClassName = className; }

		public void Call(string methodName, params object[] args) { Print(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { Print(methodName, args); return Result<ReturnType>(methodName); }

		public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Print(methodName, args); return Result<ReturnType>(methodName); }

		public FieldType Get<FieldType>(string fieldName) { Host.Print("android: " + m_ClassName + "." + fieldName); return Result<FieldType>(fieldName); }
		public void Set<FieldType>(string fieldName, FieldType val) { Host.Print("android: " + m_ClassName + "." + fieldName + " = " + Arg(val)); }
		public FieldType GetStatic<FieldType>(string fieldName) { Host.Print("android: " + m_ClassName + "." + fieldName); return Result<FieldType>(fieldName); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { Host.Print("android: " + m_ClassName + "." + fieldName + " = " + Arg(val)); }

		/// <summary>
		/// Always returns IntPtr.Zero in this stub, unlike Unity, where GetRawObject and
		/// GetRawClass return the JNI references of the Java object and class.
		/// </summary>
		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }

		/// <summary>
		/// Does nothing in this stub, unlike Unity, where Dispose releases the Java reference held
		/// by the object.
		/// </summary>
		public void Dispose() { }

		public override string ToString() { return m_ClassName; }

		void Print(string methodName, object[] args) { Host.Print("android: " + m_ClassName + "." + methodName + "(" + Args(args) + ")"); }

		T Result<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(m_ClassName + "." + member, true);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + member, true);
			return default(T);
		}

		static string Args(object[] args)
		{
			if (args == null) return "";
			string[] s = new string[args.Length];
			for (int i = 0; i < args.Length; i++) s[i] = Arg(args[i]);
			return string.Join(", ", s);
		}

		static string Arg(object a)
		{
			if (a == null) return "null";
			IFormattable f = a as IFormattable;
			return f != null ? f.ToString(null, CultureInfo.InvariantCulture) : a.ToString();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
		internal AndroidJavaClass(string className, bool quiet) : base(className, quiet) { }
	}
}
