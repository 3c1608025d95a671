// Stand-in for Unity's UnityEngine.Object and GameObject: a headless scene of named, tagged objects
// with components, found by name or tag, copied by Instantiate and removed by Destroy at the end of
// the frame. Unity itself is not rebuilt; EngineLoop runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Object
	{
		[NonSerialized] internal bool m_bDestroyed;
		[NonSerialized] string m_name = string.Empty;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : (other == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject) return SceneCopier.Copy((GameObject)original, null);
			if (original is Component) return SceneCopier.Copy(((Component)original).gameObject, (Component)original);
			// Any other kind of Object comes back as the same instance, not a copy, unlike Unity,
			// whose Instantiate copies it.
			return original;
		}

		public static void Destroy(Object obj) { if (!IsNull(obj)) EngineLoop.s_destroyQueue.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
		/// <summary>
		/// The body is empty: Unity keeps such an object through a scene load, while here nothing
		/// marks it, and EngineLoop.Reset removes it with the rest.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.Snapshot())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
					if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_asset;
		readonly Transform m_transform;
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			EngineLoop.s_objects.Add(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is taken here; Unity throws when the tag is not defined in the project's tag
		/// list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy
		{
			get { return m_active && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}
		internal bool inScene { get { return !m_asset && !m_bDestroyed; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			m_components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (inScene && activeInHierarchy) EngineLoop.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_bDestroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// Inactive children are left out, as in Unity.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : Component
		{
			if (!go.activeInHierarchy && !go.m_asset) return;
			foreach (Component c in go.m_components)
				if (c is T && !c.m_bDestroyed) found.Add((T)c);
			foreach (Transform child in go.transform) Collect(child.gameObject, found);
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			if (inScene && was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
		}

		public void SendMessage(string methodName) { Messenger.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Messenger.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Messenger.Send(this, methodName, value, true, options); }

		// Active objects only, the first made first.
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.Snapshot())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.Snapshot())
				if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	// Calls a method by name on every MonoBehaviour of an object, public or not, as SendMessage does.
	static class Messenger
	{
		static readonly Dictionary<string, MethodInfo[]> s_cache = new Dictionary<string, MethodInfo[]>();

		internal static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (s_cache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
			found = list.ToArray();
			s_cache[key] = found;
			return found;
		}

		internal static MethodInfo Pick(Type type, string name, object value, bool hasValue)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in Methods(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; continue; }
				if (hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) return m;
			}
			return none;
		}

		internal static bool Call(MonoBehaviour mb, MethodInfo m, object value)
		{
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return true;
			}
			if (result is IEnumerator) mb.StartCoroutine((IEnumerator)result);
			return true;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy && !go.m_bDestroyed)
			{
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_bDestroyed) continue;
					MethodInfo m = Pick(mb.GetType(), name, value, hasValue);
					if (m != null) received |= Call(mb, m, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}
	}

	// What Instantiate does: copies an object with its children and components, names the copy
	// "<name>(Clone)" and points references inside the copy at the copy.
	static class SceneCopier
	{
		internal static Object Copy(GameObject original, Component wanted)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyObject(original, null, map);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = original.transform.position;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (Object o in map.Values)
				if (o is GameObject && ((GameObject)o).activeInHierarchy)
					foreach (Component c in ((GameObject)o).m_components.ToArray()) EngineLoop.Wake(c);
			return wanted == null ? root : (Object)map[wanted];
		}

		static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.m_active = original.m_active;
			map[original] = copy;
			map[original.transform] = copy.transform;
			if (parent != null) copy.transform.SetParentRaw(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.m_components)
			{
				if (c is Transform || c.m_bDestroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform) CopyObject(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).m_enabled = ((Behaviour)from).m_enabled;
			bool engine = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Readonly fields pass these checks and are copied, while Unity does not
					// serialize readonly fields, so its clones keep the values their constructor
					// gave them.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(IDictionary).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array)
			{
				Array from = (Array)value;
				Array to = Array.CreateInstance(from.GetType().GetElementType(), from.Length);
				for (int i = 0; i < from.Length; i++) to.SetValue(Remap(from.GetValue(i), map), i);
				return to;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList to = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in (IList)value) to.Add(Remap(o, map));
				return to;
			}
			// An instance of a serializable class that is not an Object comes back as the same
			// reference, so the clone shares it with the original, whereas Unity serializes such
			// fields by value and gives the clone its own copy.
			return value;
		}
	}
}
