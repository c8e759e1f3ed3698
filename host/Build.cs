using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Lays out scene objects as the editor would have: script objects, the inspector fields wired
/// between them, and a blank placeholder for every other field the scripts serialize.
/// </summary>
public static class Build
{
	static readonly Assembly game = typeof(Common).Assembly;

	public static GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent) go.transform.parent = parent;
		return go;
	}

	/// <summary>An object carrying one of the game's scripts.</summary>
	public static T Script<T>(string name, Transform parent = null) where T : Component, new() =>
		Obj(name, parent).AddComponent<T>();

	/// <summary>A blank object as a placeholder: a renderer, text, sprite and animator, no art, and a collider unless it is not tapped.</summary>
	public static GameObject Blank(string name, Transform parent = null, bool tappable = true)
	{
		var go = Obj(name, parent);
		if (tappable) go.AddComponent<BoxCollider2D>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<TextMesh>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>();
		return go;
	}

	/// <summary>Blank placeholders named prefix0, prefix1, ... under a parent.</summary>
	public static List<GameObject> Blanks(string prefix, int count, Transform parent) =>
		Enumerable.Range(0, count).Select(i => Blank(prefix + i, parent)).ToList();

	/// <summary>
	/// Fills every serialized field of the scene's game scripts that is still empty: a game script
	/// with the scene's object that carries it, any other object or component with a blank child
	/// named after the field, an asset with a blank one, a string with "" and a list with an empty one.
	/// </summary>
	public static void FillAll()
	{
		var scripts = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.GetType().Assembly == game).ToList();
		foreach (var s in scripts) Fill(s);
	}

	static void Fill(MonoBehaviour s)
	{
		for (var t = s.GetType(); t != null && t.Assembly == game; t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				var v = f.GetValue(s);
				var type = f.FieldType;
				if (type == typeof(string)) { if (v == null) f.SetValue(s, string.Empty); }
				else if (typeof(UnityEngine.Object).IsAssignableFrom(type)) { if (!(v as UnityEngine.Object)) f.SetValue(s, Make(type, f.Name, s.transform)); }
				else if (v == null && type.IsArray && Serializable(type.GetElementType())) f.SetValue(s, Array.CreateInstance(type.GetElementType(), 0));
				else if (v == null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Serializable(type.GetGenericArguments()[0]))
					f.SetValue(s, Activator.CreateInstance(type));
			}
	}

	static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)
		|| t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color);

	static UnityEngine.Object Make(Type type, string name, Transform parent)
	{
		if (type == typeof(GameObject)) return Blank(name, parent);
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (type.Assembly == game)
				return Engine.Objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);
			var go = Blank(name, parent);
			return go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? go.AddComponent(type.IsAbstract ? typeof(MeshRenderer) : type);
		}
		if (type == typeof(Texture2D)) return new Texture2D(8, 8) { name = name };
		return (UnityEngine.Object)Activator.CreateInstance(type);
	}
}
