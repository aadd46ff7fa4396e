// Stand-in for Unity's UnityEngine.Camera (engine not available here): keeps its settings and maps screen pixels to world units orthographically; nothing is drawn.
using System.Collections.Generic;
namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Color = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float depth;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;

		// The first enabled camera tagged "MainCamera".
		public static Camera main {
			get {
				foreach (Camera c in allCameras)
					if (c.CompareTag("MainCamera"))
						return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (GameObject go in Host.AllObjects()) {
					if (!go.activeInHierarchy)
						continue;
					foreach (Component c in go.m_Components) {
						Camera cam = c as Camera;
						if (cam != null && cam.enabled)
							list.Add(cam);
					}
				}
				return list.ToArray();
			}
		}

		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
		public Rect pixelRect { get { return new Rect(Screen.width * rect.x, Screen.height * rect.y, pixelWidth, pixelHeight); } }
		public float aspect {
			get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; }
			// A value set here is ignored in this stub and aspect always comes from the pixel
			// size, unlike Unity, where setting aspect overrides it.
			set { }
		}

		// world = camera position + ((screen - size/2) / (height/2)) * orthographicSize, for x and y; z is the distance in front.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// The orthographic flag and fieldOfView are not read in this stub, so a perspective
			// camera maps points as an orthographic one would, unlike Unity, which projects
			// through the view frustum.
			Vector3 p = transform.position;
			float half = pixelHeight / 2f;
			return new Vector3(p.x + (position.x - pixelWidth / 2f) / half * orthographicSize,
				p.y + (position.y - half) / half * orthographicSize,
				p.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float half = pixelHeight / 2f;
			return new Vector3((position.x - p.x) / orthographicSize * half + pixelWidth / 2f,
				(position.y - p.y) / orthographicSize * half + half,
				position.z - p.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 w = ScreenToWorldPoint(new Vector3(position.x, position.y, 0f));
			return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z); }

		// Nothing is drawn.
		public void Render() { }
	}
}
