// Stand-in for the Unity engine's Application: persistent data folder, quit, URL opening, additive scene loads
// (scene builders the host registers by name), system language.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static void Clear()
		{
			scenes.Clear();
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
				return Enum.TryParse(env, true, out SystemLanguage lang) ? lang : SystemLanguage.English;
			}
		}

		public static void Quit()
		{
			if (EngineLoop.QuitRequested)
				return;
			EngineLoop.QuitRequested = true;
			EngineLoop.SendApplicationQuit();
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		// The scene's objects are built at the start of the next frame; the operation is done then.
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			var op = new AsyncOperation();
			EngineLoop.NextFrame(() =>
			{
				if (scenes.TryGetValue(levelName, out Action build))
					build();
				else
					Debug.LogError("Level '" + levelName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				op.done = true;
			});
			return op;
		}
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23,
		Spanish = 34,
	}
}
