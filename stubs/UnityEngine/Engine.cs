// Stands in for Unity's engine: the frame loop, time, keys and level loading that a host program drives.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Z, S, Q, D, J, LeftShift, Space }

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, whereas Unity's deltaTime is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		// The key that each axis name reads, as the host binds them.
		public static Dictionary<string, KeyCode> axes = new Dictionary<string, KeyCode>();
		static HashSet<KeyCode> _held = new HashSet<KeyCode>();
		static HashSet<KeyCode> _heldBefore = new HashSet<KeyCode>();

		internal static void Hold(KeyCode[] keys)
		{
			_heldBefore = _held;
			_held = new HashSet<KeyCode>(keys);
		}

		public static bool GetKey(KeyCode key) { return _held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return _held.Contains(key) && !_heldBefore.Contains(key); }
		/// <summary>
		/// Each axis here is one bound key giving 1 or 0, and an unbound name gives 0. Unity's axes
		/// range from -1 to 1, and it throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out KeyCode key) && _held.Contains(key) ? 1 : 0; }
	}

	public static class Application
	{
		// The host's level builders, by level index.
		public static System.Action[] levels = new System.Action[0];

		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int index)
		{
			Engine.Clear();
			loadedLevel = index;
			levels[index]();
		}
	}

	// The host's side of the engine: the scene's objects and one frame at a time.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<KeyValuePair<Object, float>> _doomed = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(System.Type, string), MethodInfo> _methods = new Dictionary<(System.Type, string), MethodInfo>();

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		// Runs one frame of Time.deltaTime with these keys held: Start where due, Update, triggers, then destruction.
		public static void Step(params KeyCode[] held)
		{
			Input.Hold(held);
			Time.time += Time.deltaTime;
			GameObject[] live = objects.ToArray();
			foreach (bool starting in new[] { true, false })
				foreach (GameObject go in live)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour b && go.activeSelf && !go.destroyed && b.started != starting)
						{
							b.started = true;
							Call(b, starting ? "Start" : "Update");
						}
			Touch();
			foreach (KeyValuePair<Object, float> doomed in _doomed.ToArray())
				if (doomed.Value <= Time.time)
				{
					_doomed.Remove(doomed);
					Remove(doomed.Key);
				}
		}

		internal static void Destroy(Object obj, float at)
		{
			if (obj)
				_doomed.Add(new KeyValuePair<Object, float>(obj, at));
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
				Remove(go);
			_doomed.Clear();
			_touching.Clear();
		}

		static void Remove(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				objects.Remove(go);
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			else if (obj is Component c)
				c.gameObject.components.Remove(c);
		}

		static void Touch()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeSelf)
					colliders.AddRange(go.components.FindAll(c => c is Collider).ConvertAll(c => (Collider)c));
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Any two colliders on different active objects trigger each other when they
					// first overlap. Unity also needs a trigger collider and a Rigidbody, and it
					// calls OnTriggerStay and OnTriggerExit, which never happens here.
					if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
						continue;
					touching.Add((a, b));
					if (_touching.Contains((a, b)))
						continue;
					Trigger(a.gameObject, b);
					Trigger(b.gameObject, a);
				}
			_touching = touching;
		}

		static void Trigger(GameObject go, Collider other)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !go.destroyed)
					Call(b, "OnTriggerEnter", other);
		}

		static void Call(MonoBehaviour behaviour, string method, params object[] args)
		{
			(System.Type, string) key = (behaviour.GetType(), method);
			if (!_methods.TryGetValue(key, out MethodInfo info))
				_methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null)
				info.Invoke(behaviour, args);
		}
	}
}
