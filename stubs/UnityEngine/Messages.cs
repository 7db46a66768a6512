// Stand-in for the engine's messages by name: finds Awake, Update, OnTriggerEnter2D... through reflection and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo> ();

		// Most derived declaration of an instance method of that name taking argCount parameters, public or not.
		internal static MethodInfo Find (Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			MethodInfo m;
			if (cache.TryGetValue (key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo mi in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (mi.Name == name && mi.GetParameters ().Length == argCount && !mi.ContainsGenericParameters) { m = mi; break; }
				}
				if (m != null) break;
			}
			cache[key] = m;
			return m;
		}

		// Calls the method if the component has it; returns whether it did. Exceptions are logged as the engine does.
		internal static bool Call (Component c, string name, object arg, bool withArg)
		{
			MethodInfo m = Find (c.GetType (), name, withArg ? 1 : 0);
			if (m == null) return false;
			if (withArg && arg != null && !m.GetParameters ()[0].ParameterType.IsInstanceOfType (arg)) return false;
			try {
				object r = m.Invoke (c, withArg ? new object[] { arg } : null);
				IEnumerator e = r as IEnumerator;
				if (e != null && c is MonoBehaviour) Coroutines.Start ((MonoBehaviour)c, e, null);
			} catch (TargetInvocationException ex) {
				LogException (ex.InnerException, c, name);
			} catch (Exception ex) {
				LogException (ex, c, name);
			}
			return true;
		}

		internal static void LogException (Exception ex, Component c, string where)
		{
			string who = c != null ? c.GetType ().Name + "." : "";
			Console.Out.WriteLine ("Exception in " + who + where + ": " + ex);
		}

		// The message to every MonoBehaviour of a live GameObject (disabled ones too, as the engine does for these).
		internal static void Send (GameObject go, string name, object arg)
		{
			if (go == null || !go.Live) return;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed && mb.awoken) Call (mb, name, arg, true);
			}
		}

		internal static void SendMessage (GameObject go, string name)
		{
			if (go == null || !go.Live) return;
			bool any = false;
			foreach (Component c in go.components.ToArray ()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (Call (mb, name, null, false)) any = true;
			}
			if (!any) Console.Out.WriteLine ("SendMessage " + name + " has no receiver on " + go.name);
		}
	}
}
