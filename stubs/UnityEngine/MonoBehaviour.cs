// Stand-in for the Unity engine's MonoBehaviour: lifecycle messages called by name through reflection
// (private methods too, the most derived declaration), coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool on_enabled;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal void Send(string message)
		{
			MethodInfo m = Messages.Find(GetType(), message, null, false);
			if (m != null)
				Messages.Call(this, m, null);
		}

		internal void OnBecameActive()
		{
			if (!awoken)
			{
				awoken = true;
				EngineLoop.AddBehaviour(this);
				Send("Awake");
			}
			if (enabled_flag && !on_enabled && !is_destroyed && game_object.activeInHierarchy)
			{
				on_enabled = true;
				Send("OnEnable");
			}
		}

		internal void OnBecameInactive()
		{
			StopAllCoroutines();
			if (on_enabled)
			{
				on_enabled = false;
				Send("OnDisable");
			}
		}

		internal void OnEnabledChanged()
		{
			if (enabled_flag && awoken && !on_enabled)
			{
				on_enabled = true;
				Send("OnEnable");
			}
			else if (!enabled_flag && on_enabled)
			{
				on_enabled = false;
				Send("OnDisable");
			}
		}

		internal void OnDestroyed()
		{
			StopAllCoroutines();
			if (awoken)
				Send("OnDestroy");
			EngineLoop.RemoveBehaviour(this);
		}

		// Start runs before the first Update; an IEnumerator Start runs as a coroutine.
		internal void RunStart()
		{
			started = true;
			MethodInfo m = Messages.Find(GetType(), "Start", null, false);
			if (m == null)
				return;
			object r = Messages.Call(this, m, null);
			if (r is IEnumerator e)
				StartCoroutine(e);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!game_object.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			coroutines.Add(c);
			EngineLoop.AddCoroutine(c);
			c.Advance();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				c.Stop();
			coroutines.Clear();
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.Stop();
			coroutines.Remove(routine);
		}

		// Only coroutines started by name stop by name, and StartCoroutine(string) is not offered here.
		public void StopCoroutine(string methodName)
		{
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone
		{
			get { return done; }
		}
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;

		public Object asset
		{
			get { return loaded; }
		}
	}

	// A running coroutine: a stack of enumerators (nested IEnumerator yields) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal bool end_of_frame;
		int wait_frame;
		float wait_until;
		Func<bool> wait_for;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Stop()
		{
			done = true;
			EngineLoop.RemoveCoroutine(this);
		}

		internal bool Ready(bool end_of_frame_phase)
		{
			if (done || end_of_frame != end_of_frame_phase)
				return false;
			if (Time.frameCount <= wait_frame && !end_of_frame)
				return false;
			if (end_of_frame)
				return true;
			if (Time.time < wait_until)
				return false;
			return wait_for == null || wait_for();
		}

		// Runs the enumerator up to its next yield and records what that yield waits for.
		internal void Advance()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish();
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Finish();
						return;
					}
					continue;
				}
				object y = top.Current;
				end_of_frame = false;
				wait_frame = Time.frameCount;
				wait_until = 0f;
				wait_for = null;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				if (y is Coroutine other)
				{
					if (other.done)
						continue;
					wait_for = () => other.done;
				}
				else if (y is WaitForSeconds w)
					wait_until = Time.time + w.seconds;
				else if (y is WaitForEndOfFrame)
				{
					end_of_frame = true;
					wait_frame = EngineLoop.InEndOfFrame ? Time.frameCount : -1;
				}
				else if (y is AsyncOperation op)
					wait_for = () => op.isDone;
				else if (y is WWW www)
					wait_for = () => www.isDone;
				return;
			}
		}

		internal void Resume()
		{
			if (end_of_frame && Time.frameCount == wait_frame)
				return;
			Advance();
		}

		void Finish()
		{
			done = true;
			owner.coroutines.Remove(this);
			EngineLoop.RemoveCoroutine(this);
		}
	}

	// Finds and calls the methods Unity calls by name.
	static class Messages
	{
		static readonly Dictionary<(Type, string, Type, bool), MethodInfo> cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();

		public static MethodInfo Find(Type type, string name, object arg, bool has_arg)
		{
			var key = (type, name, arg?.GetType(), has_arg);
			if (cache.TryGetValue(key, out MethodInfo found))
				return found;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(object) && zero == null && one == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0)
						zero = zero ?? m;
					else if (ps.Length == 1 && (!has_arg || Accepts(ps[0].ParameterType, arg)))
						one = one ?? m;
				}
			}
			found = has_arg ? one ?? zero : zero ?? one;
			cache[key] = found;
			return found;
		}

		static bool Accepts(Type t, object arg)
		{
			return arg == null ? !t.IsValueType : t.IsInstanceOfType(arg);
		}

		public static object Call(MonoBehaviour target, MethodInfo m, object[] args)
		{
			if (args == null && m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
