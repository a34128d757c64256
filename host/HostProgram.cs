// The start: plays the Unity player's part for the game's scripts. It registers what the build holds
// (Registry), starts the game's server stand-in, opens the first scene (the LauncherComponent object),
// runs frames, and turns typed commands into what a player does on the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using ZaltaRix;

namespace Host
{
	public static class HostProgram
	{
		public static int Main(string[] args)
		{
			Register();
			Boot();
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0)
					continue;
				Console.WriteLine("> " + line);
				string output = Execute(line);
				if (output.Length > 0)
					Console.Write(output);
				if (IsQuit(line) || EngineLoop.QuitRequested)
					break;
			}
			GameServer.Stop();
			return 0;
		}

		/// <summary>
		/// Registers the build's prefabs and scenes with the engine.
		/// </summary>
		public static void Register()
		{
			Registry.RegisterAll();
		}

		/// <summary>
		/// Starts the server stand-in, points the persistent data folder at the host's own folder unless set,
		/// opens the first scene and runs its first frame.
		/// </summary>
		public static void Boot()
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")))
			{
				string path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
				Directory.CreateDirectory(path);
				Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", path);
			}
			string url = GameServer.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", url.TrimEnd('/'));

			Registry.LoadScene(Registry.FirstScene);
			EngineLoop.Step();
		}

		static bool IsQuit(string line)
		{
			return Split(line)[0] == "quit";
		}

		static string[] Split(string line)
		{
			return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Runs one command and the frames after it; returns what it prints.
		/// </summary>
		public static string Execute(string command)
		{
			string[] words = Split(command);
			if (words.Length == 0)
				return string.Empty;
			try
			{
				switch (words[0])
				{
				case "run":
					EngineLoop.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
					return string.Empty;
				case "click":
					if (words.Length < 3)
						return "usage: click OBJECT METHOD [ARG]\n";
					return Click(words[1], words[2], words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null);
				case "back":
					EngineLoop.PressKey(KeyCode.Escape);
					EngineLoop.Step();
					return string.Empty;
				case "tap":
					EngineLoop.Tap();
					EngineLoop.Step();
					return string.Empty;
				case "pause":
					EngineLoop.SendApplicationPause(true);
					EngineLoop.Step();
					return string.Empty;
				case "resume":
					EngineLoop.SendApplicationPause(false);
					EngineLoop.Step();
					return string.Empty;
				case "type":
					if (words.Length < 4)
						return "usage: type INPUT METHOD TEXT\n";
					return Type(words[1], words[2], string.Join(" ", words, 3, words.Length - 3));
				case "touch":
					if (words.Length < 2)
						return "usage: touch OBJECT\n";
					return Touch(words[1]);
				case "dodge":
					if (words.Length < 2)
						return "usage: dodge OBJECT\n";
					return Dodge(words[1]);
				case "push":
					return Push(words);
				case "show":
					return Show();
				case "quit":
					Application.Quit();
					return string.Empty;
				default:
					return "unknown command: " + words[0] + "\n";
				}
			}
			catch (Exception e)
			{
				return "error: " + e.GetType().Name + ": " + e.Message + "\n";
			}
		}

		// What an NGUI button wired to METHOD on that object does when pressed.
		static string Click(string name, string method, string arg)
		{
			GameObject target = FindActive(name);
			if (target == null)
				return "no active object " + name + "\n";
			if (arg == null)
			{
				target.SendMessage(method);
			}
			else
			{
				object value = arg;
				foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
				{
					MethodInfo m = FindMethod(mb.GetType(), method, 1);
					if (m != null)
					{
						value = Convert(arg, m.GetParameters()[0].ParameterType);
						break;
					}
				}
				target.SendMessage(method, value);
			}
			EngineLoop.Step();
			return string.Empty;
		}

		static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == parameters)
						return m;
				}
			}
			return null;
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(string) || type == typeof(object))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text);
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		// An active object by its name, by its name without the "(Clone)" Instantiate gives, or a menu by its MenuType name.
		static GameObject FindActive(string name)
		{
			// NAME#N: the N-th active object of that name (list entries share one name).
			int hash = name.LastIndexOf('#');
			if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
				return Named(name.Substring(0, hash)).ElementAtOrDefault(n - 1);
			GameObject found = GameObject.Find(name) ?? Named(name).FirstOrDefault();
			if (found != null)
				return found;
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				Menu_RootComponent root = go.GetComponent<Menu_RootComponent>();
				if (root != null && go.activeInHierarchy && root.menu_type.ToString() == name)
					return go;
			}
			return null;
		}

		// The active objects of that name, with or without the "(Clone)" Instantiate gives.
		static IEnumerable<GameObject> Named(string name)
		{
			return EngineLoop.AllObjects.Where(go => go.activeInHierarchy && go.name.Replace("(Clone)", string.Empty) == name);
		}

		// Text typed into an NGUI input wired to METHOD: the input keeps TEXT, and while METHOD runs on the script it
		// is wired to (the nearest one up from the input that has it), UIInput.current is that input.
		static string Type(string name, string method, string text)
		{
			GameObject target = FindActive(name);
			if (target == null)
				return "no active object " + name + "\n";
			UIInput input = target.GetComponent<UIInput>();
			if (input == null)
				return name + " is no input\n";
			input.value = text;
			for (Transform t = target.transform; t != null; t = t.parent)
			{
				if (Receives(t.gameObject, method, 0))
				{
					UIInput.current = input;
					t.gameObject.SendMessage(method);
					UIInput.current = null;
					EngineLoop.Step();
					return string.Empty;
				}
			}
			return "nothing is wired to " + method + "\n";
		}

		// What the physics engine reports when the current player runs into that object: the contact method of each
		// side's scripts, with the other side's collider. A collider that is off takes part in no contact.
		static string Touch(string name)
		{
			string missing = FindInMatch(name, out GameObject target);
			if (missing != null)
				return missing;
			Collider player = InGameMain.Inst.CurPC.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled);
			Collider other = target.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled && c.GetComponent<CheckCloseEvade>() == null);
			if (player == null || other == null)
				return "no contact: a collider is off\n";
			ReportContact(player, other);
			ReportContact(other, player);
			EngineLoop.Step();
			return string.Empty;
		}

		// What the physics engine reports when the current player runs close past that opponent: its close-dodge
		// sensor's contact begins and ends, with one contact point between the two. A sensor that is off takes part
		// in no contact.
		static string Dodge(string name)
		{
			string missing = FindInMatch(name, out GameObject target);
			if (missing != null)
				return missing;
			CheckCloseEvade sensor = target.GetComponentsInChildren<CheckCloseEvade>().FirstOrDefault(s => s.GetComponent<Collider>().enabled);
			if (sensor == null)
				return "no contact: no close-dodge sensor is on\n";
			Vector3 between = (InGameMain.Inst.CurPC.TransformRef.position + target.transform.position) * 0.5f;
			Collision collision = new Collision { contacts = new[] { new ContactPoint { point = between } } };
			sensor.gameObject.SendMessage("OnCollisionEnter", collision);
			sensor.gameObject.SendMessage("OnCollisionExit", collision);
			EngineLoop.Step();
			return string.Empty;
		}

		// The active object of that name in a match, or why there is none.
		static string FindInMatch(string name, out GameObject target)
		{
			target = FindActive(name);
			if (target == null)
				return "no active object " + name + "\n";
			return InGameMain.Inst == null || InGameMain.Inst.CurPC == null ? "no match\n" : null;
		}

		static void ReportContact(Collider self, Collider other)
		{
			if (Receives(self.gameObject, "OnTriggerEnter", 1))
				self.gameObject.SendMessage("OnTriggerEnter", other);
		}

		// Whether a script on the object has that method with that many parameters.
		static bool Receives(GameObject go, string method, int parameters)
		{
			return go.GetComponents<MonoBehaviour>().Any(mb => FindMethod(mb.GetType(), method, parameters) != null);
		}

		// push TEXT KEY=N ...: a push message arriving with its additional data.
		static string Push(string[] words)
		{
			StringBuilder text = new StringBuilder();
			Dictionary<string, object> data = new Dictionary<string, object>();
			for (int i = 1; i < words.Length; i++)
			{
				int eq = words[i].IndexOf('=');
				if (eq > 0)
				{
					data[words[i].Substring(0, eq)] = words[i].Substring(eq + 1);
				}
				else
				{
					if (text.Length > 0)
						text.Append(' ');
					text.Append(words[i]);
				}
			}
			bool delivered = PushNotificationService.Deliver(text.ToString(), data, true);
			EngineLoop.Step();
			return delivered ? string.Empty : "push not delivered: no receiver registered yet\n";
		}

		// The screen: each active menu and the text of every active label under it.
		static string Show()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in EngineLoop.AllObjects)
			{
				Menu_RootComponent root = go.GetComponent<Menu_RootComponent>();
				if (root == null || !go.activeInHierarchy)
					continue;
				sb.Append(root.menu_type).Append(" (").Append(go.name).Append(")\n");
				foreach (UILabel label in go.GetComponentsInChildren<UILabel>(false))
				{
					if (!label.enabled)
						continue;
					sb.Append("  ").Append(label.name).Append(": ").Append(label.text).Append('\n');
				}
			}
			// The match screen is no menu: the in-game UI and its active labels.
			if (InGameUI.Inst != null && InGameUI.Inst.gameObject.activeInHierarchy)
			{
				sb.Append("InGameUI\n");
				foreach (UILabel label in InGameUI.Inst.GetComponentsInChildren<UILabel>(false))
				{
					Transform t = label.transform;
					while (t != null && t.GetComponent<Menu_RootComponent>() == null)
						t = t.parent;
					if (label.enabled && t == null)
						sb.Append("  ").Append(label.name).Append(": ").Append(label.text).Append('\n');
				}
				// The current player's hearts, the ultra gauge, and what is in play on the field by the names touch takes.
				if (InGameMain.Inst != null && InGameMain.Inst.IsReady)
				{
					SoccerPlayer pc = InGameMain.Inst.CurPC;
					sb.Append("  hearts: ").Append(pc.HP).Append(" of ").Append(pc.GetData().max_hp).Append('\n');
					sb.Append("  ultra gauge: ").Append(InGameCalc.Cur_Pilsal_Gauge.ToString(CultureInfo.InvariantCulture)).Append('\n');
					IEnumerable<string> field = ItemManager.Inst.listAll.Where(item => item.IsOperation).Select(item => item.name)
						.Concat(NpcManager.Inst.listNpc.Where(npc => npc.IsOperation).Select(npc => npc.name));
					sb.Append("  field: ").Append(string.Join(" ", field)).Append('\n');
				}
			}
			if (sb.Length == 0)
				sb.Append("(no menu)\n");
			return sb.ToString();
		}
	}
}
