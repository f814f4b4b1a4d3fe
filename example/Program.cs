/*
 * Runs the game from the console. Main sets the invariant culture, starts StartMenu through
 * Scenes.Launch, then passes each typed line to Execute until input ends or the line is quit, and
 * saves PlayerPrefs at the end. Execute turns each command into engine frames, SendMessage calls
 * or mouse input. Show and Get only print state. Bad values end one command with a message and
 * leave the loop running.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads StartMenu as at launch, then runs the frame loop on typed commands.
/// </summary>
public static class Program {
	public static void Main() {
		// Printed numbers, such as Vector3 and Color values in Show and Get, then use a dot
		// whatever the machine's settings.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Launch();
		Console.WriteLine("Commands: wait SECONDS, click OBJECT METHOD [NUMBER], hit OBJECT EMITTER, drag X1 Y1 X2 Y2, move OBJECT X Y Z, show, get OBJECT, quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Execute(line);
		// Unity saves the prefs when the player quits.
		PlayerPrefs.Save();
	}

	public static void Execute(string line) {
		// Repeated spaces give no empty words. A blank line gives no words at all, so
		// FirstOrDefault is null and the line is skipped.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (a.FirstOrDefault()) {
				case null: break;
				case "wait": Engine.Run(Number(a[1])); break;
				case "click": Click(Find(a[1]), a[2], a.Length > 3 ? Number(a[3]) : (float?)null); break;
				case "hit": Find(a[1]).SendMessage("OnParticleCollision", Find(a[2])); break;
				case "drag": Drag(Number(a[1]), Number(a[2]), Number(a[3]), Number(a[4])); break;
				case "move": Find(a[1]).transform.position = new Vector3(Number(a[2]), Number(a[3]), Number(a[4])); break;
				case "show": Show(); break;
				case "get": Get(Find(string.Join(" ", a.Skip(1)))); break;
				default: Console.WriteLine("Unknown command: " + a[0]); break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			// A missing word or a non-number prints the whole line. An ArgumentException, as from
			// Find, prints its own message.
			Console.WriteLine(e is ArgumentException ? e.Message : "Missing or bad values in: " + line);
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Inactive objects are searched too, so hidden objects can still be moved or clicked. When
	/// several share a name, the first one wins.
	/// </summary>
	static GameObject Find(string name) =>
		UnityEngine.Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("No object " + name);

	// What a UI control does: a Slider or Dropdown takes the number first, then the method is sent.
	static void Click(GameObject target, string method, float? number) {
		if (number is float v) {
			if (target.GetComponent<Slider>() is Slider slider) slider.value = v;
			if (target.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = (int)v;
		}
		target.SendMessage(method, number);
	}

	static void Drag(float x1, float y1, float x2, float y2) {
		const int steps = 10;
		for (int i = 0; i <= steps; i++) {
			// Ten steps give eleven positions, one frame each: a drag from 0,0 to 100,50 holds the
			// button at 0,0, then 10,5, and so on up to 100,50.
			Input.SetMouse(true, new Vector3(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, 0));
			Engine.Frame();
		}
		// One last frame with the button up lets scripts see the release where the drag ended.
		Input.SetMouse(false, Input.mousePosition);
		Engine.Frame();
	}

	static void Show() {
		var sky = RenderSettings.skybox;
		Console.WriteLine($"Scene {Engine.scene}, time scale {Time.timeScale}, skybox " + (sky ? sky.name + " at rotation " + sky.GetFloat("_Rotation") : "none"));
		foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>(false).Where(t => t.enabled)) Console.WriteLine($"  {text.name}: {text.text}");
		Console.WriteLine("Saved: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + " " + p.Value)));
	}

	static void Get(GameObject go) {
		Console.WriteLine($"{go.name}: active {go.activeSelf}, position {go.transform.position}, rotation {go.transform.eulerAngles}");
		foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform))) {
			var type = c.GetType();
			// DeclaredOnly limits properties to the component's own class. Public fields include
			// inherited ones, so a Behaviour also shows enabled.
			var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Format(f.GetValue(c)))
				.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + " " + Format(p.GetValue(c))));
			Console.WriteLine($"  {type.Name}: {string.Join(", ", values)}");
		}
	}

	/// <summary>
	/// Materials print their name and colour. Other engine objects print their name, or none once
	/// destroyed. Arrays print each item in brackets, and null prints none.
	/// </summary>
	static string Format(object v) =>
		v is Material m ? m.name + " " + m.color : v is UnityEngine.Object o ? (o ? o.name : "none") : v is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]" : v?.ToString() ?? "none";
}
