// Stand-in for UnityEngine.Object (Unity is not here): names, Unity's null rules for destroyed
// objects, Destroy at the end of the frame or after a delay, Instantiate copying a hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52 }

	public class Object
	{
		[NonSerialized] internal string objectName = "";
		[NonSerialized] internal bool destroyed;
		public HideFlags hideFlags;

		public string name
		{
			get { return this is Component c && (object)c.gameObject != null ? c.gameObject.objectName : objectName; }
			set { if (this is Component c && (object)c.gameObject != null) c.gameObject.objectName = value; else objectName = value; }
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { EngineHost.destroyLater(obj, t); }

		/// <summary>Copies the original with its children and components; references inside the copied
		/// hierarchy point at the copies, as in Unity. The copy wakes up once it is whole.</summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			EngineHost.loading++;
			try
			{
				copy = cloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component) copyFields(pair.Key, pair.Value, map);
				}
				copy.transform.SetParent(parent, false);
			}
			finally { EngineHost.loading--; }
			EngineHost.awaken();
			return (T)map[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			// Every cloned object gets the "(Clone)" suffix here, children included; Unity adds it
			// only to the root it instantiates.
			var go = new GameObject(source.objectName + "(Clone)");
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			foreach (Component c in source.components)
			{
				map[c] = c is Transform && !(c is RectTransform) ? go.transform : go.addComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				cloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			}
			return go;
		}

		static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(Object); type = type.BaseType)
			{
				// Private fields are copied too unless marked NonSerialized, and only arrays of
				// Objects are remapped, so a List<T> is shared by original and copy; Unity copies
				// only serialized fields and remaps references inside lists as well.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					f.SetValue(to, remap(f.GetValue(from), map));
				}
			}
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out Object copy)) return copy;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(remap(n.GetValue(i), map), i);
				return n;
			}
			return value;
		}

		static bool alive(Object o) { return (object)o != null && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (!alive(a) || !alive(b)) return !alive(a) && !alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return alive(o); }

		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			return other is Object o && this == o;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}
}
