// Stand-in for the UnityEngine engine: objects, components and their lifecycle, coroutines, scene loads and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		/// <summary>
		/// This stub destroys at once. Unity delays the actual destruction until after the current
		/// Update loop.
		/// </summary>
		public static void Destroy(Object obj) { obj.Kill(); }
		public static void DestroyImmediate(Object obj) { obj.Kill(); }
		public static T FindObjectOfType<T>() where T : Object
		{
			// Only the object's own activeSelf is checked, so a component under an inactive parent
			// is still found. In Unity, an inactive parent hides it.
			return Host.Components().Where(c => c.gameObject.activeSelf).OfType<T>().FirstOrDefault();
		}

		internal virtual void Kill() { destroyed = true; }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && (object)a == b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static bool Dead(Object o) { return o is null || o.destroyed; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (activeSelf && !Host.loading) Host.Enable(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Only this object's components are disabled; its children stay active. In Unity,
		/// deactivating a parent also deactivates its children in the hierarchy.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			foreach (Component c in components.ToArray())
			{
				if (!value) Host.Disable(c);
				else if (!Host.loading) Host.Enable(c);
			}
		}

		internal override void Kill()
		{
			if (destroyed) return;
			SetActive(false);
			foreach (Component c in components.ToArray()) c.Kill();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			transform.parent = null;
			transform.destroyed = true;
			Host.objects.Remove(this);
			base.Kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal override void Kill()
		{
			if (destroyed) return;
			if (gameObject.activeSelf) Host.Disable(this);
			gameObject.components.Remove(this);
			base.Kill();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Transform parent
		{
			get { return parentTransform; }
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		/// <summary>
		/// This stub returns nothing, unlike Unity, where StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Host.Run(new Host.Routine { owner = this, body = routine }); }
	}

	public class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	// No time scale here, so real time and game time are one.
	public class WaitForSecondsRealtime : WaitForSeconds
	{
		public WaitForSecondsRealtime(float seconds) : base(seconds) { }
	}

	public class AsyncOperation
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	/// <summary>The host program's side of the engine: the scenes it registers, the frame loop, a new launch and the editor's gizmo pass.</summary>
	public static class Host
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string Scene { get; private set; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static bool loading;
		static int frame;

		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public int frame; }

		internal static IEnumerable<Component> Components() { return objects.ToArray().SelectMany(o => o.components.ToArray()); }

		/// <summary>Runs one frame: Start, Update, the coroutines that may go on, then the scene loads that may.</summary>
		public static void RunFrame(float deltaTime)
		{
			frame++;
			Time.deltaTime = Math.Min(deltaTime, Time.maximumDeltaTime);
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = Components().OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in live.Where(b => Alive(b) && !b.started)) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "Update");
			foreach (Routine r in routines.ToArray()) if (routines.Contains(r) && Ready(r)) Step(r);
			foreach (AsyncOperation op in loads.ToArray())
			{
				// A load held back from activation stalls the loads queued after it, as in the engine.
				if (!op.allowSceneActivation) break;
				loads.Remove(op);
				Load(op.scene);
				op.isDone = true;
			}
		}

		/// <summary>A new launch: no objects, coroutines, loads or saved preferences, the clock at zero.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
			routines.Clear();
			loads.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.maximumDeltaTime = 1 / 3f;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>The editor's gizmo pass over every component in the scene.</summary>
		public static void DrawGizmos()
		{
			foreach (MonoBehaviour b in Components().OfType<MonoBehaviour>()) Send(b, "OnDrawGizmos");
		}

		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.awoken && b.gameObject.activeSelf; }

		static void Load(string name)
		{
			foreach (GameObject o in objects.ToArray()) Object.Destroy(o);
			Scene = name;
			loading = true;
			try { Scenes[name](); }
			finally { loading = false; }
			// The scene wakes once it is all there.
			foreach (GameObject o in objects.ToArray())
				foreach (Component c in o.components.ToArray())
					if (o.activeSelf && c is MonoBehaviour b && !b.awoken) Enable(b);
		}

		internal static void Enable(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				if (b.destroyed) return;
			}
			Send(b, "OnEnable");
		}

		internal static void Disable(Component c)
		{
			if (!(c is MonoBehaviour b) || !b.awoken) return;
			Send(b, "OnDisable");
			routines.RemoveAll(r => r.owner == b);
		}

		static void Send(MonoBehaviour b, string message)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo method = t.GetMethod(message, flags, null, Type.EmptyTypes, null);
				if (method == null) continue;
				method.Invoke(b, null);
				return;
			}
		}

		internal static void Run(Routine r) { if (Step(r)) routines.Add(r); }

		static bool Step(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return false;
			}
			r.wait = r.body.Current;
			r.frame = frame;
			return true;
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds w) return Time.time >= w.until;
			if (r.wait is AsyncOperation op) return op.isDone;
			// Any other yielded value, such as a nested IEnumerator, just waits one frame here.
			// Unity instead runs a nested IEnumerator as its own coroutine and waits until it
			// ends.
			return frame > r.frame;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) { LoadSceneAsync(name); }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			Host.loads.Add(op);
			return op;
		}
	}
}
