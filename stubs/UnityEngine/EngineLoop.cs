// Stand-in for the Unity player's frame loop (the part of the engine that drives scripts), for the host and tests:
// one Step is one frame of FixedStep seconds: scene loads, Start, Update, coroutines, LateUpdate,
// end-of-frame coroutines, destroys, then time advances.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// EngineLoop holds the registered objects, behaviours, coroutines and queued destroys, and
	/// Time, Input and Debug read that state or just print. Keys and taps queued by PressKey and
	/// Tap count only during the next Step. Time moves forward by FixedStep at the end of each
	/// Step.
	/// </summary>
	public static class EngineLoop
	{
		public const float FixedStep = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroy_queue = new List<Object>();
		static readonly List<Action> next_frame = new List<Action>();
		static readonly HashSet<KeyCode> pending_keys = new HashSet<KeyCode>();
		static bool pending_tap;

		internal static bool InEndOfFrame;
		internal static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();
		internal static bool mouse_down;

		public static bool QuitRequested { get; internal set; }

		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.is_asset && !go.is_destroyed && !go.is_building)
						yield return go;
				}
			}
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Unregister(GameObject go)
		{
			RemoveRef(objects, go);
		}

		internal static void AddBehaviour(MonoBehaviour mb)
		{
			behaviours.Add(mb);
		}

		internal static void RemoveBehaviour(MonoBehaviour mb)
		{
			RemoveRef(behaviours, mb);
		}

		// By reference: a destroyed Object equals null and every other destroyed Object.
		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			int i = list.FindIndex(x => ReferenceEquals(x, item));
			if (i >= 0)
				list.RemoveAt(i);
		}

		internal static void AddCoroutine(Coroutine c)
		{
			coroutines.Add(c);
		}

		internal static void RemoveCoroutine(Coroutine c)
		{
			coroutines.Remove(c);
		}

		internal static void QueueDestroy(Object o)
		{
			if (destroy_queue.FindIndex(q => (object)q == o) < 0)
				destroy_queue.Add(o);
		}

		// Runs at the start of the next frame (scene loads, async operations finishing).
		internal static void NextFrame(Action a)
		{
			next_frame.Add(a);
		}

		public static void PressKey(KeyCode k)
		{
			pending_keys.Add(k);
		}

		public static void Tap()
		{
			pending_tap = true;
		}

		public static void SendApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.is_destroyed && mb.gameObject.activeInHierarchy)
				{
					var m = Messages.Find(mb.GetType(), "OnApplicationPause", paused, true);
					if (m != null && m.GetParameters().Length == 1)
						Messages.Call(mb, m, new object[] { paused });
				}
			}
		}

		internal static void SendApplicationQuit()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (!mb.is_destroyed && mb.gameObject.activeInHierarchy)
					mb.Send("OnApplicationQuit");
			}
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.is_destroyed && mb.enabled_flag && mb.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Step never sends FixedUpdate, unlike Unity's loop, which calls it at a fixed rate as
		/// well as Update.
		/// </summary>
		public static void Step()
		{
			keys_down.Clear();
			keys_down.UnionWith(pending_keys);
			pending_keys.Clear();
			mouse_down = pending_tap;
			pending_tap = false;
			WWW.WaitPending();

			Action[] actions = next_frame.ToArray();
			next_frame.Clear();
			foreach (Action a in actions)
				a();

			MonoBehaviour[] list = behaviours.ToArray();
			foreach (MonoBehaviour mb in list)
			{
				if (!mb.started && Runs(mb))
					mb.RunStart();
			}
			foreach (MonoBehaviour mb in list)
			{
				if (mb.started && Runs(mb))
					mb.Send("Update");
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.Ready(false))
					c.Resume();
			}
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started && Runs(mb))
					mb.Send("LateUpdate");
			}
			InEndOfFrame = true;
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.Ready(true))
					c.Resume();
			}
			InEndOfFrame = false;

			while (destroy_queue.Count > 0)
			{
				Object o = destroy_queue[0];
				destroy_queue.RemoveAt(0);
				o.DestroyNow();
			}
			keys_down.Clear();
			mouse_down = false;
			Time.Advance(FixedStep);
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f && !QuitRequested; t += FixedStep)
				Step();
		}

		public static void Reset()
		{
			// A request sent in the last frames is let finish, so it reaches no server that starts afresh.
			WWW.WaitPending();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent_ref == null && !go.is_destroyed)
					go.DestroyNow();
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroy_queue.Clear();
			next_frame.Clear();
			pending_keys.Clear();
			keys_down.Clear();
			pending_tap = false;
			mouse_down = false;
			QuitRequested = false;
			Time.ResetClock();
			Resources.Clear();
			Application.Clear();
		}

		// A child of a prefab asset (no lifecycle on assets).
		public static GameObject AddPrefabChild(GameObject parent, string name, params Type[] components)
		{
			GameObject go = Resources.NewAsset(name, components);
			go.transform.AttachTo(parent.transform);
			return go;
		}
	}

	public static class Time
	{
		static float scaled_time;
		static float real_time;
		static int frames;

		public static float timeScale = 1f;

		internal static void Advance(float step)
		{
			scaled_time += step * timeScale;
			real_time += step;
			frames++;
		}

		internal static void ResetClock()
		{
			scaled_time = 0f;
			real_time = 0f;
			frames = 0;
			timeScale = 1f;
		}

		public static float time
		{
			get { return scaled_time; }
		}

		/// <summary>
		/// This is always one fixed step scaled by timeScale, unlike Unity, where it is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime
		{
			get { return EngineLoop.FixedStep * timeScale; }
		}

		public static float unscaledDeltaTime
		{
			get { return EngineLoop.FixedStep; }
		}

		/// <summary>
		/// This grows only by FixedStep per frame, unlike Unity, which reads the wall clock.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return real_time; }
		}

		// No scene replaces the loaded ones (scenes load additively), so the level time is the game time.
		public static float timeSinceLevelLoad
		{
			get { return scaled_time; }
		}

		public static int frameCount
		{
			get { return frames; }
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return EngineLoop.keys_down.Contains(key);
		}

		/// <summary>
		/// Only the left button (0) can report a press here, unlike Unity, which reports each mouse
		/// button.
		/// </summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && EngineLoop.mouse_down;
		}
	}

	public enum KeyCode
	{
		Escape = 27,
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message, Object context)
		{
			Console.WriteLine(message);
		}

		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
		}
	}
}
