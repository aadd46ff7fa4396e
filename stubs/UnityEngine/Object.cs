// Stand-in for Unity's UnityEngine.Object (engine not available here). SKELETON: the core helper replaces this.
using System;
namespace UnityEngine
{
	public class Object
	{
		public string name;
	}
}
