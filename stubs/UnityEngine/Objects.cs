// Stands in for Unity's engine: objects, components and the scene they live in. Nothing is drawn.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Only a GameObject can be copied here, and any other Object fails the cast; Unity's
		/// Instantiate also accepts a component and copies its whole GameObject.
		/// </summary>
		public static Object Instantiate(Object original) { return ((GameObject)original).Copy(); }

		public static void Destroy(Object obj, float seconds = 0) { Engine.Destroy(obj, Time.time + seconds); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.activeSelf && o.name == name); }
		/// <summary>
		/// A tag that no active object carries gives null or an empty array here, even if that tag
		/// was never defined; Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.activeSelf && o.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.activeSelf && o.tag == tag).ToArray(); }

		// The copy gets every component with its field values; fields that point into the original point into the copy.
		internal GameObject Copy()
		{
			GameObject copy = new GameObject(name + "(Clone)");
			copy.tag = tag;
			copy.components.Clear();
			foreach (Component c in components)
				copy.components.Add(c.CloneFor(copy));
			copy.transform = (Transform)copy.components[components.IndexOf(transform)];
			foreach (Component c in copy.components)
				for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						if (value == this)
							f.SetValue(c, copy);
						else if (value is Component inner && inner.gameObject == this)
							f.SetValue(c, copy.components[components.IndexOf(inner)]);
					}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CloneFor(GameObject owner)
		{
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			if (clone is MonoBehaviour behaviour)
				behaviour.started = false;
			return clone;
		}
	}

	public class Behaviour : Component { }

	// The engine calls a script's Start, Update and OnTriggerEnter by name, private or not.
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Moves along the object's own axes, as turned by its rotation.
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = (worldPosition - position).normalized;
			rotation = Quaternion.Euler(new Vector3(-System.MathF.Asin(dir.y) * Mathf.Rad2Deg, System.MathF.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0));
		}
	}

	// Two colliders touch when their centres are no farther apart than the sum of their radii.
	public class Collider : Component
	{
		/// <summary>
		/// Unity's base Collider has no radius; only its sphere and capsule colliders carry one.
		/// </summary>
		public float radius = 0.5f;
	}

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { return colors[name]; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public float duration = 0.5f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		public float value;
		public float maxValue = 1;
	}
}
