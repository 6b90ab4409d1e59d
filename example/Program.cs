/*
 * The engine's part, typed: Main registers the scenes of Scenes.cs, loads MainMenu and runs one
 * command a line from standard input through Run, which tests can call too. Run lets exceptions
 * through; Main prints them and goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands and turns each into calls on the game, whether they come from the console in Main
/// or from a test calling Run directly. Run splits a line into words and dispatches on the first.
/// Commands that name an object resolve it through Nth, which asks Host.FindAll. Show, EngineState
/// and Fmt turn an object's components and fields into short text lines. The static output writer
/// is reassigned by every Run call, so the level-loaded and quit handlers always print to the
/// writer of the latest call.
/// </summary>
public static class Program
{
	static TextWriter output = Console.Out;

	public static int Main(string[] args)
	{
		// Both the default for new threads and the current thread use the invariant culture, so
		// "0.5" parses and vectors print with a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int i = Array.IndexOf(args, "--data");
		// "--data DIR" picks the save folder, and it defaults to "save"; a "--data" given as the
		// last argument has no value and is ignored.
		string data = i >= 0 && i + 1 < args.Length ? args[i + 1] : "save";
		Directory.CreateDirectory(data);
		// The full path is resolved once against the current directory, so later changes of
		// working directory don't move the saves.
		Application.persistentDataPath = Path.GetFullPath(data);
		Scenes.RegisterAll();
		// If loading the first scene already requested quitting, the program ends without reading
		// any input.
		if (!Run("load MainMenu", Console.Out)) return 0;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!Run(line, Console.Out)) break;
			}
			catch (Exception e)
			{
				// A typing mistake in a word; anything else with the place it was thrown from.
				string at = e is CommandError ? null : e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
				// CommandError prints as "error: usage: frames N"; other exceptions print their
				// type, message and the first stack frame, for example "error:
				// NullReferenceException: ... (at ...)".
				Console.Out.WriteLine("error: " + (at == null ? e.Message : e.GetType().Name + ": " + e.Message + " (" + at + ")"));
			}
		}
		// The exit code is 0 both after a quit and at end of input.
		return 0;
	}

	/// <summary>Runs one command line; returns false once the program should end (Application.Quit).</summary>
	public static bool Run(string line, TextWriter output)
	{
		Program.output = output;
		Host.Log = s => Program.output.WriteLine(s);
		// Removing before adding keeps exactly one subscription per handler, however many times
		// Run is called.
		Host.LevelLoaded -= OnLevelLoaded; Host.LevelLoaded += OnLevelLoaded;
		Host.Quitting -= OnQuitting; Host.Quitting += OnQuitting;

		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the empty
		// words that runs of spaces would leave.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing but still report whether a quit is
		// pending.
		if (w.Length == 0 || w[0].StartsWith("#")) return !Host.QuitRequested;
		switch (w[0])
		{
			case "load":
				Application.LoadLevel(w.Length == 2 ? w[1] : throw Usage(w[0]));
				Host.LoadPendingLevel();
				break;
			case "frames":
				// Without N one frame runs; N is truncated, so "frames 2.7" runs 2, and N of 0 or
				// less runs none. The loop stops early once a frame requests quitting.
				for (int n = w.Length > 1 ? (int)Num(w, 1) : 1; n > 0 && !Host.QuitRequested; n--) Host.Frame();
				break;
			case "click":
				Host.Click(Nth(w));
				break;
			case "touch":
				TouchScript.TouchManager.Instance.PressTouch((int)Num(w, 1), new Vector2(Num(w, 2), Num(w, 3)));
				break;
			case "release":
				TouchScript.TouchManager.Instance.ReleaseTouch((int)Num(w, 1));
				break;
			case "screen":
				Screen.SetResolution((int)Num(w, 1), (int)Num(w, 2), false);
				break;
			case "show":
				Show(Nth(w));
				break;
			case "spawn":
				// The inspector menu that State's enemyToGenerate and formationIdx are kept for.
				if (w.Length > 1) State.enemyToGenerate = w[1];
				// The formation is found by its text in State.formationString and stored as an
				// index; an unknown name throws the usage error before anything spawns.
				if (w.Length > 2) State.formationIdx = Array.IndexOf(State.formationString, w[2]) is int f && f >= 0 ? f : throw Usage(w[0]);
				// The enemy name and formation persist in State between commands, so a bare
				// "spawn" repeats the last choice.
				State.CreateEnemy(State.enemyToGenerate, (State.FormationBase)State.formationIdx, false);
				break;
			case "call":
				// What a scene's event would call: a public method without arguments.
				if (w.Length < 3) throw Usage(w[0]);
				// Dropping the method word gives Nth the usual "command NAME [K]" shape: "call Go
				// Button Play 2" becomes ["call", "Button", "Play", "2"], the second active
				// "Button Play".
				GameObject target = Nth(w.Where((_, i) => i != 1).ToArray());
				Component owner = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMethod(w[1], Type.EmptyTypes) != null)
					?? throw new CommandError("no method " + w[1] + " on " + target.name);
				// An exception thrown inside the invoked method arrives wrapped in a
				// TargetInvocationException, and that is the type Main prints.
				owner.GetType().GetMethod(w[1], Type.EmptyTypes).Invoke(owner, null);
				break;
			case "list":
				foreach (GameObject go in Host.Objects.Where(o => o != null && o.activeInHierarchy))
					output.WriteLine(go.name + " " + go.transform.position);
				break;
			default:
				throw new CommandError("unknown command: " + line.Trim() + " (" + string.Join(", ", Usages.Values) + ")");
		}
		return !Host.QuitRequested;
	}

	static void OnLevelLoaded(string scene) => output.WriteLine("loaded " + scene);
	static void OnQuitting() => output.WriteLine("quit");

	/// <summary>A mistake in a typed command: Main prints its message alone.</summary>
	public sealed class CommandError : Exception
	{
		public CommandError(string message) : base(message) { }
	}

	/// <summary>
	/// Every key must match a case in Run's switch, since Usage indexes this table and a missing
	/// key throws KeyNotFoundException instead of a usage message.
	/// </summary>
	static readonly Dictionary<string, string> Usages = new Dictionary<string, string>
	{
		["load"] = "load SCENE", ["frames"] = "frames N", ["click"] = "click NAME [K]", ["touch"] = "touch ID X Y",
		["release"] = "release ID", ["screen"] = "screen W H", ["show"] = "show NAME [K]", ["list"] = "list",
		["spawn"] = "spawn [NAME [FORMATION]]", ["call"] = "call METHOD NAME [K]",
	};

	static CommandError Usage(string command) => new CommandError("usage: " + Usages[command]);

	/// <summary>
	/// A missing or non-numeric word gives the command's usage: "screen 1080" fails on Num(w, 2)
	/// with "usage: screen W H".
	/// </summary>
	static float Num(string[] w, int i) =>
		w.Length > i && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : throw Usage(w[0]);

	/// <summary>"NAME [K]": the K-th (from 1) active object of that name; the name may hold spaces.</summary>
	static GameObject Nth(string[] w)
	{
		if (w.Length < 2) throw Usage(w[0]);
		int k = 1;
		// A trailing integer counts as K only when a name word precedes it, so "click Button 2"
		// means the second "Button", but "click 2" looks for an object named "2".
		bool counted = w.Length > 2 && int.TryParse(w[w.Length - 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out k);
		// A failed TryParse leaves k at 0, so it is set back to 1.
		if (!counted) k = 1;
		string name = string.Join(" ", w, 1, w.Length - (counted ? 2 : 1));
		List<GameObject> all = Host.FindAll(name);
		// K is checked against the matches found, so "click Ship 0" or a K past the count is a
		// CommandError that reports how many matched.
		if (k < 1 || k > all.Count) throw new CommandError("no active object " + name + (k > 1 ? " #" + k : "") + " (" + all.Count + " found)");
		return all[k - 1];
	}

	static void Show(GameObject go)
	{
		output.WriteLine(go.name + " active=" + go.activeInHierarchy + " pos=" + go.transform.position
			+ (go.transform.parent != null ? " parent=" + go.transform.parent.name : "") + (go.tag != "Untagged" ? " tag=" + go.tag : ""));
		// Only direct children are listed, not deeper descendants.
		GameObject[] children = Host.Objects.Where(o => o.transform.parent == go.transform).ToArray();
		if (children.Length > 0) output.WriteLine("  children = " + Fmt(children, 0));
		foreach (Component c in go.GetComponents<Component>())
		{
			output.WriteLine("  " + c.GetType().Name);
			foreach (string s in EngineState(c)) output.WriteLine("    " + s);
			// The walk climbs the script's base classes and stops at the engine's own types.
			// DeclaredOnly prints each field once, under the class that declares it.
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral) output.WriteLine("    " + (f.IsStatic ? "static " : "") + f.Name + " = " + Fmt(f.GetValue(f.IsStatic ? null : c), 0));
		}
	}

	/// <summary>What the stand-in engine's own components hold.</summary>
	static IEnumerable<string> EngineState(Component c)
	{
		if (c is Transform t)
		{
			yield return "localPosition = " + t.localPosition;
			yield return "rotation = " + t.rotation.eulerAngles;
			yield return "localScale = " + t.localScale;
		}
		if (c is Behaviour b) yield return "enabled = " + b.enabled;
		// A component can match several checks, so a SpriteRenderer prints this Renderer line and
		// then its own line from the switch.
		if (c is Renderer r) yield return "enabled = " + r.enabled + ", isVisible = " + r.isVisible;
		switch (c)
		{
			case Text x: yield return "text = \"" + x.text + "\", color = " + x.color; break;
			case Image x: yield return "color = " + x.color; break;
			case SpriteRenderer x: yield return "sprite = " + Fmt(x.sprite, 0) + ", color = " + x.color; break;
			case Camera x: yield return "rect = " + x.rect + ", fieldOfView = " + x.fieldOfView + ", aspect = " + x.aspect; break;
			case AudioSource x: yield return "isPlaying = " + x.isPlaying + ", clip = " + Fmt(x.clip, 0); break;
			case CircleCollider2D x: yield return "radius = " + x.radius; break;
			case BoxCollider2D x: yield return "size = " + x.size; break;
		}
	}

	/// <summary>A value, briefly: engine objects by name, lists by their first elements, structs by their fields.</summary>
	static string Fmt(object v, int depth)
	{
		switch (v)
		{
			case null: return "null";
			// Strings must be matched before IEnumerable, or they would print as lists of
			// characters.
			case string s: return "\"" + s + "\"";
			// Comparing with == catches destroyed engine objects that are not yet null references.
			case UnityEngine.Object o: return o == null ? "null (destroyed)" : o.name;
			case IFormattable f when v.GetType().IsPrimitive || v is Enum: return f.ToString(null, CultureInfo.InvariantCulture);
			// Lists expand only to depth 2 and show 8 items at the top level and 4 when nested.
			// Ten ints print as "[0, 1, 2, 3, 4, 5, 6, 7, ... 10 in all]".
			case IEnumerable e when depth < 2:
				List<object> items = e.Cast<object>().ToList();
				int shown = depth == 0 ? 8 : 4;
				return "[" + string.Join(", ", items.Take(shown).Select(x => Fmt(x, depth + 1)))
					+ (items.Count > shown ? ", ... " + items.Count + " in all" : "") + "]";
		}
		Type t = v.GetType();
		// Game structs are shown as their public fields, while engine structs such as Vector3 fall
		// through to their own ToString.
		if (t.IsValueType && !t.IsPrimitive && t.Assembly != typeof(GameObject).Assembly && depth < 2)
			return "{" + string.Join(", ", t.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Fmt(f.GetValue(v), depth + 1))) + "}";
		return Convert.ToString(v, CultureInfo.InvariantCulture);
	}
}
