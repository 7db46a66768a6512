// Stand-in for the engine's Component, Behaviour, MonoBehaviour (messages, coroutines) and Renderer.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go != null ? go.transform : null; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public bool CompareTag (string t) { return go.tag == t; }

		public T GetComponent<T> () { return go.GetComponent<T> (); }

		public Component GetComponent (Type type) { return go.GetComponent (type); }

		public T GetComponentInChildren<T> () { return go.GetComponentInChildren<T> (false); }

		public T[] GetComponentsInChildren<T> () { return go.GetComponentsInChildren<T> (false); }

		public T[] GetComponentsInParent<T> () { return go.GetComponentsInParent<T> (false); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		internal bool awoken;
		internal bool started;

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled != value) { m_Enabled = value; Engine.EnabledChanged (this); } }
		}

		public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.Live; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Coroutines.Start (this, routine, null); }

		public Coroutine StartCoroutine (string methodName) { return Coroutines.StartByName (this, methodName, null, false); }

		public Coroutine StartCoroutine (string methodName, object value) { return Coroutines.StartByName (this, methodName, value, true); }

		public void StopCoroutine (string methodName) { Coroutines.Stop (this, methodName); }

		public void StopAllCoroutines () { Coroutines.StopAll (this); }

		public static void print (object message) { Debug.Log (message); }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;

		/// <summary>
		/// Setting enabled only stores the flag in this stub, which draws nothing either way; in
		/// Unity it shows or hides the renderer.
		/// </summary>
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}
}
