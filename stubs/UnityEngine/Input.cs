// Stand-in for Unity's Input, Screen, Camera and Physics: a touch set by EngineLoop.Touch/Swipe, linear camera maps.
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		internal static bool s_Down, s_Held, s_Up;
		internal static Vector3 s_Mouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Vector3 mousePosition { get { return s_Mouse; } }
		/// <summary>
		/// Unity also reports the right and middle buttons; here any button other than 0 always
		/// reads as up.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
	}

	public static class Physics
	{
		// Whatever the ray, it hits the collider under the touch that EngineLoop set, if any.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, -1); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Collider c = EngineLoop.TouchedCollider();
			if (c == null || (layerMask & (1 << c.gameObject.layer)) == 0) return false;
			hit.collider = c;
			// Unity gives the point where the ray meets the collider's surface; here it is the
			// collider's position.
			hit.point = c.transform.position;
			return true;
		}
	}

	// Orthographic: a screen pixel is 2 * orthographicSize / Screen.height world units, centred on the camera.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				var all = EngineLoop.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToList();
				// Unity returns only an enabled camera tagged MainCamera, else null; here it also
				// falls back to the name and then to any enabled camera.
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault(c => c.name == "Main Camera") ?? all.FirstOrDefault();
			}
		}

		float Unit { get { return 2 * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam.WorldToScreenPoint(worldPoint); }
	}
}
