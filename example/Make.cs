// The host's scene-building helpers: new objects and children, collider boxes, prefab assets, and filling a component's unset references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Make
{
	// A hidden name of the game, decoded at run time from the game's own literal.
	public static string D (string literal)
	{
		return EncryptManager.decode (literal);
	}

	public static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent, false);
		go.transform.localPosition = new Vector3 (x, y, 0);
		return go;
	}

	// A new object with component T, its unset references filled.
	public static T Add<T> (string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Fill (Obj (name, parent, x, y).AddComponent<T> ());
	}

	// Gives each unset GameObject or component field of c (public or [SerializeField], not hidden) a new child object named after the field.
	public static T Fill<T> (T c) where T : Component
	{
		for (Type t = c.GetType (); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null)
					continue;
				if (f.GetCustomAttribute<HideInInspector> () != null || f.GetValue (c) as UnityEngine.Object != null)
					continue;
				if (f.FieldType == typeof(GameObject))
					f.SetValue (c, Obj (f.Name, c.transform));
				else if (f.FieldType == typeof(Transform))
					f.SetValue (c, Obj (f.Name, c.transform).transform);
				else if (typeof(Component).IsAssignableFrom (f.FieldType) && !f.FieldType.IsAbstract)
					f.SetValue (c, Obj (f.Name, c.transform).AddComponent (f.FieldType));
			}
		}
		return c;
	}

	// A box collider on go, its pivot at the bottom when feet is set.
	public static BoxCollider2D Box (GameObject go, float w, float h, bool trigger, bool feet = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
		box.size = new Vector2 (w, h);
		if (feet)
			box.offset = new Vector2 (0, h / 2);
		box.isTrigger = trigger;
		return box;
	}

	// A solid block (ground, wall, platform) of the given size centred at (x, y).
	public static GameObject Solid (string name, Transform parent, float x, float y, float w, float h, int layer = 0)
	{
		GameObject go = Obj (name, parent, x, y);
		go.layer = layer;
		Box (go, w, h, false);
		return go;
	}

	// A trigger area centred at (x, y) with the given tag.
	public static GameObject Area (string name, Transform parent, float x, float y, float w, float h, string tag)
	{
		GameObject go = Obj (name, parent, x, y);
		go.tag = tag;
		Box (go, w, h, true);
		return go;
	}

	// The scene's SoundManager holding every music and sound clip the scripts name.
	public static Rooster.SoundManager Sound (Transform parent = null)
	{
		Rooster.SoundManager sm = Add<Rooster.SoundManager> ("SoundManager", parent);
		sm.musics = new List<AudioClip> ();
		foreach (string m in new[] { "FwYASz4QHwYF", "IQAeXT4l", "IQAeXT4m", "MBsMSQQ7NA==", "MBsMSQQ7Nw==" })
			sm.musics.Add (new AudioClip (D (m)));
		sm.musics.Add (new AudioClip (Constants.MENU_MUSIC));
		sm.sounds = new List<AudioClip> ();
		foreach (string s in new[] { "ARoZWg4KKQYCHRYZ", "Bg4ZcQoFGwA=", "BwoLSwAQ", "DwAeSz4IHwMLRQ==", "EAIPcQILHws=", "EAIPcQcNBAAMFRke",
			"EAIPcQsRGxVDBxgTCUI=", "EAIPcVBJAxU=", "FQYOWg4WDw==", "FQoyRgAMFw==", "FQoyRhQWAg==", "FQoyTxUQFwYF", "FwoDcQkNAg==",
			"FwoDcRIPHwkCRQ==", "FwoDcRIPHwkCRg==", "FwoDcRIPHwkCRw==", "IR0ETQomBAAPHw==", "IhsZTwIPKTYZGwcWOh5S", "MwAaSxM7IxUxREQ=" })
			sm.sounds.Add (new AudioClip (D (s)));
		return sm;
	}

	// Makes go a prefab asset: out of the scene, copied by Instantiate and the pool.
	public static GameObject Asset (GameObject go)
	{
		Engine.MarkAsset (go);
		return go;
	}
}
