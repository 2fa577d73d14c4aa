// The console host: does the engine's part for the game's scripts. It builds the scenes, runs
// frames and delivers the taps and contacts typed on standard input, one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		// Stops at end of input or on quit; any other line, even an unknown command, keeps the
		// loop going.
		while ((line = Console.ReadLine()) != null && Execute(line)) { }
	}

	/// <summary>Launches the game: registers the scenes and loads scene 0.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.Reset();
		Engine.Load(0);
		Engine.Frame();
	}

	/// <summary>Runs the frame an input arrives in; after a load, the new scene's first frame too.</summary>
	static void Advance()
	{
		int loads = Engine.Loads;
		Engine.Frame();
		// Comparing the load count rather than the scene index also catches a reload of the same
		// scene, such as a restart.
		if (Engine.Loads != loads) Engine.Frame();
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Execute(string line)
	{
		string[] words = Words(line);
		// Blank lines and lines starting with # are skipped, so a command script can hold notes.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0])
		{
			case "quit": return false;
			case "load": Engine.Load(int.Parse(arg)); Engine.Frame(); break;
			// Seconds are rounded to whole frames, so a wait shorter than half a frame runs none.
			case "wait": for (int i = (int)Math.Round(Number(arg) / Engine.FrameTime); i > 0; i--) Engine.Frame(); break;
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0, 0); break;
			case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + p.Value); break;
			case "show":
				if (arg == null) Console.WriteLine("scene " + Engine.LoadedLevel + (RenderSettings.fog ? ", fog" : "") + ": " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
				else Show(arg);
				break;
			case "tap":
				// Too few words fall through to the usage line instead of failing on a missing
				// index.
				if (words.Length < 3) goto default;
				Tap(words[1], words[2], words.Length > 3 ? words[3] : null);
				Advance();
				break;
			case "enter":
			case "exit":
			case "hit":
				if (words.Length < 3) goto default;
				Contact(words[0], words[1], words[2]);
				Advance();
				break;
			default:
				Console.WriteLine("commands: load N | tap OBJECT METHOD [ARG] | enter|exit|hit OBJECT OTHER | tilt X | wait SECONDS | show [OBJECT] | prefs | quit");
				break;
		}
		return true;
	}

	/// <summary>Splits a command into words, keeping an object's name that holds spaces ("Main Camera") as one.</summary>
	static string[] Words(string line)
	{
		// A null separator list splits on any whitespace.
		List<string> words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();
		for (int i = 1; i < words.Count; i++)
		{
			// The longest run is tried first, so the widest existing name wins. Word 0, the
			// command, is never joined, and a single word stays as it is.
			for (int n = words.Count - i; n > 1; n--)
			{
				string name = string.Join(" ", words.GetRange(i, n));
				// Any object matches, active or not. For example, "tap Main Camera changeCamera"
				// gives three words.
				if (Engine.Objects.Any(o => o.name == name)) { words.RemoveRange(i, n); words.Insert(i, name); break; }
			}
		}
		return words.ToArray();
	}

	/// <summary>
	/// Invariant culture, so "0.6" parses the same under any locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Active(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	static void Tap(string name, string method, string arg)
	{
		GameObject go = Active(name);
		if (go == null) return;
		// Components are tried in the order they were added. The first one with a public
		// UnityEvent<string> field or a public method of that name wins.
		foreach (Component c in go.Components)
		{
			FieldInfo field = c.GetType().GetField(method);
			if (field != null && field.GetValue(c) is UnityEvent<string> e)
			{
				Engine.Guard(name + "." + method, () => e.Invoke(arg));
				return;
			}
			// Only an overload with the right arity is picked: none without an argument, one
			// parameter with one.
			MethodInfo m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			object[] args = arg == null ? new object[0] : new[] { Argument(m.GetParameters()[0].ParameterType, arg) };
			Engine.Guard(c.GetType().Name + "." + method, () => m.Invoke(c, args));
			return;
		}
		Console.WriteLine(name + " has no method " + method);
	}

	static object Argument(Type type, string arg)
	{
		if (type == typeof(int)) return int.Parse(arg);
		if (type == typeof(float)) return Number(arg);
		if (type == typeof(GameObject)) return Active(arg);
		// Any other parameter type receives the word as typed.
		return arg;
	}

	static void Contact(string kind, string name, string otherName)
	{
		// The first object receives the message. The second must be active and carry a Collider,
		// which is what the message passes.
		GameObject go = Active(name), other = Active(otherName);
		if (go == null || other == null) return;
		Collider c = other.GetComponent<Collider>();
		if (c == null) { Console.WriteLine(otherName + " has no collider"); return; }
		if (kind == "hit") Engine.Send(go, "OnCollisionEnter", new Collision { collider = c });
		else Engine.Send(go, kind == "enter" ? "OnTriggerEnter" : "OnTriggerExit", c);
	}

	static void Show(string name)
	{
		// Unlike tap and contact, show also finds an inactive object.
		GameObject go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null) { Console.WriteLine("no object " + name); return; }
		Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", tag " + go.tag + ", position " + go.transform.position + ", rotation " + go.transform.rotation.eulerAngles);
		foreach (Component c in go.Components)
		{
			string state = State(c);
			if (state != null) Console.WriteLine("  " + c.GetType().Name + ": " + state);
		}
	}

	/// <summary>
	/// Returns null for components with nothing to report, and Show leaves those out.
	/// </summary>
	static string State(Component c)
	{
		if (c is Text t) return "\"" + t.text + "\"";
		if (c is Image i) return "fill " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) + ", sprite " + (i.sprite == null ? "none" : i.sprite.name);
		if (c is AudioSource a) return (a.isPlaying ? "playing" : a.isPaused ? "paused" : "stopped") + (a.mute ? ", muted" : "") + ", volume " + a.volume + ", last one-shot " + (a.lastOneShot == null ? "none" : a.lastOneShot.name);
		if (c is Rigidbody r) return "speed " + r.velocity.magnitude.ToString("0.##", CultureInfo.InvariantCulture) + ", drag " + r.drag + ", mass " + r.mass + (r.isKinematic ? ", kinematic" : "");
		if (c is EVP.VehicleCameraController v) return "target " + (v.target == null ? "none" : v.target.gameObject.name) + ", height " + v.smoothFollowSettings.height + ", distance " + v.smoothFollowSettings.distance;
		if (c is DigitalRuby.RainMaker.RainScript rain) return "rain " + rain.RainIntensity.ToString("0.##", CultureInfo.InvariantCulture);
		if (c is Renderer ren) return "texture offset " + ren.material.mainTextureOffset;
		if (c is Animation anim) return "clip " + (anim.playing ?? "none");
		return null;
	}
}
