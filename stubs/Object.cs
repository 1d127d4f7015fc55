/*
 * Stand-in for the Unity engine: objects, components and the life cycle that the host drives.
 * Awake, Start, Update and LateUpdate are called as Unity 3 calls them; nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool Gone(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return World.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = World.Clone(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.Rotation = rotation.ToNumerics();
			return copy;
		}

		/// <summary>
		/// Casts to GameObject, so passing a component throws here, unlike Unity, which destroys
		/// just that component. As in Unity, the object itself goes at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { World.doomed.Add((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab;
		bool isActive = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			World.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool active
		{
			get { return isActive; }
			set { isActive = value; World.Wake(this); }
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			Component c = Attach(componentType);
			World.Wake(this);
			return c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

		/// <summary>
		/// A method that no component has is silently skipped here, unlike Unity, which by default
		/// logs an error.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in gameObject.components.ToArray())
				if (c is MonoBehaviour)
					World.Call(c, methodName);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so changing it calls no OnEnable or OnDisable, as Unity
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	// The world of the level being played: its objects, their life cycle and the copies Instantiate makes.
	static class World
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		internal static bool playing;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static void Call(Component c, string method)
		{
			string key = c.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Wake(GameObject g)
		{
			if (!playing || g.prefab || !g.active || g.destroyed)
				return;
			for (int i = 0; i < g.components.Count; i++)
			{
				Component c = g.components[i];
				if (!c.awake)
				{
					c.awake = true;
					Call(c, "Awake");
				}
			}
		}

		static bool Runs(Component c)
		{
			return c is MonoBehaviour && ((Behaviour)c).enabled && c.gameObject.active && !c.gameObject.destroyed;
		}

		// One frame: Start where it is due, Update, LateUpdate, then the pending Destroys.
		internal static void Frame()
		{
			List<Component> live = new List<Component>();
			foreach (GameObject g in objects.ToArray())
				if (!g.prefab)
					live.AddRange(g.components);
			foreach (Component c in live)
				if (Runs(c) && !c.started)
				{
					c.started = true;
					Call(c, "Start");
				}
			foreach (string method in new[] { "Update", "LateUpdate" })
				foreach (Component c in live)
					if (Runs(c) && c.started)
						Call(c, method);
			foreach (GameObject g in doomed.ToArray())
				Remove(g);
			doomed.Clear();
		}

		internal static void Remove(GameObject g)
		{
			if (g.destroyed)
				return;
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components)
				c.destroyed = true;
			foreach (Transform child in g.transform.children.ToArray())
				Remove(child.gameObject);
			if (g.transform.parent != null)
				g.transform.parent.children.Remove(g.transform);
		}

		internal static Object Clone(Object original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			foreach (Object o in map.Keys)
				if (o is GameObject)
					Wake((GameObject)map[o]);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform);
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = copy.Attach(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.SetParent(copy.transform);
			}
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o is Material)
				return new Material((Material)o);
			if ((object)o != null && map.ContainsKey(o))
				return map[o];
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}
}
