// Stand-in for the Unity engine: Object with Unity's null rule, and GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id;
		internal bool destroyed;
		internal string objectName = "";

		public Object()
		{
			id = ++lastId;
		}

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
				return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y))
				return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
				Engine.QueueDestroy(obj, Time.time + t);
		}

		// Only a root object is kept, as in Unity; one with a parent goes with its scene.
		public static void DontDestroyOnLoad(Object target)
		{
			// A non-root object is ignored silently here; Unity logs a warning in that case.
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null && go.transform.parent == null)
				go.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool asset;
		internal bool kept;
		string m_Tag = "Untagged";
		int m_Layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			objectName = name;
			asset = Engine.buildingAsset;
			Attach(new Transform());
			Engine.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }

		public GameObject gameObject { get { return this; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored here, while Unity throws when the tag is not defined in the
			// project's tag list.
			set { m_Tag = value; }
		}

		public int layer
		{
			get { return m_Layer; }
			// Any value is stored; Unity accepts only layers 0 to 31 and logs an error otherwise.
			set { m_Layer = value; }
		}

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get { return m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_Active == value)
				return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy)
				Engine.ActivationChanged(this, !was);
		}

		/// <summary>
		/// An undefined tag just gives false here; Unity logs an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }

		internal void Attach(Component c)
		{
			c.m_GameObject = this;
			if (c is Transform) {
				Transform old = m_Transform;
				m_Transform = (Transform)c;
				if (old != null) {
					m_Transform.TakeOver(old);
					components[components.IndexOf(old)] = c;
					return;
				}
			}
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			Collect(typeof(T), found, true, true, false);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(typeof(T), found, includeInactive, true, true);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent) {
				if (!t.gameObject.activeInHierarchy)
					continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		internal void Collect<T>(Type type, List<T> found, bool includeInactive, bool self, bool children)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			if (self)
				foreach (Component c in components)
					if (type.IsInstanceOfType(c) && !c.destroyed)
						found.Add((T)(object)c);
			if (children)
				foreach (Transform child in m_Transform.children)
					child.gameObject.Collect(type, found, includeInactive, true, true);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && Engine.Call(c, methodName, value))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy)
					continue;
				if (name.IndexOf('/') < 0 && go.name == name)
					return go;
				if (name.IndexOf('/') >= 0 && go.transform.parent == null) {
					string path = name.TrimStart('/');
					int slash = path.IndexOf('/');
					Transform t = slash > 0 && path.Substring(0, slash) == go.name ? go.transform.Find(path.Substring(slash + 1)) : null;
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag yields an empty array in this stub, whereas Unity throws for it.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.activeInHierarchy && go.m_Tag == tag)
					found.Add(go);
			return found.ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
