// Stand-in for the Unity engine's UnityEngine.Object: the base of every engine object, with Unity's
// "destroyed equals null" comparison, Destroy (deferred to the end of the frame) and Instantiate (cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool is_destroyed;
		string object_name = string.Empty;

		public virtual string name
		{
			get { return object_name; }
			set { object_name = value; }
		}

		static bool IsDead(Object o)
		{
			return (object)o == null || o.is_destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool a_dead = IsDead(a);
			bool b_dead = IsDead(b);
			if (a_dead || b_dead)
				return a_dead && b_dead;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsDead(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsDead(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		// Unity destroys at the end of the current frame.
		public static void Destroy(Object obj)
		{
			if (!IsDead(obj))
				EngineLoop.QueueDestroy(obj);
		}

		internal virtual void DestroyNow()
		{
			is_destroyed = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, position, rotation);
		}
	}

	// Unity's serialization rules, used by Instantiate and by the ScriptableObject reader of Resources:
	// public or [SerializeField] instance fields, not readonly, not [NonSerialized], of a serializable type.
	static class Serialization
	{
		static readonly Dictionary<Type, List<FieldInfo>> fields_cache = new Dictionary<Type, List<FieldInfo>>();

		public static List<FieldInfo> Fields(Type type)
		{
			lock (fields_cache)
			{
				if (fields_cache.TryGetValue(type, out var list))
					return list;
				list = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
							continue;
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
							continue;
						if (IsSerializableType(f.FieldType))
							list.Add(f);
					}
				}
				fields_cache[type] = list;
				return list;
			}
		}

		public static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			// Unity does not serialize an array or list whose element is itself an array or list,
			// but this check recurses into the element type, so types such as int[][] and
			// List<int[]> count as serializable here.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType || t.IsPointer)
				return false;
			if (t.IsValueType)
				return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		public static object New(Type t)
		{
			return Activator.CreateInstance(t, true);
		}
	}

	// Instantiate: clones a GameObject tree (or a plain Object), remapping references inside the tree.
	static class Cloner
	{
		public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src_go = original as GameObject ?? (original as Component)?.gameObject;
			if (src_go == null)
			{
				Object copy = (Object)Serialization.New(original.GetType());
				var plain_map = new Dictionary<Object, Object> { { original, copy } };
				CopyFields(original, copy, plain_map);
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src_go, null, map, pairs);
			root.name = src_go.name + "(Clone)";
			foreach (var p in pairs)
				CopyFields(p.Key, p.Value, map);
			// On Instantiate, Unity leaves a prefab's unset references null in the clone, whereas
			// this stub gives them placeholder objects when the source is an asset prefab.
			if (src_go.is_asset)
			{
				foreach (var p in pairs.ToArray())
					FillPlaceholders(p.Value);
			}
			if (position.HasValue)
				root.transform.position = position.Value;
			if (rotation.HasValue)
				root.transform.rotation = rotation.Value;
			root.is_building = false;
			foreach (Transform t in root.transform.EnumerateTree())
				t.gameObject.is_building = false;
			if (root.activeInHierarchy)
				root.Activate();
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.active_self = src.active_self;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.SetLocal(src.transform.localPosition, src.transform.localRotation, src.transform.localScale);
			if (parent != null)
				go.transform.AttachTo(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				Component nc = go.AttachComponent(c.GetType());
				if (c is Behaviour b)
					((Behaviour)nc).enabled_flag = b.enabled_flag;
				map[c] = nc;
				pairs.Add(new KeyValuePair<Component, Component>(c, nc));
			}
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		public static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialization.Fields(src.GetType()))
			{
				if (TryCopy(f.GetValue(src), f.FieldType, map, 0, out object v))
					f.SetValue(dst, v);
			}
		}

		static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			if (value == null)
				return true;
			if (value is Object uo)
			{
				if (map.TryGetValue(uo, out Object mapped))
					result = mapped;
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || value is string)
				return true;
			if (depth > 7)
				return false;
			if (value is Array arr)
			{
				Type et = arr.GetType().GetElementType();
				Array na = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++)
				{
					if (TryCopy(arr.GetValue(i), et, map, depth + 1, out object e))
						na.SetValue(e, i);
				}
				result = na;
				return true;
			}
			if (value is IList list && type.IsGenericType)
			{
				Type et = type.GetGenericArguments()[0];
				IList nl = (IList)Serialization.New(value.GetType());
				foreach (object item in list)
				{
					TryCopy(item, et, map, depth + 1, out object e);
					nl.Add(e);
				}
				result = nl;
				return true;
			}
			if (type.IsValueType && type.Namespace == "UnityEngine")
				return true;
			object copy = Serialization.New(value.GetType());
			foreach (FieldInfo f in Serialization.Fields(value.GetType()))
			{
				if (TryCopy(f.GetValue(value), f.FieldType, map, depth + 1, out object v))
					f.SetValue(copy, v);
			}
			result = copy;
			return true;
		}

		// A serialized reference that the prefab leaves unset gets a blank object of that type on a new child,
		// the way the prefab would have it wired. The placeholders' own fields are left as they are.
		static void FillPlaceholders(Component c)
		{
			foreach (FieldInfo f in Serialization.Fields(c.GetType()))
			{
				Type t = f.FieldType;
				bool is_go = t == typeof(GameObject);
				if (!is_go && (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract))
					continue;
				if ((Object)f.GetValue(c) != null)
					continue;
				GameObject holder = new GameObject(f.Name, true);
				holder.transform.AttachTo(c.transform);
				Object value = holder;
				if (!is_go)
					value = t == typeof(Transform) ? holder.transform : holder.GetComponent(t) ?? holder.AttachComponent(t);
				f.SetValue(c, value);
			}
		}
	}
}
