// Stand-in for Unity's player loop, driven by the host.
//
// Host API (class UnityEngine.EngineLoop):
//   DataPath        folder of the PlayerPrefs file (default "./userdata").
//   ResourcesPath   root of the Resources folder: Resources.Load("Config/X") reads <root>/Config/X.json, .txt or bare.
//   SceneLoader     called with the scene name by SceneManager.LoadScene/LoadSceneAsync, at the end of that frame.
//   Frame()         one frame of 1/30 s: Start, FixedUpdate and its coroutines (not while timeScale is 0),
//                   OnMouse* from the touch, Update and the coroutines, LateUpdate, end-of-frame coroutines, Destroy.
//   Run(seconds)    frames for that much unscaled time.
//   Touch(target)   a tap on the target's collider (one is added if it has none): next frame touch Began
//                   at the screen centre, mouse button down, OnMouseDown, Physics.Raycast hits it; the frame after
//                   touch Ended, button up, OnMouseUp and OnMouseUpAsButton; then no touch.
//   Swipe(from, to) a drag from one object to another at their Camera.main screen points over four frames
//                   (Began on from, Moved halfway, Moved on to, Ended on to), sending OnMouseDown/OnMouseUp and
//                   NGUI's OnPress(true)/OnPress(false) to from, as UICamera would.
//   Reset()         destroys every object (OnDisable/OnDestroy run) and clears the stand-in's caches.
//   Roots           the live root objects of the scene (placeholder prefabs from Resources.Load excluded).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static string DataPath = "./userdata";
		public static string ResourcesPath = "./Resources";
		public static Action<string> SceneLoader;

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<KeyValuePair<Object, float>> s_Destroy = new List<KeyValuePair<Object, float>>();
		static Queue<KeyValuePair<Action, Action>> s_Input = new Queue<KeyValuePair<Action, Action>>();
		static Collider s_Touched;
		static string s_Scene;

		public static IEnumerable<GameObject> Roots
		{
			get { return s_Objects.Where(g => !g.m_IsPrefab && !g.m_Destroyed && g.transform.parent == null).ToArray(); }
		}
		// Every live scene object, each root followed by its children.
		internal static IEnumerable<GameObject> AllObjects() { return Roots.SelectMany(Walk); }
		static IEnumerable<GameObject> Walk(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.m_Children.ToArray())
				foreach (GameObject d in Walk(c.gameObject)) yield return d;
		}
		internal static void Register(GameObject g) { s_Objects.Add(g); }
		internal static void Unregister(GameObject g) { s_Objects.Remove(g); }
		internal static Collider TouchedCollider() { return s_Touched != null && s_Touched.enabled && s_Touched.gameObject.activeInHierarchy ? s_Touched : null; }
		internal static void LoadScene(string name) { s_Scene = name; }

		internal static void QueueDestroy(Object o, float due) { s_Destroy.Add(new KeyValuePair<Object, float>(o, due)); }
		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			if (o is GameObject) Lifecycle.Kill((GameObject)o);
			else if (o is Transform) Debug.LogError("Can't destroy Transform component.");
			else if (o is Component) Lifecycle.Kill((Component)o);
			else o.m_Destroyed = true;
		}

		static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject g in s_Objects.ToArray())
				if (!g.m_IsPrefab && g.activeInHierarchy)
					foreach (Component c in g.m_Components.ToArray())
						if (c is Behaviour && ((Behaviour)c).isActiveAndEnabled && c.m_Awoken) yield return (Behaviour)c;
		}
		static void Send(string message)
		{
			foreach (GameObject g in s_Objects.ToArray())
				if (!g.m_IsPrefab)
					foreach (Component c in g.m_Components.ToArray())
						if (c is Behaviour && ((Behaviour)c).m_Started && Lifecycle.Has(c, message) && ((Behaviour)c).isActiveAndEnabled) Lifecycle.Call(c, message);
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledTime += Time.Step;
			Time.deltaTime = Time.Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.s_Touches = new Touch[0];
			Input.s_Down = Input.s_Held = Input.s_Up = false;
			s_Touched = null;
			var input = s_Input.Count > 0 ? s_Input.Dequeue() : new KeyValuePair<Action, Action>();
			if (input.Key != null) input.Key();

			foreach (Behaviour b in Live())
				if (!b.m_Started && b.isActiveAndEnabled) { b.m_Started = true; Lifecycle.Call(b, "Start"); }
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Coroutines.Run(Coroutine.Phase.Fixed);
			}
			if (input.Value != null) input.Value();
			Send("Update");
			Coroutines.Run(Coroutine.Phase.Update);
			Send("LateUpdate");
			Coroutines.Run(Coroutine.Phase.EndOfFrame);

			foreach (var d in s_Destroy.ToArray())
				if (d.Value <= Time.time) { s_Destroy.Remove(d); DestroyNow(d.Key); }
			if (s_Scene != null)
			{
				string scene = s_Scene;
				s_Scene = null;
				if (SceneLoader != null) SceneLoader(scene);
			}
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += Time.Step) Frame();
		}

		static Collider ColliderOf(GameObject g) { return g.GetComponent<Collider>() ?? g.AddComponent<BoxCollider>(); }
		static void Step(Collider under, Vector3 mouse, TouchPhase? phase, Action messages)
		{
			s_Input.Enqueue(new KeyValuePair<Action, Action>(() =>
			{
				s_Touched = under;
				Input.s_Mouse = mouse;
				if (phase != null)
				{
					Input.s_Touches = new[] { new Touch { position = mouse, phase = phase.Value } };
					Input.s_Down = phase == TouchPhase.Began;
					Input.s_Up = phase == TouchPhase.Ended;
					Input.s_Held = !Input.s_Up;
				}
			}, messages));
		}

		public static void Touch(GameObject target)
		{
			Collider c = ColliderOf(target);
			Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			Step(c, centre, TouchPhase.Began, () => c.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver));
			Step(c, centre, TouchPhase.Ended, () =>
			{
				c.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				c.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			});
		}

		public static void Swipe(GameObject from, GameObject to)
		{
			Collider a = ColliderOf(from), b = ColliderOf(to);
			Camera cam = Camera.main;
			Vector3 p = cam.WorldToScreenPoint(from.transform.position), q = cam.WorldToScreenPoint(to.transform.position);
			p.z = q.z = 0;
			Step(a, p, TouchPhase.Began, () =>
			{
				a.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				a.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			});
			Step(null, (p + q) / 2, TouchPhase.Moved, null);
			Step(b, q, TouchPhase.Moved, null);
			Step(b, q, TouchPhase.Ended, () =>
			{
				a.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				a.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			});
		}

		public static void Reset()
		{
			foreach (GameObject g in s_Objects.ToArray())
				if (g.transform.parent == null) Lifecycle.Kill(g);
			s_Objects.Clear();
			s_Destroy.Clear();
			s_Input.Clear();
			s_Touched = null;
			s_Scene = null;
			Coroutines.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
		}
	}
}
