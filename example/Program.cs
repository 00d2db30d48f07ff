using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// This console program plays the engine's part: it registers the scenes, loads the main menu,
/// then answers one command a line from standard input, or from the file named as its argument.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		Scenes.Register();
		Command("scene MainMenuScene");
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while (!Application.quitRequested && (line = input.ReadLine()) != null)
			if (line.Trim() != "") Console.WriteLine("> " + line.Trim() + "\n" + Command(line.Trim()));
	}

	/// <summary>Runs one typed command and returns its answer, which also names the loaded scene and any URL opened or quit.</summary>
	public static string Command(string line) {
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		int opened = Application.openedURLs.Count;
		string answer;
		switch (words[0]) {
		case "scene":
			answer = Load(arg);
			break;
		case "level":
			Constants.levelid = int.Parse(arg);
			answer = Load("Level1");
			break;
		case "tap":
			answer = Tap(arg);
			break;
		case "key":
			Input.key = (KeyCode)Enum.Parse(typeof(KeyCode), arg);
			Engine.Frame();
			answer = "pressed " + arg;
			break;
		case "look":
			string[] xy = arg.Split(' ');
			Input.mouseX = Number(xy[0]);
			Input.mouseY = Number(xy[1]);
			Engine.Frame();
			answer = "player rotation " + GameObject.Find("Player").transform.localEulerAngles;
			break;
		case "fire":
			answer = Fire();
			break;
		case "click":
			Engine.click = arg;
			Engine.Frame();
			answer = "clicked " + arg;
			break;
		case "wait":
			for (int i = (int)Math.Round(Number(arg) * 60); i > 0; i--) Engine.Frame();
			answer = "waited " + arg + " s";
			break;
		case "show":
			answer = arg == "Constants" ? Fields("Constants", typeof(Constants).GetFields(BindingFlags.Public | BindingFlags.Static), null) : Show(arg);
			break;
		case "prefs":
			answer = "prefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));
			break;
		default:
			answer = "commands: scene NAME, level N, tap NAME, key NAME, look X Y, fire, click TEXT, wait S, show NAME, show Constants, prefs";
			break;
		}
		answer += "\n  [" + Application.loadedLevelName + "]";
		foreach (string url in Application.openedURLs.Skip(opened)) answer += " opened " + url;
		if (Application.quitRequested) answer += " quit";
		if (Engine.gui.Count > 0) answer += "\n  gui: " + string.Join(" | ", Engine.gui);
		return answer;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The load takes effect at the end of a frame; the next frame runs the new scene's Start.</summary>
	static string Load(string scene) {
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
		return "loaded " + Application.loadedLevelName;
	}

	/// <summary>Presses and releases the mouse over the object, seen from the HUD camera if it shows it, else the main camera.</summary>
	static string Tap(string name) {
		GameObject target = GameObject.Find(name);
		if (!target) return "no active object " + name;
		GameObject hud = GameObject.Find("HudCamera");
		foreach (Camera camera in new[] { hud ? hud.GetComponent<Camera>() : null, Camera.main }) {
			if (camera == null) continue;
			Vector3 p = camera.WorldToScreenPoint(target.transform.position);
			if (p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
			Input.mousePosition = p;
			Input.mouseDown = true;
			Engine.Frame();
			Engine.Frame();
			return "tapped " + name;
		}
		return name + " is not on the screen";
	}

	/// <summary>The HUD fire button calls the gun's Fire while PlayButtons is shown.</summary>
	static string Fire() {
		if (!GameObject.Find("PlayButtons")) return "the fire button is hidden";
		GameObject.Find("SniperGun").SendMessage("Fire");
		Engine.Frame();
		return "fired";
	}

	static string Show(string name) {
		GameObject go = Engine.objects.FirstOrDefault(g => g.name == name);
		if (go == null) return "no object " + name;
		string answer = name + (go.activeInHierarchy ? " active" : " inactive") + ", position " + go.transform.position
			+ ", rotation " + go.transform.rotation.eulerAngles + ", scale " + go.transform.localScale;
		foreach (Component c in go.GetComponents<Component>())
			if (!(c is Transform)) answer += "\n  " + Fields(c.GetType().Name, c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance), c);
		return answer;
	}

	static string Fields(string title, FieldInfo[] fields, object owner) {
		return title + ": " + string.Join(", ", fields.Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => f.Name + "=" + Format(f.GetValue(owner))));
	}

	static string Format(object value) {
		if (value == null) return "null";
		if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return value.ToString();
	}
}
