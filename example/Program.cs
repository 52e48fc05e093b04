using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The start: builds the game's scenes, runs the player loop at 60 frames a second and reads the
/// player's input from standard input, one line each (see README). Prints what the game logs.
/// </summary>
public static class program
{
	public static void Main(string[] args)
	{
		scene.start(args.Length > 0 ? args[0] : "playerprefs.txt");
		// The platform the game is built for: "pc" (the scene's) or "mobile".
		if (args.Length > 1) EngineHost.find("ui").GetComponent<cbSystemManager>().current_platform = args[1];
		EngineHost.step(1);
		// The remote settings arrive once the game has started (Ads listens from its Start), as the service would send them.
		EngineHost.remoteSettingsUpdated();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!run(line.Trim())) break;
		}
	}

	/// <summary>One line of input; false on quit.</summary>
	public static bool run(string line)
	{
		string[] w = words(line);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0])
		{
			case "quit":
				return false;
			case "wait":
				EngineHost.wait(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "show":
				foreach (string t in EngineHost.screen()) Console.WriteLine("  | " + t);
				break;
			case "click":
				try { click(w[1], w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null); }
				catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException || e is IndexOutOfRangeException) { Console.WriteLine("could not read the argument: " + line); }
				break;
			case "key":
				EngineHost.key((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w[2] == "down");
				break;
			case "button":
				EngineHost.button(w[1], w[2] == "down");
				break;
			case "axis":
				EngineHost.axis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "slide":
				EngineHost.find(w[1]).GetComponent<UnityEngine.UI.Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
				break;
			case "touch":
				touch(w[1]);
				break;
			case "joystick":
				EngineHost.joysticks(w.Length > 1 ? new[] { string.Join(" ", w, 1, w.Length - 1) } : new string[0]);
				break;
			case "grant":
				if (w[1] == "notifications") ServiceHost.notificationsAllowed = true;
				else ServiceHost.granted.Add((AN_Permission)Enum.Parse(typeof(AN_Permission), w[1]));
				break;
			case "rate":
				ServiceHost.answerRatePopup((AndroidDialogResult)Enum.Parse(typeof(AndroidDialogResult), w[1]));
				break;
			case "app":
				app(w[1], w.Length > 2 ? (object)bool.Parse(w[2]) : null);
				break;
			case "leave":
				leave(w[1]);
				break;
			case "hit":
				hit(w[1]);
				break;
			default:
				Console.WriteLine("unknown input: " + line);
				break;
		}
		EngineHost.step(1);
		return true;
	}

	// The line's words; a name with spaces is written in quotes ("level 4").
	static string[] words(string line)
	{
		var w = new List<string>();
		string[] parts = line.Split('"');
		for (int i = 0; i < parts.Length; i++)
		{
			if (i % 2 == 1) w.Add(parts[i]);
			else w.AddRange(parts[i].Split(' ', StringSplitOptions.RemoveEmptyEntries));
		}
		return w.ToArray();
	}

	/// <summary>What the engine tells every script of the app (OnApplicationFocus false, OnApplicationDidBecomeActive ...).</summary>
	public static void app(string message, object arg)
	{
		foreach (GameObject g in EngineHost.all())
		{
			if (EngineHost.components(g).Exists(c => c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
			{
				if (arg == null) g.SendMessage(message); else g.SendMessage(message, arg);
			}
		}
	}

	/// <summary>What a button does: SendMessage on the object, the argument read as the receiver's parameter type.</summary>
	public static void click(string objectName, string method, string arg)
	{
		if (Array.IndexOf(storeAnswers, method) >= 0) { Console.WriteLine(method + ": a purchase goes through the store (Purchaser's BuyConsumable / BuyNonConsumable)"); return; }
		GameObject g = EngineHost.find(objectName);
		if (g == null) { Console.WriteLine("no object " + objectName); return; }
		if (arg == null) { g.SendMessage(method); return; }
		object value = arg;
		foreach (Component c in EngineHost.components(g))
		{
			foreach (MethodInfo m in c.GetType().GetMethods())
			{
				if (m.Name != method || m.GetParameters().Length != 1) continue;
				Type t = m.GetParameters()[0].ParameterType;
				if (t == typeof(PointerEventData)) value = pointer(method, vector(arg));
				else if (t != typeof(string)) value = Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
			}
		}
		g.SendMessage(method, value);
	}

	// What Purchaser.ProcessPurchase sends once the store says a product was paid for: no button calls them.
	static readonly string[] storeAnswers = { "buyCoins", "robotBought", "removeAds", "enableCoinDoubler", "unlockAll" };

	// Where the finger went down: the press that began the drag (startDrag, the scene's begin-drag
	// trigger); a later drag event is at the finger's position with that press position.
	static Vector2 press;

	static PointerEventData pointer(string method, Vector2 at)
	{
		if (method == "startDrag") press = at;
		return new PointerEventData(EventSystem.current) { pressPosition = press, position = at };
	}

	static Vector2 vector(string xy)
	{
		string[] p = xy.Split(',');
		return new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture));
	}

	/// <summary>The robot touches the object: a collision for the solid things, a trigger contact otherwise.</summary>
	public static void touch(string objectName)
	{
		GameObject g = thing(objectName);
		if (g == null) { Console.WriteLine("no object " + objectName); return; }
		EngineHost.touch(EngineHost.find("char"), g, !solid.Contains(g.tag));
	}

	/// <summary>The robot leaves a trigger zone it touched (a tutorial help zone).</summary>
	public static void leave(string objectName)
	{
		GameObject g = thing(objectName);
		if (g == null) { Console.WriteLine("no object " + objectName); return; }
		EngineHost.leave(EngineHost.find("char"), g);
	}

	/// <summary>The robot's last fired shot hits the object: a trigger contact for targets, a collision otherwise.</summary>
	public static void hit(string objectName)
	{
		GameObject g = thing(objectName);
		if (g == null) { Console.WriteLine("no object " + objectName); return; }
		charController c = EngineHost.find("char").GetComponent<charController>();
		if (!EngineHost.active(c.lasers[c.lid])) { Console.WriteLine("no shot in flight"); return; }
		EngineHost.touch(c.lasers[c.lid], g, g.tag == "target");
	}

	// The object of that name the robot can meet: one in play (every level has its "coin 1"), else any.
	static GameObject thing(string name)
	{
		return EngineHost.all().Find(g => g.name == name && EngineHost.active(g)) ?? EngineHost.find(name);
	}

	// The tags charController.OnCollisionEnter handles: the solid things the robot collides with
	// rather than passing through ("death" is handled as both; a touch of it is a collision).
	static readonly string[] solid = { "enemy", "bat", "spin", "bullet", "crate", "vaas", "vat", "plank", "enemy_projectile", "ground", "moving_platform", "death" };
}
