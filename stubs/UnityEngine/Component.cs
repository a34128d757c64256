// Stand-in for the Unity engine's Component, Behaviour and Transform (the hierarchy with local and world
// position, rotation and scale, computed through the parents).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each component holds a link to its GameObject, and behaviours add an enabled flag. The
	/// Transform keeps local position, rotation and scale with parent and child links, and works
	/// out world values on each read by walking up the parents. Destroying a component sends its
	/// disable and destroy hooks and removes it from its GameObject's list.
	/// </summary>
	public class Component : Object
	{
		internal GameObject game_object;

		public GameObject gameObject
		{
			get { return game_object; }
		}

		public Transform transform
		{
			get { return game_object.transform; }
		}

		public override string name
		{
			get { return game_object.name; }
			set { game_object.name = value; }
		}

		public T GetComponent<T>()
		{
			return game_object.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			foreach (Transform t in transform.EnumerateTree())
			{
				if (!t.game_object.activeInHierarchy)
					continue;
				T c = t.game_object.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (Transform t in transform.EnumerateTree())
			{
				if (includeInactive || t.game_object.activeInHierarchy)
					list.AddRange(t.game_object.GetComponents<T>());
			}
			return list.ToArray();
		}

		internal override void DestroyNow()
		{
			if (is_destroyed)
				return;
			// Destroying the Transform here destroys its whole GameObject, unlike Unity, which
			// refuses to destroy a Transform component and logs an error instead.
			if (this is Transform)
			{
				game_object.DestroyNow();
				return;
			}
			if (this is MonoBehaviour mb)
			{
				if (game_object.IsLive && game_object.activeInHierarchy)
					mb.OnBecameInactive();
				mb.OnDestroyed();
			}
			is_destroyed = true;
			EngineLoop.RemoveRef(game_object.components, this);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabled_flag = true;

		public bool enabled
		{
			get { return enabled_flag; }
			set
			{
				if (enabled_flag == value)
					return;
				enabled_flag = value;
				if (this is MonoBehaviour mb && game_object.IsLive && game_object.activeInHierarchy)
					mb.OnEnabledChanged();
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_ref;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 local_position = Vector3.zero;
		Quaternion local_rotation = Quaternion.identity;
		Vector3 local_scale = Vector3.one;

		internal void SetLocal(Vector3 p, Quaternion r, Vector3 s)
		{
			local_position = p;
			local_rotation = r;
			local_scale = s;
		}

		// Reparenting without keeping the world placement (used while building clones).
		internal void AttachTo(Transform parent)
		{
			Detach();
			parent_ref = parent;
			parent.children.Add(this);
		}

		internal void Detach()
		{
			if (parent_ref != null)
				EngineLoop.RemoveRef(parent_ref.children, this);
			parent_ref = null;
		}

		internal IEnumerable<Transform> EnumerateTree()
		{
			yield return this;
			foreach (Transform child in children.ToArray())
			{
				foreach (Transform t in child.EnumerateTree())
					yield return t;
			}
		}

		public Transform parent
		{
			get { return parent_ref; }
			set { SetParent(value); }
		}

		// Unity keeps the world placement when the parent changes.
		void SetParent(Transform parent)
		{
			if (parent == parent_ref)
				return;
			bool was_active = game_object.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			Detach();
			if (parent != null)
			{
				parent_ref = parent;
				parent.children.Add(this);
			}
			position = pos;
			rotation = rot;
			Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
			local_scale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			bool now_active = game_object.activeInHierarchy;
			if (game_object.IsLive && was_active != now_active)
			{
				if (now_active)
					game_object.Activate();
				else
					game_object.Deactivate();
			}
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// Direct children by name; "a/b" walks down.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part)
					{
						found = child;
						break;
					}
				}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 localPosition
		{
			get { return local_position; }
			set { local_position = value; }
		}

		public Quaternion localRotation
		{
			get { return local_rotation; }
			set { local_rotation = value; }
		}

		public Vector3 localScale
		{
			get { return local_scale; }
			set { local_scale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return local_rotation.eulerAngles; }
			set { local_rotation = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parent_ref == null ? local_position : parent_ref.TransformPoint(local_position); }
			set { local_position = parent_ref == null ? value : parent_ref.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ref == null ? local_rotation : parent_ref.rotation * local_rotation; }
			set { local_rotation = parent_ref == null ? value : Quaternion.Inverse(parent_ref.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parent_ref == null ? local_scale : Vector3.Scale(parent_ref.lossyScale, local_scale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 in_parent = local_position + local_rotation * Vector3.Scale(local_scale, p);
			return parent_ref == null ? in_parent : parent_ref.TransformPoint(in_parent);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 in_parent = parent_ref == null ? p : parent_ref.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(local_rotation) * (in_parent - local_position);
			return new Vector3(Div(v.x, local_scale.x), Div(v.y, local_scale.y), Div(v.z, local_scale.z));
		}

		public void Rotate(Vector3 axis, float angle)
		{
			local_rotation = local_rotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
