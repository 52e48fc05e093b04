// The engine stand-in's own hook for the host program (not a Unity name): it builds scenes, steps the
// player loop at a fixed 60 frames a second, passes on the player's input and the robot's contacts, and
// lists what the screen shows. Unity's player loop order is kept: Start, FixedUpdate (0.02 s steps),
// Update, Invoke, coroutines, WaitForEndOfFrame, then the frame's Destroy calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string prefsFile = "playerprefs.txt";
		/// <summary>Every line printed (Debug.Log, the stand-ins' reports, errors), in order.</summary>
		public static List<string> log = new List<string>();
		/// <summary>Exceptions and errors raised in the scripts' callbacks, as Unity's console would show them.</summary>
		public static List<string> errors = new List<string>();
		public static bool echo = true;
		public static int frameCount;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static int loading;
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Stack<string> building = new Stack<string>();
		static float fixedTime;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
			internal float repeat;
		}

		/// <summary>Forgets every object, scene, timer and input, and reads PlayerPrefs from the given file.</summary>
		public static void reset(string playerPrefsFile)
		{
			objects.Clear();
			scenes.Clear();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			log.Clear();
			errors.Clear();
			loading = 0;
			frameCount = 0;
			fixedTime = 0f;
			Time.scaled = Time.unscaled = 0f;
			Time.timeScale = 1f;
			Input.held.Clear();
			Input.pressed.Clear();
			Input.released.Clear();
			Input.axes.Clear();
			Input.joysticks = new string[0];
			Random.generator = new System.Random(0);
			prefsFile = playerPrefsFile;
			PlayerPrefs.forget();
			RemoteSettings.forgetSubscribers();
			ServiceHost.reset();
		}

		public static void registerScene(string sceneName, Action build) { scenes[sceneName] = build; }

		/// <summary>Builds a scene as loading it would: its objects wake (Awake, OnEnable) once all are built.</summary>
		public static void load(string sceneName, Action build)
		{
			loading++;
			building.Push(sceneName);
			try { build(); }
			finally
			{
				building.Pop();
				loading--;
			}
			awaken();
		}

		/// <summary>Takes an object out of the scene, as a prefab asset: it wakes and updates no more.</summary>
		public static void makePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform) makePrefab(child.gameObject);
		}

		public static GameObject find(string name) { return objects.Find(g => g.objectName == name); }

		/// <summary>Whether the object is active in the hierarchy (in play).</summary>
		public static bool active(GameObject g) { return g.activeInHierarchy; }

		/// <summary>The objects of every loaded scene, in the order they were made.</summary>
		public static List<GameObject> all() { return new List<GameObject>(objects); }

		public static List<Component> components(GameObject g) { return new List<Component>(g.components); }

		public static void key(KeyCode key, bool down) { Input.set("key " + key, down); }

		public static void button(string name, bool down) { Input.set("button " + name, down); }

		public static void axis(string name, float value) { Input.axes[name] = value; }

		public static void joysticks(params string[] names) { Input.joysticks = names; }

		public static void remoteSettingsUpdated() { RemoteSettings.raise(); }

		/// <summary>The contact physics would report between two objects: OnTriggerEnter or OnCollisionEnter
		/// on each with the other's collider. Disabled colliders and inactive objects report nothing.</summary>
		public static void touch(GameObject a, GameObject b, bool trigger)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return;
			if (trigger)
			{
				message(a, "OnTriggerEnter", cb);
				message(b, "OnTriggerEnter", ca);
			}
			else
			{
				message(a, "OnCollisionEnter", new Collision { collider = cb, contacts = new[] { new ContactPoint { point = b.transform.position } } });
				message(b, "OnCollisionEnter", new Collision { collider = ca, contacts = new[] { new ContactPoint { point = a.transform.position } } });
			}
		}

		/// <summary>The robot leaving a trigger it touched: OnTriggerExit on each with the other's collider.</summary>
		public static void leave(GameObject a, GameObject b)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null || !a.activeInHierarchy || !b.activeInHierarchy) return;
			message(a, "OnTriggerExit", cb);
			message(b, "OnTriggerExit", ca);
		}

		/// <summary>The texts on screen: every enabled Text on an active object, as "object: text".</summary>
		public static List<string> screen()
		{
			var shown = new List<string>();
			foreach (GameObject g in objects)
			{
				Text t = g.GetComponent<Text>();
				if (t != null && t.enabled && g.activeInHierarchy && !string.IsNullOrEmpty(t.text) && !hiddenByClip(g.transform)) shown.Add(g.objectName + ": " + t.text);
			}
			return shown;
		}

		// A hide clip ("hide", "hidePause", "hidden" ...) leaves its object and children off screen
		// until a show clip plays or the object is switched off, though the object stays active.
		static bool hiddenByClip(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				Animator a = t.GetComponent<Animator>();
				if (a != null && a.state.StartsWith("hid")) return true;
			}
			return false;
		}

		public static void wait(float seconds) { step((int)Math.Round(seconds * 60f)); }

		public static void step(int frames)
		{
			for (int f = 0; f < frames; f++) frame();
		}

		static void frame()
		{
			frameCount++;
			Time.unscaled += Time.frame;
			Time.scaled += Time.deltaTime;
			foreach (MonoBehaviour m in running(false))
			{
				if (!m.started && m.onEnabled)
				{
					m.started = true;
					call(m, "Start", null, false);
				}
			}
			fixedTime += Time.frame * Time.timeScale;
			while (fixedTime >= Time.fixedStep)
			{
				fixedTime -= Time.fixedStep;
				Time.inFixedUpdate = true;
				foreach (MonoBehaviour m in running(true)) if (m.onEnabled) call(m, "FixedUpdate", null, false);
				Time.inFixedUpdate = false;
			}
			foreach (MonoBehaviour m in running(true)) if (m.onEnabled) call(m, "Update", null, false);
			foreach (Invocation i in invokes.ToArray())
			{
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				call(i.owner, i.method, null, false);
			}
			resume(false);
			resume(true);
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
			{
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				destroyNow(d.Key);
			}
			PlayerPrefs.save();
			Input.pressed.Clear();
			Input.released.Clear();
		}

		static List<MonoBehaviour> running(bool started)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components)
				{
					if (c is MonoBehaviour m && m.onEnabled && m.started == started) list.Add(m);
				}
			}
			return list;
		}

		internal static void register(GameObject g)
		{
			g.scene = building.Count > 0 ? building.Peek() : null;
			objects.Add(g);
		}

		// Waking objects: Awake on the first activation, OnEnable whenever an enabled script becomes active.
		internal static void awaken()
		{
			if (loading > 0) return;
			for (int i = 0; i < objects.Count; i++)
			{
				if (objects[i].activeInHierarchy) wakeObject(objects[i]);
			}
		}

		static void wakeObject(GameObject g)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour m) wake(m);
			}
		}

		internal static void wake(MonoBehaviour m)
		{
			if (m.destroyed || !m.gameObject.activeInHierarchy) return;
			if (!m.awoken)
			{
				m.awoken = true;
				call(m, "Awake", null, false);
			}
			if (m.enabled && !m.onEnabled && m.gameObject.activeInHierarchy)
			{
				m.onEnabled = true;
				call(m, "OnEnable", null, false);
			}
		}

		static void sleep(MonoBehaviour m)
		{
			if (!m.onEnabled) return;
			m.onEnabled = false;
			call(m, "OnDisable", null, false);
		}

		internal static void activationChanged(GameObject g, bool active)
		{
			if (loading > 0 || !objects.Contains(g)) return;
			if (active) wakeObject(g);
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour m && !active)
				{
					sleep(m);
					stopCoroutines(m, null);
				}
				// An Animator switched off goes back to its default state, as Unity's does.
				if (c is Animator a && !active) a.state = "";
			}
			foreach (Transform child in g.transform)
			{
				if (child.gameObject.activeSelfValue) activationChanged(child.gameObject, active);
			}
		}

		internal static void enabledChanged(MonoBehaviour m)
		{
			if (loading > 0 || !m.awoken) return;
			if (m.enabled) wake(m); else sleep(m);
		}

		internal static void destroyLater(Object o, float t)
		{
			if ((object)o != null) doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		static void destroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) activationChanged(g, false);
				foreach (Transform child in g.transform) destroyNow(child.gameObject);
				foreach (Component c in g.components) c.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Transform t)
			{
				destroyNow(t.gameObject);
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour m)
				{
					sleep(m);
					stopCoroutines(m, null);
				}
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		// Calling the scripts: by name, as Unity does, on private and public methods alike.
		static MethodInfo method(Type type, string name, object arg, bool withArg)
		{
			string key = type.FullName + " " + name + " " + (withArg ? (arg == null ? "null" : arg.GetType().FullName) : "");
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			MethodInfo none = null, one = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name) continue;
					ParameterInfo[] p = mi.GetParameters();
					if (p.Length == 0 && none == null) none = mi;
					if (p.Length == 1 && one == null && withArg && (arg == null ? !p[0].ParameterType.IsValueType : convertible(arg, p[0].ParameterType))) one = mi;
				}
			}
			return methods[key] = one ?? none;
		}

		static bool convertible(object arg, Type to)
		{
			return to.IsInstanceOfType(arg) || (arg is IConvertible && to.IsPrimitive && to != typeof(bool) && !(arg is string));
		}

		static bool call(MonoBehaviour m, string name, object arg, bool withArg)
		{
			MethodInfo mi = method(m.GetType(), name, arg, withArg);
			if (mi == null) return false;
			Type want = mi.GetParameters().Length == 0 ? null : mi.GetParameters()[0].ParameterType;
			object[] args = want == null ? null : new[] { arg == null || want.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, want) };
			try
			{
				if (mi.Invoke(m, args) is IEnumerator e) startCoroutine(m, e);
			}
			catch (TargetInvocationException ex)
			{
				exception(ex.InnerException);
			}
			return true;
		}

		static void message(GameObject g, string name, object arg)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (c is MonoBehaviour m && !m.destroyed) call(m, name, arg, true);
			}
		}

		internal static void sendMessage(GameObject g, string name, object arg, bool withArg)
		{
			bool received = false;
			if (g.activeInHierarchy)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (c is MonoBehaviour m && !m.destroyed && method(m.GetType(), name, arg, withArg) != null)
					{
						received = true;
						call(m, name, arg, withArg);
					}
				}
			}
			if (!received) error("SendMessage " + name + " has no receiver!");
		}

		// Coroutines: run to their first yield at once, then resumed by the player loop.
		internal static Coroutine startCoroutine(MonoBehaviour m, IEnumerator routine)
		{
			if (!m.gameObject.activeInHierarchy)
			{
				error("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = m, root = routine };
			c.stack.Push(routine);
			routines.Add(c);
			advance(c);
			return c;
		}

		internal static void stopCoroutines(MonoBehaviour m, IEnumerator routine)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.owner == m && (routine == null || c.root == routine)) finish(c);
			}
		}

		static void finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
		}

		static void advance(Coroutine c)
		{
			try
			{
				while (!c.done)
				{
					IEnumerator top = c.stack.Peek();
					if (!top.MoveNext())
					{
						c.stack.Pop();
						if (c.stack.Count == 0) finish(c);
						continue;
					}
					if (top.Current is IEnumerator nested)
					{
						c.stack.Push(nested);
						continue;
					}
					c.waitFor = top.Current;
					c.since = top.Current is WaitForSecondsRealtime ? Time.unscaled : Time.time;
					c.frame = frameCount;
					return;
				}
			}
			catch (Exception ex)
			{
				finish(c);
				exception(ex);
			}
		}

		static void resume(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				{
					finish(c);
					continue;
				}
				if ((c.waitFor is WaitForEndOfFrame) != endOfFrame) continue;
				object w = c.waitFor;
				bool ready = w is WaitForSeconds s ? Time.time - c.since >= s.seconds
					: w is WaitForSecondsRealtime r ? Time.unscaled - c.since >= r.seconds
					: w is Coroutine other ? other.done
					: true;
				if (ready && (endOfFrame || c.frame < frameCount)) advance(c);
			}
		}

		internal static void print(string line)
		{
			log.Add(line);
			if (echo) Console.WriteLine(line);
		}

		internal static void error(string message)
		{
			errors.Add(message);
			print(message);
		}

		static void exception(Exception ex)
		{
			error(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace);
		}
	}
}
