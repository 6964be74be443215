// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only the members that src/ and the Player use, each doing what Unity's does in its plainest form.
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
		string ownName = "";

		public virtual string name { get { return ownName; } set { ownName = value; } }

		internal static bool Alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (Alive(obj))
			{
				Engine.toDestroy.Add(obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
			// Kept objects stand apart from the loaded scene, before it in hierarchy order.
			go.transform.SetSiblingIndex(0);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here, and any other argument makes this cast throw;
			// Unity also accepts a component, clones its whole object and returns the matching
			// component of the copy.
			GameObject source = (GameObject)(Object)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			copy.name = source.name + "(Clone)";
			if (copy.activeSelf)
			{
				Engine.Activate(copy);
			}
			return (T)(Object)copy;
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = ((GameObject)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		// Serialized (public) fields are copied; references into the copied hierarchy point at the copies.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is GameObject)
			{
				return;
			}
			// Only public instance fields are copied. Unity also copies private fields marked for
			// serialization and skips fields of types it cannot serialize.
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				f.SetValue(to, Remap(f.GetValue(from), map));
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out Object c))
			{
				return c;
			}
			if (v is Events.UnityEvent)
			{
				return Activator.CreateInstance(v.GetType());
			}
			if (v is IList list && (v is Array || v.GetType().IsGenericType))
			{
				IList copy = v is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(v.GetType());
				for (int i = 0; i < list.Count; i++)
				{
					if (v is Array) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
				}
				return copy;
			}
			return v;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			// Every object starts with a RectTransform as components[0], so the transform and
			// sizeDelta casts elsewhere always succeed; Unity gives a plain Transform unless the
			// object is created as a UI element.
			Attach(new RectTransform());
			Engine.roots.Add(transform);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			if (value && activeInHierarchy)
			{
				Engine.Activate(this);
			}
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name) { active = active, tag = tag };
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in components.Skip(1))
			{
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			}
			foreach (Transform child in transform)
			{
				child.gameObject.Copy(map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes<RequireComponent>(true))
			{
				if (GetComponent(r.type) == null) Attach((Component)Activator.CreateInstance(r.type));
			}
			T c = (T)Attach(new T());
			if (!Engine.loading && activeInHierarchy)
			{
				Engine.Wake(c);
			}
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && Alive(c));
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform)
				{
					found.AddRange(child.gameObject.GetComponentsInChildren<T>());
				}
			}
			return found.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// Calls the method by name, private too, on every MonoBehaviour of this object.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				received |= Engine.Call(b, methodName, value == null ? new object[0] : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				throw new Exception("SendMessage " + methodName + " has no receiver!");
			}
		}

		static IEnumerable<GameObject> All(IEnumerable<Transform> level)
		{
			foreach (Transform t in level.Where(t => t.gameObject.activeSelf))
			{
				yield return t.gameObject;
				foreach (GameObject g in All(t.children))
				{
					yield return g;
				}
			}
		}

		internal static IEnumerable<GameObject> AllActive { get { return All(Engine.roots.ToList()); } }

		// An active object by name, or by a path whose first part is any active object's name; of several,
		// the last in hierarchy order, the one drawn on top.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, 2);
			return AllActive.Where(g => g.name == parts[0])
				.Select(g => parts.Length == 1 ? g.transform : g.transform.Find(parts[1]))
				.LastOrDefault(t => t != null && t.gameObject.activeInHierarchy)?.gameObject;
		}

		/// <summary>
		/// A tag that no active object carries gives null here, even if that tag is not defined;
		/// Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return AllActive.FirstOrDefault(g => g.tag == tag);
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int frame;
		internal bool endOfFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Resume(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			Engine.coroutines.Remove(routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
