// Stand-in for the engine's Application, Debug, Resources and Handheld: scene loads, log lines, registered resources.
using System;

namespace UnityEngine
{
	public static class Application
	{
		// Loads the scene at the end of the frame.
		public static void LoadLevel (string name) { Engine.RequestLoad (name); }

		/// <summary>
		/// Only prints a line, while the engine's Quit closes the player.
		/// </summary>
		public static void Quit () { Console.Out.WriteLine ("Application.Quit"); }

		public static void OpenURL (string url) { Console.Out.WriteLine ("Application.OpenURL " + url); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.Out.WriteLine (message); }

		public static void LogWarning (object message) { Console.Out.WriteLine ("Warning: " + message); }

		public static void LogError (object message) { Console.Out.WriteLine ("Error: " + message); }

		/// <summary>
		/// Draws nothing here, while the engine draws the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public static class Resources
	{
		public static Object Load (string path) { return Engine.LoadResource (path, null); }

		public static Object Load (string path, Type systemTypeInstance) { return Engine.LoadResource (path, systemTypeInstance); }
	}

	public enum AndroidActivityIndicatorStyle
	{
		Large = 0
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style) { Console.Out.WriteLine ("Handheld.SetActivityIndicatorStyle " + style); }

		public static void StartActivityIndicator () { Console.Out.WriteLine ("Handheld.StartActivityIndicator"); }
	}
}
