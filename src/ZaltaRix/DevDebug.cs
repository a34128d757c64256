using System;
using System.IO;
using UnityEngine;

namespace ZaltaRix
{
	/// <summary>
	/// Development log file: SetupLogFile starts a fresh dev_log.txt under the persistent data path,
	/// and SetupUnhandledException appends every unhandled exception to it.
	/// </summary>
	public static class DevDebug
	{
		private static string _log_file_path;

		public static void SetupLogFile()
		{
			_log_file_path = Path.Combine(Application.persistentDataPath, "dev_log.txt");
			File.WriteAllText(_log_file_path, string.Format("log started {0:yyyy-MM-dd HH:mm:ss}{1}", DateTime.Now, Environment.NewLine));
		}

		public static void SetupUnhandledException()
		{
			AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
		}

		private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
		{
			string text = string.Format("{0:yyyy-MM-dd HH:mm:ss} unhandled exception: {1}{2}", DateTime.Now, args.ExceptionObject, Environment.NewLine);
			Debug.LogError(text);

			if (_log_file_path != null)
			{
				File.AppendAllText(_log_file_path, text);
			}
		}
	} // class DevDebug
} // namespace ZaltaRix
