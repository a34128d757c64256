// Stand-in for the Unity engine's GameObject: name, tag, active state, its components, Find/FindWithTag,
// SendMessage by name. A GameObject is a scene object unless it belongs to a prefab asset (Resources.RegisterPrefab).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Each GameObject owns its component list, which starts with its Transform, and registers
	/// itself with EngineLoop when it is constructed. Activation changes walk the tree and reach
	/// MonoBehaviours only on live objects. Destroying an object marks its whole subtree destroyed
	/// before detaching it from its parent.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool is_asset;
		internal bool is_building;
		readonly Transform transform_ref;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool building)
		{
			this.name = name;
			is_building = building;
			transform_ref = new Transform();
			transform_ref.game_object = this;
			components.Add(transform_ref);
			EngineLoop.Register(this);
		}

		public Transform transform
		{
			get { return transform_ref; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active_self; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform_ref; t != null; t = t.parent_ref)
				{
					if (!t.game_object.active_self)
						return false;
				}
				return true;
			}
		}

		// Whether lifecycle messages go to this object's components now (a live scene object, not being built).
		internal bool IsLive
		{
			get { return !is_asset && !is_building && !is_destroyed; }
		}

		public void SetActive(bool value)
		{
			if (active_self == value)
				return;
			bool parent_active = transform_ref.parent_ref == null || transform_ref.parent_ref.game_object.activeInHierarchy;
			active_self = value;
			if (!parent_active || !IsLive)
				return;
			if (value)
				Activate();
			else
				Deactivate();
		}

		// Awake (first time) and OnEnable to every component of the active part of this tree.
		internal void Activate()
		{
			if (!active_self || !IsLive)
				return;
			foreach (Component c in components.ToArray())
			{
				if (!activeInHierarchy)
					return;
				if (c is MonoBehaviour mb)
					mb.OnBecameActive();
			}
			foreach (Transform child in transform_ref.children.ToArray())
				child.game_object.Activate();
		}

		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb)
					mb.OnBecameInactive();
			}
			foreach (Transform child in transform_ref.children.ToArray())
			{
				if (child.game_object.active_self)
					child.game_object.Deactivate();
			}
		}

		internal Component AttachComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.game_object = this;
			components.Add(c);
			return c;
		}

		// Adds the components named by [RequireComponent] first, the way Unity does.
		internal Component AttachWithRequired(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_Type0) == null)
					AttachWithRequired(r.m_Type0);
			}
			return AttachComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			Component c = AttachWithRequired(componentType);
			if (IsLive && activeInHierarchy && c is MonoBehaviour mb)
				mb.OnBecameActive();
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.is_destroyed)
					return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t && !c.is_destroyed)
					list.Add(t);
			}
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return transform_ref.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform_ref.GetComponentsInChildren<T>(includeInactive);
		}

		// Unity's legacy animation sampling; nothing is rendered here.
		public void SampleAnimation(AnimationClip clip, float time)
		{
		}

		public void SendMessage(string methodName)
		{
			Deliver(methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Deliver(methodName, value, true);
		}

		void Deliver(string method_name, object value, bool has_value)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.is_destroyed)
					continue;
				MethodInfo m = Messages.Find(c.GetType(), method_name, has_value ? value : null, has_value);
				if (m == null)
					continue;
				received = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
				Messages.Call(mb, m, args);
			}
			if (!received)
				Debug.LogError("SendMessage " + method_name + " has no receiver!");
		}

		/// <summary>
		/// This compares the whole name only, unlike Unity, where a name containing '/' is followed
		/// as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				if (go.name == name && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that no object carries gives null here, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			if (is_destroyed)
				return;
			if (activeInHierarchy && IsLive)
				Deactivate();
			DestroyTree();
			transform_ref.Detach();
		}

		void DestroyTree()
		{
			foreach (Transform child in transform_ref.children.ToArray())
				child.game_object.DestroyTree();
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour mb)
					mb.OnDestroyed();
				c.is_destroyed = true;
			}
			is_destroyed = true;
			EngineLoop.Unregister(this);
		}
	}
}
