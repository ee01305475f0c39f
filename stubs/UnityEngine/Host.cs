// Stand-in for the Unity engine's player loop: the host program registers scenes and templates,
// steps frames and sets each frame's input; the engine sends the scripts' messages, runs coroutines,
// timed destroys and trigger events, and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public long readyFrame;
			public double until;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int? pendingLevel;
		static bool building;
		static long frame;

		/// <summary>Every line that Debug printed, oldest first.</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static IReadOnlyDictionary<string, object> Prefs => PlayerPrefs.values;

		/// <summary>Forgets every scene, object, template, saved value and clock: a fresh install.</summary>
		public static void Reset()
		{
			objects.Clear(); scenes.Clear(); resources.Clear(); routines.Clear(); doomed.Clear(); touching.Clear();
			PlayerPrefs.values.Clear(); Log.Clear();
			pendingLevel = null; frame = 0; QuitRequested = false;
			Time.Reset(); Input.Set(new Vector3(), false, false, KeyCode.None);
			AudioListener.volume = 1;
			Application.loadedLevel = -1; Application.loadedLevelName = "";
		}

		/// <summary>Scenes are numbered in the order they are registered.</summary>
		public static void RegisterScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Takes the object and its children out of the scene: a prefab that Instantiate copies.</summary>
		public static GameObject Template(GameObject g)
		{
			g.template = true;
			objects.Remove(g);
			foreach (Transform child in g.transform.children)
				Template(child.gameObject);
			return g;
		}

		/// <summary>A template that Resources.Load returns under this name.</summary>
		public static void Resource(string name, GameObject template) => resources[name] = Template(template);

		/// <summary>Input for the next frame only.</summary>
		public static void SetInput(Vector3 mousePosition, bool mouseDown, bool mouseUp, KeyCode key = KeyCode.None) =>
			Input.Set(mousePosition, mouseDown, mouseUp, key);

		/// <summary>One frame of dt seconds: scene load, triggers, Start, Update, coroutines, destroys.</summary>
		public static void Step(float dt)
		{
			if (pendingLevel is int level)
				LoadNow(level);
			frame++;
			Time.Advance(dt);
			Triggers();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					if (Invoke(b, Find(b.GetType(), "Start", 0), null) is IEnumerator routine)
						StartCoroutine(b, routine);
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled)
					Invoke(b, Find(b.GetType(), "Update", 0), null);
			Resume(false);
			Resume(true);
			foreach (var (obj, due) in doomed.ToArray())
				if (Time.exactTime >= due)
				{
					doomed.Remove((obj, due));
					DestroyNow(obj);
				}
			Input.Set(Input.mousePosition, false, false, KeyCode.None);
		}

		static MonoBehaviour[] Behaviours() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

		internal static void RequestLevel(int index) => pendingLevel = index;

		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

		static void LoadNow(int index)
		{
			pendingLevel = null;
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.kept)
					DestroyNow(g);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].name;
			building = true;
			try { scenes[index].build(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				Wake(g);
			foreach (GameObject g in objects.ToArray())
				if (g.kept)
					g.SendMessage("OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}

		// Awake, once, for the components of active objects; while a scene is built it waits for
		// the whole scene, as Unity sets every field before any Awake.
		internal static void Wake(GameObject g)
		{
			if (building || g.template || !g.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.awoken)
				{
					b.awoken = true;
					Invoke(b, Find(b.GetType(), "Awake", 0), null);
				}
			foreach (Transform child in g.transform.children.ToArray())
				Wake(child.gameObject);
		}

		internal static void Destroy(Object obj, float t) => doomed.Add((obj, Time.exactTime + t));

		static void DestroyNow(Object obj)
		{
			if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject g = (GameObject)obj;
			foreach (Transform child in g.transform.children.ToArray())
				DestroyNow(child.gameObject);
			g.transform.parent?.children.Remove(g.transform);
			foreach (Component component in g.components)
				component.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		// Instantiate: copies the hierarchy into the scene, with the copies' references inside the
		// hierarchy pointing at the copied parts.
		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
							if (Serialized(f.FieldType))
								f.SetValue(pair.Value, Remap(f.GetValue(from), map));
			Wake(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components)
				if (!(c is Transform))
					map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// What Unity's serializer keeps: plain values, engine objects and arrays of them.
		static bool Serialized(Type t) =>
			t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || (t.IsArray && Serialized(t.GetElementType()));

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static Object Load(string name) => resources.TryGetValue(name, out Object o) ? o : null;

		// Messages by name, of any access; with a value, a one-parameter method is preferred.
		internal static bool Call(MonoBehaviour b, string name, object value, bool withValue)
		{
			MethodInfo m = withValue ? Find(b.GetType(), name, 1) ?? Find(b.GetType(), name, 0) : Find(b.GetType(), name, 0);
			if (m == null)
				return false;
			Invoke(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return true;
		}

		static MethodInfo Find(Type type, string name, int parameters)
		{
			if (name == null)
				return null;
			if (!methods.TryGetValue((type, name, parameters), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
				methods[(type, name, parameters)] = m;
			}
			return m;
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m?.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return null;
		}

		static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var r = new Routine { owner = owner };
			r.stack.Push(routine);
			if (Advance(r))
				routines.Add(r);
			return new Coroutine();
		}

		// Runs the routine to its next yield; false once it has ended.
		static bool Advance(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); return false; }
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator nested)
				{
					r.stack.Push(nested);
					continue;
				}
				r.wait = top.Current;
				r.readyFrame = top.Current is WaitForEndOfFrame ? frame : frame + 1;
				r.until = top.Current is WaitForSeconds w ? Time.exactTime + w.seconds : 0;
				return true;
			}
			return false;
		}

		// Coroutines end with their object.
		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if ((r.wait is WaitForEndOfFrame) == endOfFrame && frame >= r.readyFrame && Time.exactTime >= r.until && !Advance(r))
					routines.Remove(r);
			}
		}

		// Trigger events: a collider that comes to overlap an enabled trigger box, or leaves it.
		static void Triggers()
		{
			Collider[] colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (BoxCollider trigger in colliders.OfType<BoxCollider>().Where(c => c.isTrigger))
				foreach (Collider other in colliders)
					if (other.gameObject != trigger.gameObject && trigger.Overlaps(other))
						now.Add((trigger, other));
			foreach (var (trigger, other) in now.Except(touching).ToArray())
			{
				trigger.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				other.gameObject.SendMessage("OnTriggerEnter", trigger, SendMessageOptions.DontRequireReceiver);
			}
			foreach (var (trigger, other) in touching.Except(now).ToArray())
				if (trigger && other && trigger.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy)
				{
					trigger.gameObject.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
					other.gameObject.SendMessage("OnTriggerExit", trigger, SendMessageOptions.DontRequireReceiver);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class WaitForEndOfFrame { }
}
