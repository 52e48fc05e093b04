using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the editor's scene would have filled in and this host does not build by hand, in one place:
/// a reference to the scene's only component of a type (or to the object named like the field) is
/// wired to it; widgets and art get blank placeholders, children of their owner so that they show
/// and hide with it; strings are empty and arrays get placeholderCount blank entries, as a designer
/// would have sized them.
/// </summary>
public static class placeholders
{
	public const int placeholderCount = 24;
	// The arrays the game indexes past placeholderCount, by owner type and field, with their length.
	public static readonly Dictionary<string, int> lengths = new Dictionary<string, int> { { "soundManager.audioLib", 41 } };
	// The parts every blank object carries, so that GetComponent finds what the scripts ask of it.
	static Type[] kit = { typeof(Animator), typeof(Animation), typeof(ParticleSystem), typeof(UnityEngine.UI.Image), typeof(TrailRenderer), typeof(MeshFilter), typeof(MeshCollider), typeof(BoxCollider), typeof(SphereCollider), typeof(Rigidbody), typeof(CanvasGroup) };

	public static GameObject blank(string name, Transform parent)
	{
		var g = new GameObject(name);
		g.AddComponent<RectTransform>();
		foreach (Type t in kit) add(g, t);
		if (parent != null) g.transform.SetParent(parent, false);
		return g;
	}

	static Component add(GameObject g, Type t)
	{
		return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
	}

	/// <summary>Fills what is left unset on every game component built so far.</summary>
	public static void fill()
	{
		foreach (GameObject g in EngineHost.all())
		{
			foreach (Component c in EngineHost.components(g))
			{
				if (isGame(c.GetType())) fill((MonoBehaviour)c);
			}
		}
	}

	static void fill(MonoBehaviour owner)
	{
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			Type t = f.FieldType;
			object value = f.GetValue(owner);
			if (t == typeof(string))
			{
				if (value == null) f.SetValue(owner, "");
			}
			else if (t.IsArray)
			{
				if (value == null) f.SetValue(owner, array(owner, f.Name, t.GetElementType()));
			}
			else if (typeof(UnityEngine.Object).IsAssignableFrom(t) && (UnityEngine.Object)value == null)
			{
				f.SetValue(owner, one(owner, f.Name, t));
			}
		}
	}

	/// <summary>Fills the named fields of an owner with placeholders under the given parent: the screen
	/// or popup of the editor's scene that shows them, so that they show and hide with it.</summary>
	public static void under(GameObject parent, MonoBehaviour owner, params string[] fields)
	{
		foreach (string name in fields)
		{
			FieldInfo f = owner.GetType().GetField(name);
			Type t = f.FieldType;
			f.SetValue(owner, t.IsArray ? array(owner, name, t.GetElementType(), parent.transform) : make(owner, name, t, parent.transform));
		}
	}

	static Array array(MonoBehaviour owner, string name, Type element, Transform parent = null)
	{
		if (isGame(element)) return Array.CreateInstance(element, 0);
		Array a = Array.CreateInstance(element, lengths.TryGetValue(owner.GetType().Name + "." + name, out int n) ? n : placeholderCount);
		for (int i = 0; i < a.Length; i++)
		{
			if (element == typeof(string)) a.SetValue("", i);
			else if (typeof(UnityEngine.Object).IsAssignableFrom(element)) a.SetValue(make(owner, name + "[" + i + "]", element, parent), i);
		}
		return a;
	}

	static object one(MonoBehaviour owner, string name, Type t)
	{
		if (isGame(t))
		{
			List<Component> found = all(t);
			return found.Count == 1 ? found[0] : null;
		}
		if (t == typeof(GameObject))
		{
			GameObject named = EngineHost.find(name);
			if (named != null) return named;
		}
		return make(owner, name, t);
	}

	static object make(MonoBehaviour owner, string name, Type t, Transform parent = null)
	{
		parent = parent ?? owner.transform;
		if (t == typeof(GameObject)) return blank(owner.GetType().Name + "." + name, parent);
		if (typeof(Component).IsAssignableFrom(t))
		{
			GameObject g = blank(owner.GetType().Name + "." + name, parent);
			if (t == typeof(Transform) || t == typeof(RectTransform)) return g.transform;
			Component c = EngineHost.components(g).Find(x => t.IsInstanceOfType(x));
			return c ?? add(g, t);
		}
		// Blank art: the asset made with its plainest constructor, every argument at its default.
		ConstructorInfo ctor = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)[0];
		return ctor.Invoke(Array.ConvertAll(ctor.GetParameters(), p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null));
	}

	static bool isGame(Type t) { return t.Assembly == typeof(gameController).Assembly; }

	public static List<Component> all(Type t)
	{
		var found = new List<Component>();
		foreach (GameObject g in EngineHost.all())
		{
			found.AddRange(EngineHost.components(g).FindAll(c => t.IsInstanceOfType(c)));
		}
		return found;
	}
}
