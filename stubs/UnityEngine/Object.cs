// Stand-in for Unity's UnityEngine.Object (not the engine): identity, destroyed state, Instantiate cloning, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		internal static int s_NextId;
		internal int m_Id = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		/// <summary>
		/// The name stays readable and writable after the object is destroyed in this stub, while
		/// Unity throws an exception when a destroyed object's name is accessed.
		/// </summary>
		public string name { get { return m_Name; } set { m_Name = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_Id; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object other) { return other == null ? !IsAlive(this) : ReferenceEquals(this, other); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!IsAlive(a) && !IsAlive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return IsAlive(o); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			Host.ScheduleDestroy(obj, t);
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
			}
			return list.ToArray();
		}
	}

	// Copies objects as Unity's Instantiate does: a GameObject hierarchy gets new objects, serialized fields copied,
	// references into the copied hierarchy pointed at the copies.
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return CloneAsset(original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyHierarchy(srcGo, map);
			copy.name = srcGo.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component c)
				{
					(c as ISerializationCallbackReceiver)?.OnBeforeSerialize();
					CopyFields(c, (Component)pair.Value, map);
					(pair.Value as ISerializationCallbackReceiver)?.OnAfterDeserialize();
				}
			Transform t = copy.transform;
			if (parent != null) t.SetParent(parent, false);
			if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
			Host.Created(copy);
			return (Object)map[original];
		}

		static Object CloneAsset(Object original)
		{
			Object copy;
			if (original is ScriptableObject)
			{
				copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
			}
			else
			{
				copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.m_Id = ++Object.s_NextId;
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyHierarchy(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform);
			map[src] = go;
			go.m_Layer = src.m_Layer;
			go.m_Tag = src.m_Tag;
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform st = src.transform, dt = go.transform;
			map[st] = dt;
			dt.CopyLocal(st);
			foreach (Component c in src.m_Components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.name = src.name;
				if (n is Behaviour nb) nb.m_Enabled = ((Behaviour)c).m_Enabled;
				go.m_Components.Add(n);
				n.m_GameObject = go;
				map[c] = n;
			}
			foreach (Transform child in st.m_Children)
			{
				GameObject cc = CopyHierarchy(child.gameObject, map);
				cc.transform.m_Parent = dt;
				dt.m_Children.Add(cc.transform);
			}
			return go;
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !SerializedFields.IsSerialized(f)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, engine));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool engine)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			// Every event becomes a new empty instance here, so the clone keeps none of the
			// source's listeners, unlike Unity's Instantiate, which copies the event's serialized
			// persistent listeners.
			if (v is Events.UnityEventBase) return Activator.CreateInstance(v.GetType());
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, engine), i);
				return n;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, engine));
				return n;
			}
			if (!engine && vt.IsClass && vt.IsSerializable && !(v is Delegate))
			{
				object n = Activator.CreateInstance(vt, true);
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}

	static class SerializedFields
	{
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			// Only the field's modifiers and attributes are checked, not its type, so a public
			// field of a type Unity does not serialize, such as a Dictionary, still counts as
			// serialized here.
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		// Unity's serializer never leaves serialized arrays, lists, strings or [Serializable] class fields null.
		internal static void FillDefaults(object target)
		{
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
						f.SetValue(target, Activator.CreateInstance(ft, true));
				}
		}
	}
}
