// Stand-in for the engine's Instantiate: deep copy of a GameObject tree and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly object Skip = new object ();

		internal static Object Instantiate (Object original, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException ("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			if (src == null) {
				Object copy = (Object)Activator.CreateInstance (original.GetType (), true);
				CopyFields (original, copy, map, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Engine.BeginHold ();
			try {
				List<Component> pairs = new List<Component> ();
				GameObject root = CopyTree (src.transform, null, map, pairs);
				foreach (Component c in pairs) CopyFields (c, (Component)map[c], map, 0);
				root.name = src.name + "(Clone)";
				Transform rt = root.transform;
				rt.localPos = pos ?? src.transform.position;
				rt.localRot = rot ?? src.transform.rotation;
			} finally {
				Engine.EndHold ();
			}
			return (Object)map[original];
		}

		static GameObject CopyTree (Transform t, Transform parent, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = t.go;
			GameObject copy = new GameObject (g.name);
			copy.tag = g.tag;
			copy.layer = g.layer;
			copy.activeSelfFlag = g.activeSelfFlag;
			Transform ct = copy.transform;
			ct.localPos = t.localPos;
			ct.localRot = t.localRot;
			ct.localScl = t.localScl;
			if (parent != null) {
				ct.parentT = parent;
				parent.children.Add (ct);
			}
			map[g] = copy;
			map[t] = ct;
			foreach (Component c in g.components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance (c.GetType (), true);
				cc.go = copy;
				copy.components.Add (cc);
				map[c] = cc;
				pairs.Add (c);
			}
			foreach (Transform ch in t.children) CopyTree (ch, ct, map, pairs);
			return copy;
		}

		static bool Serialized (FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined (typeof(NonSerializedAttribute), false)) return false;
			// Backing fields of auto-properties are never copied here, even with [field:
			// SerializeField], which Unity does serialize and so would carry over to the clone.
			if (f.IsDefined (typeof(CompilerGeneratedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined (typeof(SerializeField), false);
		}

		static void CopyFields (object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType (); t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!Serialized (f)) continue;
					object v = CloneValue (f.FieldType, f.GetValue (src), map, depth);
					if (v != Skip) f.SetValue (dst, v);
				}
			}
		}

		// Copies one serialized value: object references re-pointed into the copy, arrays and lists cloned,
		// [Serializable] classes copied by value; other classes (delegates, dictionaries...) are not serialized.
		static object CloneValue (Type type, object v, Dictionary<object, object> map, int depth)
		{
			if (typeof(Object).IsAssignableFrom (type)) {
				object m;
				return v != null && map.TryGetValue (v, out m) ? m : v;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return v;
			if (type.IsValueType) return v;
			// A null array, list or [Serializable] class field stays null in the clone here,
			// whereas Unity's serializer gives the clone an empty array or list, or a fresh
			// instance of the class.
			if (v == null) return typeof(Delegate).IsAssignableFrom (type) ? Skip : null;
			if (type.IsArray && type.GetArrayRank () == 1) {
				Type et = type.GetElementType ();
				Array a = (Array)v;
				Array res = Array.CreateInstance (et, a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e = CloneValue (et, a.GetValue (i), map, depth + 1);
					if (e != Skip) res.SetValue (e, i);
				}
				return res;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof(List<>)) {
				Type et = type.GetGenericArguments ()[0];
				IList res = (IList)Activator.CreateInstance (type);
				foreach (object e in (IList)v) {
					object ce = CloneValue (et, e, map, depth + 1);
					res.Add (ce == Skip ? null : ce);
				}
				return res;
			}
			if (type.IsClass && type.IsDefined (typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom (type) && depth < 7) {
				object res = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance (v.GetType (), true) : RuntimeHelpers.GetUninitializedObject (v.GetType ());
				CopyFields (v, res, map, depth + 1);
				return res;
			}
			return Skip;
		}
	}
}
