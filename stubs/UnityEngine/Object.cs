// Stand-in for the Unity engine (written from the game's calls, not Unity's code): objects and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>
		/// Compares references only, so a destroyed object does not Equal null here, unlike Unity,
		/// where Equals agrees with ==.
		/// </summary>
		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, t => { t.position = position; t.rotation = rotation; });
		}

		// A deep copy of the hierarchy; references into the original hierarchy point into the copy.
		static Object Clone(Object original, Action<Transform> place)
		{
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			root.CopyTree(map);
			foreach (object copy in map.Values)
			{
				foreach (var field in Engine.Fields(copy.GetType()))
				{
					field.SetValue(copy, Remap(field.GetValue(copy), map));
				}
				var b = copy as MonoBehaviour;
				if (b != null)
				{
					b.awoken = b.started = false;
				}
			}
			GameObject top = (GameObject)map[root];
			top.transform.parentTransform = null;
			top.name = root.name + "(Clone)";
			top.transform.position = root.transform.position;
			top.transform.rotation = root.transform.rotation;
			if (place != null)
			{
				place(top.transform);
			}
			Engine.Register(top);
			Engine.Activated(top);
			return (Object)map[original];
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object copy;
			if (value is Object && map.TryGetValue(value, out copy))
			{
				return copy;
			}
			var array = value as Array;
			if (array != null)
			{
				var a = (Array)array.Clone();
				for (int i = 0; i < a.Length; i++)
				{
					a.SetValue(Remap(a.GetValue(i), map), i);
				}
				return a;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				var l = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					l.Add(Remap(item, map));
				}
				return l;
			}
			return value;
		}

		internal object ShallowCopy()
		{
			return MemberwiseClone();
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				Engine.destroyQueue.Add(obj);
			}
		}

		public static T FindObjectOfType<T>()
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Register(this);
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
			{
				AddComponent(t);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only turning on notifies the engine; turning off sends nothing, where Unity calls
		/// OnDisable on the object's enabled scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active != value)
			{
				bool was = activeInHierarchy;
				active = value;
				if (!was && activeInHierarchy)
				{
					Engine.Activated(this);
				}
			}
		}

		/// <summary>
		/// Compares strings only, unlike Unity, which reports an error for a tag that is not
		/// defined.
		/// </summary>
		public bool CompareTag(string t)
		{
			return tag == t;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type0) == null)
				{
					AddComponent(r.m_Type0);
				}
			}
			var b = c as MonoBehaviour;
			if (b != null && inScene && activeInHierarchy)
			{
				Engine.Wake(b);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return Tree().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
				{
					return c;
				}
			}
			return default(T);
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		internal void CopyTree(Dictionary<object, object> map)
		{
			map[this] = ShallowCopy();
			foreach (Component c in components)
			{
				map[c] = c.ShallowCopy();
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.CopyTree(map);
			}
		}

		/// <summary>
		/// Matches the whole name, unlike Unity, which treats a name with '/' as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public bool CompareTag(string t)
		{
			return gameObject.CompareTag(t);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInParent<T>()
		{
			return gameObject.GetComponentInParent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// Only a switch from off to on sends a message; turning off sends no OnDisable, as
			// Unity would.
			set
			{
				bool was = isEnabled;
				isEnabled = value;
				var b = this as MonoBehaviour;
				if (!was && value && b != null && b.awoken && gameObject.activeInHierarchy)
				{
					Engine.Send(b, "OnEnable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Engine.clock + time, rate = repeatRate });
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// One type per attribute here, where Unity's RequireComponent can also take two or three.
		/// </summary>
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}
