// Stands in for Unity's engine (part: Debug, logging to the console and EngineHost.log).
using System;

namespace UnityEngine
{
	/// <summary>Writes what the game logs to the console and keeps it in EngineHost.log.</summary>
	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			EngineHost.log.Add(kind + text);
			Console.WriteLine(kind + text);
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
		public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
	}
}
