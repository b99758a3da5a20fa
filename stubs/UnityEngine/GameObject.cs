// Stand-in for Unity's UnityEngine.GameObject (not the engine): components, activation, tags, layers, messages, Find.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal int m_Layer;
		internal string m_Tag = "Untagged";
		internal bool m_DontDestroy;
		internal bool m_IsAsset;
		internal Scene m_Scene;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { Host.Created(this); }
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			Host.Created(this);
			foreach (Type t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			m_IsAsset = Host.BuildingAsset;
			m_Scene = SceneManager.GetActiveScene();
			Transform t = rect ? new RectTransform() : new Transform();
			t.m_GameObject = this;
			t.name = name;
			m_Components.Add(t);
		}

		public Transform transform { get { return (Transform)m_Components[0]; } }
		public Scene scene { get { return m_Scene; } }
		/// <summary>
		/// Any int is stored as the layer here, where Unity accepts only 0 to 31.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		/// <summary>
		/// Any string is accepted as a tag here and by the tag searches below, where Unity throws
		/// for a tag that is not defined in its tag manager.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public bool CompareTag(string t) { return m_Tag == t; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf || m_IsAsset) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) Host.ActivationChanged(this, now);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(transform is RectTransform))
			{
				var rt = new RectTransform();
				rt.m_GameObject = this;
				rt.name = name;
				rt.TakeOver(transform);
				m_Components[0] = rt;
				return rt;
			}
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			c.name = name;
			SerializedFields.FillDefaults(c);
			m_Components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

		internal IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in transform.m_Children.ToList())
				foreach (GameObject g in c.gameObject.SelfAndDescendants(includeInactive)) yield return g;
		}
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			foreach (GameObject g in SelfAndDescendants(includeInactive))
			{
				Component c = g.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToList())
			{
				if (c is Behaviour b && !(c is MonoBehaviour)) continue;
				received |= Messages.Invoke(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so no error is logged when nothing receives the
			// message, unlike Unity with RequireReceiver.
			foreach (GameObject g in SelfAndDescendants(false).ToList()) g.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored here too, so a message with no receiver logs
			// nothing.
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Host.SceneObjects().Where(g => g.transform.parent == null && g.name == parts[0] && g.activeInHierarchy))
				{
					Transform t = root.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.SceneObjects().Where(g => g.m_Tag == tag && g.activeInHierarchy).ToArray(); }
	}

	// Calls a message method (private ones too) by name, as Unity does for SendMessage and the player loop.
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			if (!s_Cache.TryGetValue((type, name), out MethodInfo[] ms))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && !m.IsGenericMethod && !m.IsAbstract));
				ms = list.GroupBy(m => string.Join(",", m.GetParameters().Select(p => p.ParameterType))).Select(g => g.First()).ToArray();
				s_Cache[(type, name)] = ms;
			}
			return ms;
		}

		internal static bool Invoke(object target, string name, object arg)
		{
			MethodInfo[] ms = Find(target.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			object r = Call(target, m, m.GetParameters().Length == 0 ? null : new[] { arg });
			if (r is System.Collections.IEnumerator e && target is MonoBehaviour mb) mb.StartCoroutine(e);
			return true;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Host.Exception(e.InnerException); return null; }
		}
	}
}
