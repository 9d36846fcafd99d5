// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and the
// message order (Awake when first active in the hierarchy, OnEnable/OnDisable, Start before the first
// Update, coroutines), Instantiate that clones a hierarchy, and Unity's "destroyed object == null".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, Vector3.zero, Quaternion.identity);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, position, rotation);

		static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(src, map, pairs);
			copy.name = src.name + "(Clone)";
			foreach (var pair in pairs)
			{
				SceneCopier.CopyFields(pair.Key, pair.Value, map);
			}
			foreach (GameObject g in copy.Tree())
			{
				g.isPrefab = false;
			}
			if (parent == null)
			{
				PlayerLoop.roots.Add(copy);
			}
			else
			{
				copy.transform.SetParent(parent, false);
			}
			if (placed)
			{
				copy.transform.position = position;
				copy.transform.eulerAngles = rotation.eulerAngles;
			}
			copy.RefreshActive();
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name, false, src.transform.GetType());
			go.tag = src.tag;
			go.activeSelfValue = src.activeSelfValue;
			src.transform.CopyLocal(go.transform);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component copy = go.AttachComponent(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.transform.children)
			{
				CloneTree(child.gameObject, map, pairs).transform.AttachTo(go.transform);
			}
			return go;
		}

		/// <summary>
		/// Destruction happens at once, so the object reads as null straight after the call,
		/// whereas Unity's Destroy waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o) => DestroyImmediate(o);

		public static void DestroyImmediate(Object o)
		{
			if (o == null)
			{
				return;
			}
			if (o is GameObject go)
			{
				go.transform.AttachTo(null);
				PlayerLoop.roots.Remove(go);
				go.DestroyTree();
			}
			else if (o is Component c)
			{
				c.Destroyed();
				c.gameObject.components.Remove(c);
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? ((Component)o).gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool activeInHierarchyValue;
		internal bool isPrefab;
		internal bool keptOnLoad;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types) : this(name, true, types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform))
		{
			foreach (Type t in types)
			{
				if (!typeof(Transform).IsAssignableFrom(t))
				{
					AddComponent(t);
				}
			}
		}

		internal GameObject(string name, bool inScene, Type transformType)
		{
			this.name = name;
			transform = (Transform)AttachComponent(transformType);
			if (inScene)
			{
				PlayerLoop.roots.Add(this);
				activeInHierarchyValue = true;
			}
			else
			{
				isPrefab = true;
			}
		}

		/// <summary>Host only: takes a root object out of the scene; it becomes a prefab that Instantiate copies.</summary>
		public void MakePrefab()
		{
			PlayerLoop.roots.Remove(this);
			isPrefab = true;
			RefreshActive();
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeInHierarchyValue && !destroyed;

		public void SetActive(bool value)
		{
			activeSelfValue = value;
			RefreshActive();
		}

		internal bool ParentActive()
		{
			Transform p = transform.parent;
			return p == null ? !isPrefab : p.gameObject.activeInHierarchyValue;
		}

		/// <summary>Works the hierarchy's active state out again and sends Awake/OnEnable/OnDisable as it changes.</summary>
		internal void RefreshActive()
		{
			bool now = activeSelfValue && ParentActive();
			if (now != activeInHierarchyValue)
			{
				activeInHierarchyValue = now;
				foreach (Component c in components.ToArray())
				{
					if (now)
					{
						c.Activated();
					}
					else
					{
						c.Deactivated();
					}
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.RefreshActive();
			}
		}

		internal Component AttachComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = AttachComponent(type);
			if (activeInHierarchy && !PlayerLoop.loading)
			{
				c.Activated();
			}
			return c;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

		/// <summary>Searches this object, then its children depth first, active or not.</summary>
		public T GetComponentInChildren<T>()
		{
			// Inactive children are searched and matched here, whereas Unity's
			// GetComponentInChildren without includeInactive skips objects that are not active in
			// the hierarchy.
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform child in transform.children)
			{
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			// Each parent is searched whether active or not, whereas Unity's GetComponentInParent
			// without includeInactive passes over inactive objects.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.DestroyTree();
			}
			foreach (Component c in components.ToArray())
			{
				c.Destroyed();
			}
			activeInHierarchyValue = false;
			destroyed = true;
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
			{
				foreach (GameObject go in child.gameObject.Tree())
				{
					yield return go;
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

		internal virtual void Activated() { }
		internal virtual void Deactivated() { }
		internal virtual void Destroyed() { destroyed = true; }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool enabledValue = true;
		internal bool awoken;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
				{
					return;
				}
				enabledValue = value;
				if (awoken && gameObject.activeInHierarchy)
				{
					Send(value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled => enabledValue && !destroyed && gameObject.activeInHierarchy;

		internal override void Activated()
		{
			if (PlayerLoop.loading)
			{
				return;
			}
			if (!awoken)
			{
				awoken = true;
				PlayerLoop.Register(this);
				Send("Awake");
			}
			if (enabledValue && gameObject.activeInHierarchy)
			{
				Send("OnEnable");
			}
		}

		internal override void Deactivated()
		{
			if (awoken && enabledValue)
			{
				Send("OnDisable");
			}
		}

		internal override void Destroyed()
		{
			if (awoken && enabledValue && gameObject.activeInHierarchyValue)
			{
				Send("OnDisable");
			}
			if (awoken)
			{
				Send("OnDestroy");
			}
			base.Destroyed();
		}

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMessage(Type type, string message)
		{
			MethodInfo found;
			if (!messages.TryGetValue((type, message), out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				}
				messages[(type, message)] = found;
			}
			return found;
		}

		/// <summary>Calls the message by name, as Unity does; an exception is logged and the frame goes on.</summary>
		internal bool Send(string message, object arg = null)
		{
			MethodInfo m = FindMessage(GetType(), message);
			if (m == null)
			{
				return false;
			}
			try
			{
				object result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (result is IEnumerator routine && this is MonoBehaviour mb)
				{
					mb.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(co);
			co.Step();
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in PlayerLoop.coroutines)
			{
				if (co.owner == this)
				{
					co.done = true;
				}
			}
		}

		internal override void Deactivated()
		{
			base.Deactivated();
			StopAllCoroutines();
		}

		internal override void Destroyed()
		{
			base.Destroyed();
			StopAllCoroutines();
		}
	}

	/// <summary>Copies the serialized fields of one component onto its clone, pointing references into the cloned hierarchy at the clones.</summary>
	static class SceneCopier
	{
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField));
					if (serialized)
					{
						f.SetValue(dst, Copy(f.GetValue(src), map));
					}
				}
			}
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType)
			{
				return value;
			}
			if (value is Object o)
			{
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Copy(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Copy(item, map));
				}
				return copy;
			}
			if (value.GetType().IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			// A delegate, or a class value that is not an Object, array, generic list or
			// [Serializable] type, is set to null on the clone. Unity leaves such fields
			// unserialized, so its clone keeps the value the new instance was built with.
			return null;
		}
	}
}
