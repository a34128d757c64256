// Stand-in for the Unity engine's Resources folder loading: prefabs the host registers by path, TextAssets from
// Assets/Resources/<path>.bytes|.txt, ScriptableObjects from <path>.json, and blank placeholders for missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string folder;

		internal static void Clear()
		{
			prefabs.Clear();
			loaded.Clear();
		}

		// Creates a prefab asset root named after the path's last part (no lifecycle on assets) and registers it.
		public static GameObject RegisterPrefab(string path, params Type[] components)
		{
			GameObject go = NewAsset(path.Substring(path.LastIndexOf('/') + 1), components);
			prefabs[path] = go;
			return go;
		}

		internal static GameObject NewAsset(string name, Type[] components)
		{
			GameObject go = new GameObject(name, false);
			go.is_asset = true;
			foreach (Type t in components)
			{
				if (t != typeof(Transform))
					go.AttachWithRequired(t);
			}
			return go;
		}

		static string Folder
		{
			get
			{
				if (folder != null)
					return folder;
				string env = Environment.GetEnvironmentVariable("UNITY_ASSETS_PATH");
				if (!string.IsNullOrEmpty(env))
				{
					foreach (string c in new[] { Path.Combine(env, "Assets", "Resources"), Path.Combine(env, "Resources"), env })
					{
						if (Directory.Exists(c))
							return folder = c;
					}
				}
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				{
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					{
						string c = Path.Combine(d.FullName, "Assets", "Resources");
						if (Directory.Exists(c))
							return folder = c;
					}
				}
				return folder = Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
			}
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			if (prefabs.TryGetValue(path, out GameObject prefab) && systemTypeInstance.IsAssignableFrom(typeof(GameObject)))
				return prefab;
			string key = path + "|" + systemTypeInstance.FullName;
			if (loaded.TryGetValue(key, out Object cached))
				return cached;
			Object asset = LoadFile(path, systemTypeInstance);
			if (asset != null)
				loaded[key] = asset;
			return asset;
		}

		static Object LoadFile(string path, Type type)
		{
			string file = Path.Combine(Folder, path);
			string name = Path.GetFileName(path);
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in new[] { ".bytes", ".txt" })
				{
					if (File.Exists(file + ext))
						return new TextAsset(File.ReadAllBytes(file + ext)) { name = name };
				}
			}
			if (File.Exists(file + ".json"))
			{
				Object so = ReadScriptableObject(File.ReadAllText(file + ".json"));
				if (so != null && type.IsInstanceOfType(so))
				{
					so.name = name;
					return so;
				}
			}
			// Missing art is a blank placeholder.
			if (type.IsAssignableFrom(typeof(Texture2D)))
				return new Texture2D { name = name };
			return null;
		}

		public static ResourceRequest LoadAsync(string path)
		{
			// The load happens at once and only isDone waits a frame, unlike Unity, which loads in
			// the background.
			var request = new ResourceRequest();
			request.loaded = Load(path);
			EngineLoop.NextFrame(() => request.done = true);
			return request;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Nothing is unloaded in this stub, unlike Unity, which frees unreferenced assets, and
			// the loaded cache keeps every asset it holds.
			var op = new AsyncOperation();
			EngineLoop.NextFrame(() => op.done = true);
			return op;
		}

		// The JSON names the type in "type" (full name) and holds the object's serialized fields.
		static Object ReadScriptableObject(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				if (!doc.RootElement.TryGetProperty("type", out JsonElement type_name))
					return null;
				Type type = FindType(type_name.GetString());
				if (type == null)
				{
					Debug.LogError("The type " + type_name.GetString() + " named by a ScriptableObject asset is not found.");
					return null;
				}
				object so = Serialization.New(type);
				ReadFields(doc.RootElement, so);
				return so as Object;
			}
		}

		static Type FindType(string full_name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(full_name);
				if (t != null)
					return t;
			}
			return null;
		}

		static object FromJson(JsonElement e, Type type)
		{
			if (e.ValueKind == JsonValueKind.Null)
				return null;
			if (type == typeof(string))
				return e.GetString();
			if (type == typeof(bool))
				return e.GetBoolean();
			if (type.IsEnum)
				return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
			if (type.IsPrimitive)
				return Convert.ChangeType(e.GetDouble(), type);
			if (typeof(Object).IsAssignableFrom(type))
				return e.ValueKind == JsonValueKind.String ? Load(e.GetString(), type) : null;
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				Array a = Array.CreateInstance(et, e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray())
					a.SetValue(FromJson(item, et), i++);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(FromJson(item, et));
				return list;
			}
			object obj = Serialization.New(type);
			ReadFields(e, obj);
			return obj;
		}

		static void ReadFields(JsonElement e, object obj)
		{
			foreach (FieldInfo f in Serialization.Fields(obj.GetType()))
			{
				if (e.TryGetProperty(f.Name, out JsonElement v))
					f.SetValue(obj, FromJson(v, f.FieldType));
			}
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;

		internal TextAsset(byte[] data)
		{
			this.data = data;
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}

	public class ScriptableObject : Object
	{
	}
}
