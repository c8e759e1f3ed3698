using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What a player does and sees: taps an object by name, swipes, presses Escape, waits; the screen
/// is the scene, its visible texts, what can be tapped, money, level, sound and the camera's x.
/// </summary>
public static class Player
{
	public const float Frame = 1f / 30f;

	/// <summary>A first start: the scene table, then the first scene, run until it settles.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Start(Scenes.First);
		Wait(2f);
	}

	public static void Wait(float seconds) => Engine.Run(seconds, Frame);

	/// <summary>The pickable object with that name ("parent/child" names a child), or null.</summary>
	public static GameObject Find(string name)
	{
		var parts = name.Split('/');
		return Engine.Objects.FirstOrDefault(o => o.name == parts[parts.Length - 1] && EasyTouch.CanPick(o)
			&& (parts.Length == 1 || (o.transform.parent != null && o.transform.parent.gameObject.name == parts[0])));
	}

	/// <summary>Taps an object: the finger goes down, a frame passes, it lifts, and a second passes.</summary>
	public static bool Tap(string name)
	{
		var go = Find(name);
		if (go == null) return false;
		EasyTouch.TouchStart(go);
		Engine.Step(Frame);
		EasyTouch.TouchUp(go);
		Wait(1f);
		return true;
	}

	/// <summary>A finger crosses the screen's middle to the left or right over a few frames.</summary>
	public static void Swipe(bool left)
	{
		float y = UnityEngine.Screen.height / 2f, from = UnityEngine.Screen.width * (left ? 0.8f : 0.2f), to = UnityEngine.Screen.width * (left ? 0.2f : 0.8f);
		var dir = left ? EasyTouch.SwipeDirection.Left : EasyTouch.SwipeDirection.Right;
		EasyTouch.TouchStart(null, new Vector2(from, y));
		EasyTouch.SwipeStep(new Vector2(from, y), dir, 0);
		for (int i = 1; i <= 5; i++)
		{
			Engine.Step(Frame);
			EasyTouch.SwipeStep(new Vector2(from + (to - from) * i / 5f, y), dir, 1);
		}
		EasyTouch.SwipeStep(new Vector2(to, y), dir, 2);
		EasyTouch.TouchUp(null, new Vector2(to, y));
		Wait(1f);
	}

	public static void Escape()
	{
		Engine.PressKey(KeyCode.Escape);
		Wait(1f);
	}

	/// <summary>The visible texts, as name: text.</summary>
	public static List<string> Texts() => Engine.Objects.Where(o => o.activeInHierarchy)
		.SelectMany(o => o.GetComponents<TextMesh>().Where(t => !string.IsNullOrEmpty(t.text)).Select(t => o.name + ": " + t.text.Replace("\n", " ")))
		.ToList();

	public static List<string> Tappable() => Engine.Objects.Where(EasyTouch.CanPick).Select(o => o.name).Distinct().ToList();

	public static string Look() =>
		"scene: " + Engine.CurrentScene + "\n" +
		"money: " + Common.money + "  level: " + Common.level + " " + Common.str_level +
		"  sound: " + (ControlSound.soundOff ? "off" : "on") + "  camera x: " + Camera.main.transform.position.x.ToString("0.0") + "\n" +
		"texts: " + string.Join(" | ", Texts()) + "\n" +
		"tap: " + string.Join(" ", Tappable());

	/// <summary>Runs one typed command and returns what the player sees, or null for quit.</summary>
	public static string Command(string line)
	{
		var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return Look();
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0].ToLowerInvariant())
		{
			case "tap": return Tap(arg) ? Look() : "nothing named '" + arg + "' can be tapped";
			case "swipe":
				if (arg != "left" && arg != "right") return "swipe left or swipe right";
				Swipe(arg == "left");
				return Look();
			case "escape": Escape(); return Look();
			case "wait":
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) || s < 0)
					return "wait takes a number of seconds";
				Wait(s);
				return Look();
			case "look": return Look();
			case "quit": return null;
			default: return "commands: tap NAME, swipe left|right, escape, wait SECONDS, look, quit";
		}
	}
}
