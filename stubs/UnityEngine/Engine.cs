// Stand-in for UnityEngine (outside code, the Unity engine): the engine's own loop, which the player
// drives. It keeps the scene, sends the MonoBehaviour messages (found on private methods too), runs
// coroutines and Invoke, destroys objects at the end of the frame, and keeps the stand-in clock:
// each frame advances it by 1/targetFrameRate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

#pragma warning disable SYSLIB0050

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Pending
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal readonly double at;

			internal Pending(MonoBehaviour owner, string method, double at) { this.owner = owner; this.method = method; this.at = at; }
		}

		sealed class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator it;
			internal double until;
			internal int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly List<string> gui = new List<string>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static double time;
		internal static int frame;
		internal static bool quitAsked;

		// a new scene, after the old one's objects are destroyed; the data folder holds the app's persistent and temporary files
		internal static void Reset(string dataFolder)
		{
			foreach (GameObject go in objects.ToArray())
			{
				Kill(go);
			}
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			keys.Clear();
			gui.Clear();
			time = 0;
			frame = 0;
			quitAsked = false;
			Application.targetFrameRate = -1;
			Application.persistentDataPath = Path.GetFullPath(dataFolder);
			Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "cache");
			Application.dataPath = Path.Combine(Application.persistentDataPath, "app");
			Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
			Directory.CreateDirectory(Application.temporaryCachePath);
		}

		internal static void Frame()
		{
			frame++;
			foreach (MonoBehaviour mb in Live())
			{
				if (!mb.started && IsLive(mb))
				{
					mb.started = true;
					// A Start declared as IEnumerator is only called here, so its body never runs;
					// Unity runs such a Start as a coroutine.
					Call(mb, "Start", null, false);
				}
			}
			Message("Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.owner.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (r.frame < frame && Ready(r))
				{
					Step(r);
				}
			}
			foreach (Pending p in invokes.ToArray())
			{
				if (p.at <= time && invokes.Remove(p) && !p.owner.destroyed)
				{
					Call(p.owner, p.method, null, false);
				}
			}
			Message("LateUpdate");
			gui.Clear();
			// OnGUI runs once a frame here; Unity calls it several times a frame, once for each
			// GUI event.
			Message("OnGUI");
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				Kill(o);
			}
			keys.Clear();
			time += Delta;
		}

		/// <summary>
		/// With targetFrameRate at its default of -1, each frame here advances the clock by 1/30 s;
		/// Unity's frame time then follows the real rate.
		/// </summary>
		internal static float Delta { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

		/// <summary>
		/// Only OnApplicationQuit is sent here; Unity then also disables and destroys the scene's
		/// objects, calling OnDisable and OnDestroy.
		/// </summary>
		internal static void Quit() { Message("OnApplicationQuit"); }

		static void Message(string name)
		{
			foreach (MonoBehaviour mb in Live())
			{
				if (IsLive(mb))
				{
					Call(mb, name, null, false);
				}
			}
		}

		static bool IsLive(MonoBehaviour mb) { return mb.isEnabled && !mb.destroyed && mb.owner.activeInHierarchy; }

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is MonoBehaviour mb && mb.isEnabled && mb.awoken)
						{
							list.Add(mb);
						}
					}
				}
			}
			return list;
		}

		static MethodInfo Find(Type type, string name, bool hasArg)
		{
			string key = type.FullName + "." + name + hasArg;
			if (methods.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = mi.GetParameters().Length;
					if (mi.Name == name && (n == 0 || (n == 1 && hasArg)) && (found == null || n == 1))
					{
						found = mi;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		// calls a method of that name, with or without its one argument; an exception is printed, as the engine does
		internal static object Call(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo mi = Find(c.GetType(), name, hasArg);
			return mi == null ? null : Invoke(c, mi, arg);
		}

		static object Invoke(Component c, MethodInfo mi, object arg)
		{
			try
			{
				return mi.Invoke(c, mi.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasArg, bool requireReceiver)
		{
			bool received = false;
			// The object's active state is not checked here; Unity sends no message to an inactive
			// GameObject.
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo mi = c is MonoBehaviour ? Find(c.GetType(), name, hasArg) : null;
				if (mi != null)
				{
					received = true;
					Invoke(c, mi, value);
				}
			}
			if (!received && requireReceiver)
			{
				Debug.LogError("SendMessage " + name + " has no receiver!");
			}
		}

		// what a touch on a widget sends
		internal static void Click(GameObject go)
		{
			SendMessage(go, "OnPress", true, true, false);
			SendMessage(go, "OnPress", false, true, false);
			SendMessage(go, "OnClick", null, false, false);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			Routine r = new Routine { owner = owner, it = it };
			if (Step(r))
			{
				routines.Add(r);
			}
		}

		static bool Step(Routine r)
		{
			bool more;
			try
			{
				more = r.it.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			r.frame = frame;
			if (!more)
			{
				routines.Remove(r);
			}
			else if (r.it.Current is WaitForSeconds w)
			{
				r.until = time + w.seconds;
			}
			return more;
		}

		static bool Ready(Routine r)
		{
			object wait = r.it.Current;
			if (wait is WaitForSeconds)
			{
				return time >= r.until - 1e-9;
			}
			return true;
		}

		internal static void Awaken(Component c)
		{
			if (c.awoken)
			{
				return;
			}
			c.awoken = true;
			c.Awoken();
			if (c is MonoBehaviour)
			{
				Call(c, "Awake", null, false);
			}
		}

		internal static void Enable(Component c, bool on)
		{
			if (c is MonoBehaviour mb && mb.isEnabled && mb.awoken)
			{
				Call(c, on ? "OnEnable" : "OnDisable", null, false);
			}
		}

		// after an object was shown, hidden or moved: Awake, OnEnable or OnDisable where its state in the scene changed
		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was != now)
			{
				Visit(go, now);
			}
		}

		static void Visit(GameObject go, bool now)
		{
			if (!go.active)
			{
				return;
			}
			foreach (Component c in go.components.ToArray())
			{
				if (now)
				{
					Awaken(c);
				}
				Enable(c, now);
			}
			foreach (Transform t in go.transform.children.ToArray())
			{
				Visit(t.gameObject, now);
			}
		}

		// the components of that type on the object and on its children that are not set inactive
		internal static T[] Collect<T>(GameObject root) where T : Component
		{
			List<T> list = new List<T>();
			Gather(root, list);
			return list.ToArray();
		}

		static void Gather<T>(GameObject go, List<T> list) where T : Component
		{
			foreach (Component c in go.components)
			{
				if (c is T t)
				{
					list.Add(t);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				if (child.gameObject.active)
				{
					Gather(child.gameObject, list);
				}
			}
		}

		// Instantiate: copies the tree and the components' field values into the scene
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component from)
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			ActivationChanged(copy, false);
			return copy;
		}

		static GameObject CopyTree(GameObject from, Dictionary<object, object> map)
		{
			GameObject to = new GameObject(from.name, true) { active = from.active, layer = from.layer, tag = from.tag };
			map[from] = to;
			map[from.transform] = to.transform;
			foreach (Component c in from.components)
			{
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.owner = to;
					to.components.Add(n);
					map[c] = n;
				}
			}
			foreach (Transform child in from.transform.children)
			{
				Transform t = CopyTree(child.gameObject, map).transform;
				t.parentT = to.transform;
				to.transform.children.Add(t);
			}
			return to;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private script fields without [SerializeField] are copied too; Unity's
					// Instantiate copies only serialized fields and leaves the others at their
					// initial values.
					if ((f.Attributes & (FieldAttributes.NotSerialized | FieldAttributes.InitOnly)) == 0)
					{
						object value = f.GetValue(from);
						f.SetValue(to, value != null && map.TryGetValue(value, out object mapped) ? mapped : value);
					}
				}
			}
		}

		internal static void Destroy(Object obj, bool now)
		{
			if (obj == null)
			{
				return;
			}
			if (now)
			{
				Kill(obj);
			}
			else
			{
				doomed.Add(obj);
			}
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				bool was = go.activeInHierarchy;
				if (go.transform.parentT != null)
				{
					go.transform.parentT.children.Remove(go.transform);
				}
				Bury(go, was);
			}
			else if (obj is Component c)
			{
				c.owner.components.Remove(c);
				End(c, c.owner.activeInHierarchy);
			}
			obj.destroyed = true;
		}

		static void Bury(GameObject go, bool was)
		{
			foreach (Component c in go.components.ToArray())
			{
				End(c, was);
			}
			foreach (Transform t in go.transform.children.ToArray())
			{
				Bury(t.gameObject, was && t.gameObject.active);
			}
			go.destroyed = true;
			objects.Remove(go);
		}

		static void End(Component c, bool wasLive)
		{
			if (wasLive)
			{
				Enable(c, false);
			}
			if (c.awoken && c is MonoBehaviour)
			{
				Call(c, "OnDestroy", null, false);
			}
			c.destroyed = true;
		}
	}
}
