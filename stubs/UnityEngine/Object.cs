// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform): only the members that the project's scripts and its host call. Not Unity.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool m_destroyed;

		public static implicit operator bool(Object obj) { return obj != null && !obj.m_destroyed; }

		/// <summary>
		/// Clones a GameObject, or the GameObject of a component, with its children and its
		/// components' fields. Given a component, returns the same component of the clone.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Clone(null);
			return original is Component ? copy.m_components[source.m_components.IndexOf((Component)original)] : copy;
		}

		/// <summary>
		/// Destroys a GameObject and its children; the engine drops them at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.m_destroyed = true;
			foreach (Transform child in gameObject.transform.m_children) Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object obj) { ((GameObject)obj).m_kept = true; }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.s_all.Where(g => g.activeInHierarchy).SelectMany(g => g.m_components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> s_all = new List<GameObject>();
		internal List<Component> m_components = new List<Component>();
		internal bool m_kept;
		bool m_active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			s_all.Add(this);
		}

		public Transform transform { get { return (Transform)m_components[0]; } }
		public bool activeInHierarchy { get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool kept { get { return m_kept || transform.parent != null && transform.parent.gameObject.kept; } }

		public void SetActive(bool value) { m_active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return m_components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Calls the method of that name, with the value where it takes one, on every script here.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in m_components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(methodName, value);
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.m_active = m_active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component component in m_components.Skip(1)) copy.m_components.Add(component.Clone(copy));
			foreach (Transform child in transform.m_children) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public Rigidbody2D rigidbody2D { get { return gameObject.GetComponent<Rigidbody2D>(); } }

		internal Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			if (copy is MonoBehaviour behaviour) behaviour.m_awoken = behaviour.m_started = false;
			return copy;
		}
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		/// <summary>
		/// Calls a Unity message such as Update on this script, whether it is written public or
		/// private, with the arguments where the method takes them.
		/// </summary>
		internal void Call(string message, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && gameObject.activeInHierarchy)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
			}
		}
	}

	/// <summary>
	/// Position and scale compose with the parent's; rotation is kept but does not move children.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> m_children = new List<Transform>();
		Transform m_parent;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
			}
		}

		public int childCount { get { return m_children.Count; } }
		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition); }
			set
			{
				if (m_parent == null) { localPosition = value; return; }
				Vector3 offset = value - m_parent.position, scale = m_parent.lossyScale;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		public void Rotate(Vector3 axis, float angle) { rotation.eulerAngles += axis * angle; }
	}
}
