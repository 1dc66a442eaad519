// Stand-in for the engine's object model: objects, components, lifecycle and coroutines. Plain; no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other == null ? destroyed : ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Engine.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.kept = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Engine.Build(() => copy = Cloner.Clone(source, map));
			return map[original];
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool kept;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == active) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				var rect = new RectTransform();
				transform.MoveTo(rect);
				components.Remove(transform);
				Engine.components.Remove(transform);
				transform.destroyed = true;
				transform = rect;
				Attach(rect);
				return rect;
			}
			// RequireComponent attributes are not read here, unlike Unity, which first adds any
			// component the new type requires.
			var c = (Component)Activator.CreateInstance(type);
			Cloner.EmptyCollections(c);
			Attach(c);
			Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (var child in go.transform.children) Collect(child.gameObject, list, includeInactive);
		}

		/// <summary>
		/// A tag that no object uses gives null, and so does a tag that is not defined in this
		/// stub, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awoken;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool enabledState;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) Engine.Wake(this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// The routine starts even when the object is inactive, unlike Unity, which logs an error
		/// and starts nothing for an inactive object.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine(this, routine);
			if (c.Step()) Engine.coroutines.Add(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int readyFrame;
		double resumeAt;
		object waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (Engine.frame < readyFrame || Engine.time + 1e-5 < resumeAt) return false;
				if (waitFor is WWW www) return www.isDone;
				if (waitFor is Coroutine other) return other.done;
				return true;
			}
		}

		// Runs to the next yield; false once finished.
		internal bool Step()
		{
			waitFor = null;
			resumeAt = 0;
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Engine.Error(owner, e); more = false; stack.Clear(); }
				if (!more) { if (stack.Count > 0) stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { stack.Push(nested); continue; }
				readyFrame = Engine.frame + 1;
				if (current is WaitForSeconds wait) resumeAt = Engine.time + wait.seconds;
				else waitFor = current;
				return true;
			}
			done = true;
			return false;
		}
	}

	// Copies objects as the engine's Instantiate does: serialised fields, references inside the copy re-pointed.
	static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			foreach (var c in source.components.ToList())
			{
				Component nc = c is Transform ? (c is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform) : null;
				if (nc == null)
				{
					nc = (Component)Activator.CreateInstance(c.GetType());
					copy.Attach(nc);
				}
				map[c] = nc;
			}
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (var child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static bool Serialised(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (f.DeclaringType.Assembly == engine)
				return f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Behaviour)
					&& f.DeclaringType != typeof(MonoBehaviour) && f.DeclaringType != typeof(Transform);
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform t)
			{
				((Transform)to).CopyLocal(t);
				if (from is RectTransform r) ((RectTransform)to).anchoredPosition = r.anchoredPosition;
				return;
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			foreach (var f in Fields(from.GetType()).Where(Serialised))
				f.SetValue(to, Map(f.GetValue(from), map));
		}

		/// <summary>
		/// Instances of plain classes are passed on by reference, so the original and the copy
		/// share them, unlike Unity, whose serialiser deep-copies Serializable classes.
		/// Dictionaries, which Unity does not serialise, are copied entry by entry, keeping their
		/// values.
		/// </summary>
		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
				return copy;
			}
			if (value is IDictionary dict)
			{
				var copy = (IDictionary)Activator.CreateInstance(value.GetType());
				foreach (DictionaryEntry e in dict) copy[e.Key] = e.Value;
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Map(item, map));
				return copy;
			}
			return value;
		}

		// As the serialiser leaves them: null serialised lists and arrays become empty.
		internal static void EmptyCollections(Component c)
		{
			if (c.GetType().Assembly == engine) return;
			foreach (var f in Fields(c.GetType()).Where(Serialised))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}
	}
}
