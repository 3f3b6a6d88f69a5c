// The host example: does Unity's part and no more. It starts the stand-in game server on 127.0.0.1 (unless
// PRIVEFEN_SERVER_URL names one), loads the Title scene in the stand-in engine, then reads one command a line:
//   tap NAME              tap the active Button or Toggle whose object (or label) is NAME, as a player would: one that is
//                         not interactable refuses the tap
//   call CLASS.METHOD [ARG...]   call a method (e.g. an inspector-wired handler) on the last opened active component CLASS
//                         (CLASS#N: the N-th active one, e.g. the cell of a table's row N)
//                         (an argument of a component type is N: the N-th active one, e.g. a table cell)
//   set NAME VALUE        type VALUE into the active InputField (or Text) named NAME, or move its Slider or Toggle (on, off)
//   press X Y | drag X Y | release X Y    the pointer at a screen point
//   wait SECONDS          let the frame loop run
//   show                  print the screen again;  quit
// After each command the loop runs one second (a pointer command a tenth) and the screen is printed: scene, open modals and
// tutorial pages, active texts, fields, sliders, toggles, in battle the board's pieces by colour at their screen points, buttons
// ("(off)": not interactable).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dorroto.PriveFenClient.PuzzleGame;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		PriveFen.Server.GameServer server = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_URL")))
		{
			server = new PriveFen.Server.GameServer { StatePath = Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_STATE") ?? System.IO.Path.Combine(Application.DataFolder, "server-store.json") };
			server.Start();
			Environment.SetEnvironmentVariable("PRIVEFEN_SERVER_URL", server.Url);
		}
		Console.WriteLine("server: " + Environment.GetEnvironmentVariable("PRIVEFEN_SERVER_URL"));
		Player.LoadFirstScene("Title");
		Player.Run(1f);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit") break;
			try { Execute(line); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
			Show();
		}
		Player.Quit();
		server?.Stop();
		return 0;
	}

	public static void Execute(string line)
	{
		var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = parts.Length > 1 ? parts[1] : "", rest = parts.Length > 2 ? parts[2] : "";
		switch (parts[0])
		{
			case "tap":
				var name = line.Substring(4).Trim();
				var button = Tappable().LastOrDefault(b => b.gameObject.name == name || b.transform.parent?.name + "/" + b.gameObject.name == name)
					?? Tappable().FirstOrDefault(b => b.GetComponentsInChildren<Text>().Any(t => t.text == name));
				if (button == null) throw new Exception("no active button " + name);
				if (!Player.Tap(button.gameObject)) throw new Exception(name + " is not interactable");
				break;
			case "call":
				var dot = arg.LastIndexOf('.');
				var at = arg.Substring(0, dot).Split('#');	// CLASS#N: the N-th active one, e.g. a table's cell of row N
				var type = Player.FindType(at[0]) ?? throw new Exception("no class " + at[0]);
				var all = Active<MonoBehaviour>().Where(type.IsInstanceOfType);
				var target = (at.Length > 1 ? all.ElementAtOrDefault(int.Parse(at[1])) : all.LastOrDefault()) ?? throw new Exception("no active " + arg.Substring(0, dot));
				var values = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				var method = type.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == arg.Substring(dot + 1) && m.GetParameters().Length == values.Length) ?? throw new Exception("no method " + arg);
				method.Invoke(target, method.GetParameters().Select((p, i) => Convert(values[i], p.ParameterType)).ToArray());
				break;
			case "set":
				var control = Active<Selectable>().LastOrDefault(c => c.gameObject.name == arg && (c is InputField || c is Slider || c is Toggle));
				if (control != null && !control.interactable) throw new Exception(arg + " is not interactable");
				if (control is InputField field) field.text = rest;
				else if (control is Slider slider) slider.value = float.Parse(rest, CultureInfo.InvariantCulture);
				else if (control is Toggle toggle) toggle.isOn = rest switch { "on" => true, "off" => false, _ => throw new Exception("set " + arg + " on or off") };
				else (Active<Text>().FirstOrDefault(t => t.gameObject.name == arg) ?? throw new Exception("no field " + arg)).text = rest;
				break;
			case "press": case "drag": case "release":
				var xy = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Player.SetPointer(new Vector3(float.Parse(xy[1], CultureInfo.InvariantCulture), float.Parse(xy[2], CultureInfo.InvariantCulture), 0), parts[0] != "release");
				Player.Run(0.1f);
				return;
			case "wait":
				Player.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				return;
			case "show":
				return;
			default:
				throw new Exception("unknown command " + parts[0]);
		}
		Player.Run(1f);
	}

	static object Convert(string value, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, value);
		// an inspector-wired handler that takes a component (a table cell): the N-th active one of that type
		if (typeof(Component).IsAssignableFrom(type)) return Active<Component>().Where(type.IsInstanceOfType).ElementAt(int.Parse(value));
		if (type == typeof(string)) return value;
		return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
	}

	static IEnumerable<T> Active<T>() where T : Component =>
		Player.Objects.Where(g => g != null && g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).Where(c => c != null);

	static IEnumerable<Selectable> Tappable() => Active<Selectable>().Where(s => s is Button || s is Toggle);

	static string Named(Selectable s) => s.gameObject.name + (s.interactable ? "" : "(off)");

	static void Show() => Console.Write(Screen());

	/// <summary>The screen point of an object on the battle canvas, as the battle's camera sees it.</summary>
	public static string At(Component c)
	{
		var camera = UnityEngine.Object.FindObjectOfType<BasePuzzleController>().gameUICamera;
		Vector3 origin = camera.ScreenToWorldPoint(Vector3.zero), unit = camera.ScreenToWorldPoint(Vector3.one) - origin, p = c.transform.position - origin;
		return FormattableString.Invariant($"{p.x / unit.x:0} {p.y / unit.y:0}");
	}

	/// <summary>What the screen shows: scene, open modals and tutorial pages, active texts, fields, sliders, toggles, buttons, and
	/// errors since the last look.</summary>
	public static string Screen()
	{
		var o = new System.Text.StringBuilder();
		o.AppendLine("--- scene " + Player.SceneName);
		foreach (var m in Active<MonoBehaviour>().Where(c => c.GetType().Name.StartsWith("Modal") || c.GetType().Name.EndsWith("Tutorial")))
			o.AppendLine("modal " + m.GetType().Name);
		foreach (var t in Active<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
			o.AppendLine("text " + t.gameObject.name + ": " + t.text.Replace("\n", " / "));
		foreach (var f in Active<InputField>()) o.AppendLine("field " + Named(f) + ": " + f.text);
		foreach (var s in Active<Slider>()) o.AppendLine("slider " + Named(s) + ": " + s.value.ToString(CultureInfo.InvariantCulture));
		foreach (var t in Active<Toggle>()) o.AppendLine("toggle " + Named(t) + ": " + (t.isOn ? "on" : "off"));
		// in battle, the board's pieces by colour at the screen points that press and release take (Unity draws their sprites)
		var board = UnityEngine.Object.FindObjectOfType<BasePuzzleController>();
		if (board?.pieceObjs != null)
			foreach (var color in board.pieceObjs.Cast<GameObject>().Where(g => g != null).GroupBy(g => (PieceColor)g.GetComponent<Piece>().colorIndex).OrderBy(c => c.Key))
				o.AppendLine("pieces " + color.Key + ": " + string.Join(", ", color.Select(g => At(g.transform))));
		var buttons = Active<Button>().Select(Named).Distinct().ToArray();
		if (buttons.Length > 0) o.AppendLine("buttons: " + string.Join(", ", buttons));
		foreach (var e in Player.Errors) o.AppendLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		Player.Errors.Clear();
		return o.ToString();
	}
}
