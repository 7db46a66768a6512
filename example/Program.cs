// The console host: the engine's part. Registers the scenes, starts the ad server stand-in, loads the first scene and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	public const string LOADING = "Loading";
	public const string END = "End";
	public const string MORE_GAMES = "MoreGames";
	/// <summary>
	/// Read once before the first scene loads, then written after every command and again on exit.
	/// </summary>
	public static string PrefsFile = "game.prefs";

	// Scene name by the type of its manager, for the `scene Type` command.
	public static Dictionary<string, string> SceneByManager = new Dictionary<string, string> ();

	// A fresh engine with every scene, layer and resource of the game registered.
	public static void Setup ()
	{
		// The engine is reset before anything registers, and the manager-name table is emptied
		// too, so calling Setup again starts from nothing.
		Engine.Reset ();
		SceneByManager.Clear ();
		Layers.Register ();
		MenuScenes.Register ();
		GameScenes.Register ();
	}

	public static void Main (string[] args)
	{
		AdServer.Start ();
		Setup ();
		// Prefs are loaded before the first scene loads, so that scene starts with the saved
		// state; one frame then runs before any command is read.
		Engine.LoadPrefs (PrefsFile);
		Engine.LoadScene (LOADING);
		Engine.Step ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			// Blank lines and lines starting with # are skipped without being echoed, so command
			// scripts can carry notes.
			if (line.Length == 0 || line.StartsWith ("#"))
				continue;
			Console.WriteLine ("> " + line);
			// quit leaves the loop before Run, and the prefs are still saved after the loop.
			if (line == "quit")
				break;
			try {
				Run (line);
			} catch (Exception e) {
				// Reflection wraps an invoked method's exception, so the inner one is printed when
				// present; an error never stops the loop, and prefs are saved even after a failed
				// command.
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
			Engine.SavePrefs (PrefsFile);
		}
		Engine.SavePrefs (PrefsFile);
		AdServer.Stop ();
	}

	// Runs one typed command, then one frame so the game sees it.
	public static void Run (string line)
	{
		string[] a = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// arg is the whole rest of the line, so names with spaces work: "click  Play Button" gives
		// a = [click, Play, Button] and arg "Play Button".
		string arg = a.Length > 1 ? line.Substring (line.IndexOf (' ') + 1).Trim () : null;
		switch (a[0]) {
		case "wait":
			// wait, show and the help text return without the extra frame at the end; wait
			// advances time itself.
			Engine.Run (float.Parse (a[1], CultureInfo.InvariantCulture));
			return;
		case "show":
			Console.Write (Show ());
			return;
		case "call":
			Call (a[1], a.Skip (2).ToArray ());
			break;
		case "click":
			Find (arg).SendMessage ("OnClick");
			break;
		case "press":
		case "release":
			GameObject b = Find (arg);
			// A tk2dButton is used when present, otherwise the object is taken to carry an
			// ETCButton.
			if (b.GetComponent<tk2dButton> () != null) {
				if (a[0] == "press") b.GetComponent<tk2dButton> ().Press (); else b.GetComponent<tk2dButton> ().Release ();
			} else if (a[0] == "press") b.GetComponent<ETCButton> ().Press (); else b.GetComponent<ETCButton> ().Release ();
			break;
		case "key":
			Engine.KeyDown ((KeyCode)Enum.Parse (typeof(KeyCode), a[1]));
			break;
		case "keyup":
			Engine.KeyUp ((KeyCode)Enum.Parse (typeof(KeyCode), a[1]));
			break;
		case "drag":
			Find (a[1]).GetComponent<UIScrollView> ().Drag (float.Parse (a[2], CultureInfo.InvariantCulture));
			break;
		case "scene":
			// The key is the manager's type name; an unknown one throws and is reported by Main.
			Engine.LoadScene (SceneByManager[a[1]]);
			break;
		default:
			Console.WriteLine ("commands: call Type.Method [args], click Name, press Name, release Name, key Key, keyup Key, drag Name dx, scene Type, wait seconds, show, quit");
			return;
		}
		Engine.Step ();
	}

	// The active object of that name.
	public static GameObject Find (string name)
	{
		// When several active objects share the name, the last one in SceneObjects wins.
		GameObject go = Engine.SceneObjects.LastOrDefault (g => g.name == name && g.activeInHierarchy);
		if (go == null)
			throw new ArgumentException ("no active object named " + name);
		return go;
	}

	// Runs a public method on the active component of that type, its arguments parsed to the parameter types.
	public static object Call (string typeAndMethod, string[] args)
	{
		// Splitting at the last dot lets the type be namespace-qualified: "Game.Ui.Open" looks for
		// type Game.Ui and method Open.
		int dot = typeAndMethod.LastIndexOf ('.');
		Type type = typeof(GameManager).Assembly.GetTypes ().First (t => t.Name == typeAndMethod.Substring (0, dot) || t.FullName == typeAndMethod.Substring (0, dot));
		Component target = Engine.SceneObjects.Where (g => g.activeInHierarchy).Select (g => g.GetComponent (type)).LastOrDefault (c => c != null);
		if (target == null)
			throw new ArgumentException ("no active " + type.Name);
		// Overloads are told apart only by argument count; the first method with that name and
		// count is taken.
		MethodInfo m = type.GetMethods ().First (x => x.Name == typeAndMethod.Substring (dot + 1) && x.GetParameters ().Length == args.Length);
		ParameterInfo[] ps = m.GetParameters ();
		object[] values = new object[args.Length];
		for (int i = 0; i < args.Length; i++)
			values[i] = ps[i].ParameterType.IsEnum ? Enum.Parse (ps[i].ParameterType, args[i]) : Convert.ChangeType (args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
		return m.Invoke (target, values);
	}

	// The screen as text: each active object with its text, sprite and position.
	public static string Show ()
	{
		StringBuilder sb = new StringBuilder ("scene " + Engine.ActiveScene + "\n");
		foreach (GameObject g in Engine.SceneObjects.Where (g => g.activeInHierarchy && g.transform.parent == null))
			Show (g.transform, 0, sb);
		return sb.ToString ();
	}

	static void Show (Transform t, int depth, StringBuilder sb)
	{
		Vector3 p = t.position;
		// Two spaces of indent per depth; coordinates keep at most two decimals, so x 1.234 and y
		// 2 print as (1.23, 2).
		sb.Append (new string (' ', depth * 2)).Append (t.name).Append (string.Format (CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y));
		if (t.GetComponent<UILabel> () != null)
			sb.Append (" text=\"" + t.GetComponent<UILabel> ().text + "\"");
		if (t.GetComponent<tk2dTextMesh> () != null)
			sb.Append (" text=\"" + t.GetComponent<tk2dTextMesh> ().text + "\"");
		if (t.GetComponent<UISprite> () != null)
			sb.Append (" sprite=" + t.GetComponent<UISprite> ().spriteName);
		if (t.GetComponent<tk2dSprite> () != null)
			sb.Append (" sprite=" + t.GetComponent<tk2dSprite> ().CurrentSpriteName);
		if (t.GetComponent<tk2dClippedSprite> () != null)
			sb.Append (string.Format (CultureInfo.InvariantCulture, " shown={0:0.##}", t.GetComponent<tk2dClippedSprite> ().ClipRect.width));
		sb.Append ('\n');
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild (i).gameObject.activeSelf)
				Show (t.GetChild (i), depth + 1, sb);
	}
}
