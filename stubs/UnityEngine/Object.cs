// Stand-in for Unity (not Unity itself): objects, game objects, components and transforms, doing
// plainly what the game's scripts ask of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal virtual Object Clone()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Copies the whole hierarchy of a game object or of a component's object; fields that point
		/// inside it are pointed at the copies, others are kept. The copy joins the scene.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			root.transform.Walk(t =>
			{
				map[t.gameObject] = t.gameObject.Clone();
				foreach (Component c in t.gameObject.components)
					map[c] = c.Clone();
			});
			foreach (Object copy in map.Values)
				Repoint(copy, map);
			((GameObject)map[root]).transform.parentTransform = null;
			foreach (Object copy in map.Values)
			{
				if (copy is GameObject)
					Host.objects.Add((GameObject)copy);
			}
			foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().ToList())
				Host.Awake(b);
			// The copy keeps the original's name in this stub, while Unity adds (Clone) to the
			// name of an instantiated object.
			return map[original];
		}

		static void Repoint(Object copy, Dictionary<Object, Object> map)
		{
			for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					if (value is Object && map.ContainsKey((Object)value))
						f.SetValue(copy, map[(Object)value]);
					else if (value is IList)
					{
						IList list = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] is Object && map.ContainsKey((Object)list[i]))
								list[i] = map[(Object)list[i]];
						}
						f.SetValue(copy, list);
					}
				}
			}
		}

		/// <summary>
		/// A game object goes with its children at the end of the frame; a component is removed from
		/// its object.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// No OnDestroy message is sent in this stub when the object goes, unlike Unity.
			Host.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool asset, kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		internal override Object Clone()
		{
			GameObject copy = (GameObject)base.Clone();
			copy.asset = copy.kept = false;
			return copy;
		}

		/// <summary>Not destroyed, and not part of an asset such as a prefab.</summary>
		internal bool InScene { get { return !destroyed && !transform.root.gameObject.asset; } }

		public bool activeSelf { get; private set; } = true;

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Only the flag is set here: Unity sends OnEnable or OnDisable at once, and awakes a
			// newly active object at once, where this stub waits for the next host frame.
			activeSelf = value;
		}

		/// <summary>What the class requires is added first; Awake comes at once for an object in the scene.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			}
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Host.Awake((MonoBehaviour)c);
			return c;
		}

		/// <summary>The class is found by name among the loaded assemblies.</summary>
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
			if (type == null)
				throw new ArgumentException("No script class named " + className);
			return AddComponent(type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			// Only whole names match in this stub; Unity also takes a path such as parent/child.
			return Host.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Host.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return gameObject.GetComponents<T>();
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get { return on; }
			set
			{
				bool changed = on != value;
				on = value;
				// No OnEnable or OnDisable reaches a script when this changes, unlike Unity; only
				// AudioSource reacts, through Switched.
				if (changed)
					Switched();
			}
		}

		internal virtual void Switched() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override Object Clone()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	/// <summary>World position and rotation come from the parent's and the local values, so children follow.</summary>
	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }
		internal Transform root { get { return parent == null ? this : parent.root; } }

		public Transform GetChild(int index)
		{
			// A bad index throws the list's ArgumentOutOfRangeException here; Unity throws its own
			// exception.
			return children[index];
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		internal void Walk(Action<Transform> action)
		{
			action(this);
			foreach (Transform child in children.ToList())
				child.Walk(action);
		}
	}
}
