// Stand-in for UnityEngine (outside code, the Unity engine): objects, GameObjects, components and
// MonoBehaviours, with the members the app's scripts call. Messages, coroutines and the frame loop
// are driven by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;

		public string name { get; set; }

		// Unity's "== null": a destroyed object counts as null
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, false); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go)
			{
				return Engine.Clone(go);
			}
			// Unity's Instantiate of a component copies its whole GameObject and returns the
			// matching component there. This stub makes a shallow copy of the object alone, so a
			// copied component keeps the same owner and is added to no GameObject's component
			// list.
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene;
		internal bool active = true;
		internal int layer;
		internal string tag = "Untagged";

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool scene)
		{
			this.name = name;
			inScene = scene;
			components.Add(new Transform { gameObject = this });
			if (scene)
			{
				Engine.objects.Add(this);
			}
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		internal bool activeInHierarchy
		{
			get { return active && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Engine.ActivationChanged(this, was);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				Engine.Awaken(c);
				Engine.Enable(c, true);
			}
			return c;
		}

		// children that are set inactive are left out, but the search starts from this object even while it waits to be shown
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = Engine.Collect<T>(this);
			return all.Length > 0 ? all[0] : null;
		}

		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, true); }

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal bool awoken;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return Engine.Collect<T>(owner); }

		// the engine calls this once the component is first live in the scene
		internal virtual void Awoken() { }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				if (owner != null && owner.activeInHierarchy)
				{
					Engine.Enable(this, value);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		// runs the method of that name: a coroutine when it gives one back
		public void StartCoroutine(string methodName)
		{
			if (Engine.Call(this, methodName, null, false) is IEnumerator routine)
			{
				Engine.StartCoroutine(this, routine);
			}
		}

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending(this, methodName, Engine.time + time)); }

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(p => ReferenceEquals(p.owner, this) && p.method == methodName); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos = Vector3.zero;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		internal void SetParent(Transform value, bool worldStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scl = lossyScale;
			bool was = owner.activeInHierarchy;
			if (parentT != null)
			{
				parentT.children.Remove(this);
			}
			parentT = value;
			if (value != null)
			{
				value.children.Add(this);
			}
			if (worldStays)
			{
				position = pos;
				rotation = rot;
				Vector3 p = value == null ? Vector3.one : value.lossyScale;
				localScl = new Vector3(scl.x / p.x, scl.y / p.y, scl.z / p.z);
			}
			Engine.ActivationChanged(owner, was);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		internal Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos); }
			set
			{
				if (parentT == null)
				{
					localPos = value;
					return;
				}
				Vector3 v = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
				Vector3 s = parentT.lossyScale;
				localPos = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
			}
		}

		internal Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		// the app turns its models about world axes only
		public void Rotate(Vector3 eulers, Space relativeTo) { rotation = Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation; }

		/// <summary>
		/// In both Rotate overloads relativeTo is ignored and the turn is always applied before the
		/// current rotation, about world axes. Unity with Space.Self instead multiplies the turn on
		/// the right of the local rotation, about the object's own axes.
		/// </summary>
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { rotation = Quaternion.AngleAxis(angle, axis) * rotation; }
	}
}
