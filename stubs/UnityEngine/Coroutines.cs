// Stand-in for the engine's coroutines: Coroutine, WaitForSeconds, WaitForFixedUpdate and the scheduler that resumes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal bool done;
		internal double resumeAt = -1;
		internal bool waitFixed;
		internal WWW www;
		internal Coroutine waitFor;
	}

	internal static class Coroutines
	{
		internal static List<Coroutine> running = new List<Coroutine> ();

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (owner == null || !owner.go.Live) {
				// This refusal, and the one for an unknown method name below, goes to standard
				// output rather than through Debug, whereas Unity reports both as errors in its
				// log.
				Console.Out.WriteLine ("Coroutine couldn't be started because the game object '" + (owner != null ? owner.name : "") + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine ();
			co.owner = owner;
			co.methodName = methodName;
			co.stack.Push (routine);
			running.Add (co);
			Advance (co);
			return co;
		}

		internal static Coroutine StartByName (MonoBehaviour owner, string methodName, object arg, bool withArg)
		{
			MethodInfo m = Messages.Find (owner.GetType (), methodName, withArg ? 1 : 0);
			if (m == null && !withArg) m = Messages.Find (owner.GetType (), methodName, 1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom (m.ReturnType)) {
				Console.Out.WriteLine ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters ().Length == 1 ? new object[] { arg } : null;
			IEnumerator e;
			try {
				e = (IEnumerator)m.Invoke (owner, args);
			} catch (TargetInvocationException ex) {
				Messages.LogException (ex.InnerException, owner, methodName);
				return null;
			}
			return Start (owner, e, methodName);
		}

		internal static void Stop (MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in running)
				if (co.owner == (object)owner && co.methodName == methodName) co.done = true;
		}

		internal static void StopAll (MonoBehaviour owner)
		{
			foreach (Coroutine co in running)
				if (co.owner == (object)owner) co.done = true;
		}

		// Stops the coroutines of every MonoBehaviour on objects no longer live (deactivated or destroyed).
		internal static void StopDead ()
		{
			foreach (Coroutine co in running)
				if (co.owner.destroyed || !co.owner.go.Live) co.done = true;
		}

		// Runs the coroutine until its next yield and records what it waits for.
		static void Advance (Coroutine co)
		{
			co.resumeAt = -1;
			co.waitFixed = false;
			co.www = null;
			co.waitFor = null;
			while (!co.done) {
				IEnumerator top = co.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception ex) {
					Messages.LogException (ex, co.owner, co.methodName ?? "coroutine");
					co.done = true;
					break;
				}
				if (co.done) break;
				if (!more) {
					co.stack.Pop ();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push ((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.resumeAt = Time.timeD + ((WaitForSeconds)y).seconds;
				else if (y is WaitForFixedUpdate) co.waitFixed = true;
				else if (y is WWW) co.www = (WWW)y;
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				break;
			}
			// A coroutine waiting on this one goes on at once, as in the engine.
			if (co.done)
				foreach (Coroutine w in running.ToArray ())
					if (w.waitFor == co && !w.done) Advance (w);
		}

		// Resumes every coroutine whose wait is over; fixedStep: the call right after a physics step.
		internal static void Tick (bool fixedStep)
		{
			StopDead ();
			foreach (Coroutine co in running.ToArray ()) {
				if (co.done) continue;
				if (fixedStep != co.waitFixed) continue;
				if (co.resumeAt >= 0 && Time.timeD < co.resumeAt - 1e-6) continue;
				if (co.www != null && !co.www.WaitDone (5000)) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				Advance (co);
			}
			running.RemoveAll (c => c.done);
		}

		internal static void Clear ()
		{
			foreach (Coroutine co in running) co.done = true;
			running.Clear ();
		}
	}
}
