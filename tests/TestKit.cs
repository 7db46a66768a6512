// Test helpers: each test starts a fresh engine with the host's scenes, captures the console and steps frames.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	public static readonly string MENU = EncryptManager.decode ("LgoDWzIHEwsL");
	public static readonly string MAP = EncryptManager.decode ("Lg4dfQIBGAA=");
	public static readonly string SHOP = EncryptManager.decode ("MAcCXjIHEwsL");
	public static readonly string GAME = EncryptManager.decode ("Lg4EQCYFGwA9FxAcAA==");

	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console;

	protected GameTest ()
	{
		console = Console.Out;
		Console.SetOut (output);
		AdServer.Start ();
		Host.Setup ();
	}

	public void Dispose ()
	{
		Engine.Reset ();
		Console.SetOut (console);
	}

	protected static string D (string literal)
	{
		return EncryptManager.decode (literal);
	}

	// What the game printed so far; Clear forgets it.
	protected string Out { get { return output.ToString (); } }

	protected void Clear ()
	{
		output.GetStringBuilder ().Clear ();
	}

	protected static void Load (string scene)
	{
		Engine.LoadScene (scene);
		Engine.Step ();
	}

	protected static void Cmd (params string[] lines)
	{
		foreach (string line in lines)
			Host.Run (line);
	}

	protected static void Wait (float seconds)
	{
		Engine.Run (seconds);
	}

	protected static T Get<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	// The menu's first run, then the main game scene at that world and level.
	protected static void StartLevel (int world, int level)
	{
		Load (MENU);
		GameSharedPref.SetCurrentLevel (world, level);
		Load (GAME);
	}
}
