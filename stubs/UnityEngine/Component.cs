// Stand-in for Unity's UnityEngine.Component (engine not available here). SKELETON: the core helper replaces this.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Transform : Component { }
	public sealed class GameObject : Object { public Transform transform; public GameObject() {} public GameObject(string name) { this.name = name; } }
}
