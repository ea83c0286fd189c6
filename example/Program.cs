// The start: registers the scenes with the engine stand-in, loads level 0, then reads one command a line
// from standard input (see README.md) and does the engine's part: frames, input and the screen.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Scenes.Register();
		// Deactivates and hands back the same object, so it can wrap a builder call; children of a
		// hidden object are inactive in the hierarchy too, which keeps them out of show's list.
		Engine.LoadLevelNow(0);
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Empty entries are dropped, so repeated spaces do no harm and a blank line gives no
			// words and is skipped.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0) Run(words);
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse on any machine; text that is not a number throws
	/// FormatException.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Prints a note when Find gives null and returns that null, for which UICamera's Press and
	/// Release do nothing.
	/// </summary>
	static GameObject Active(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	public static void Run(string[] words) {
		string arg = words.Length > 1 ? words[1] : null;
		switch (words[0]) {
			case "wait": Engine.Run(Number(arg)); break;
			case "tap":
				GameObject go = Active(arg);
				UICamera.Press(go);
				// Between press and release 0.1 s of game time runs; Release checks the object
				// again, so one hidden meanwhile gets no click.
				Engine.Run(0.1f);
				UICamera.Release(go);
				break;
			case "hold": UICamera.Press(Active(arg)); break;
			case "release": UICamera.Release(Active(arg)); break;
			// With no name the hovered object is cleared.
			case "hover": UICamera.hoveredObject = arg == null ? null : Active(arg); break;
			case "key":
				// Key names match the KeyCode members ignoring case; an unknown name throws
				// ArgumentException.
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Engine.Frame();
				break;
			case "tilt": Engine.Tilt(new Vector3(Number(words[1]), Number(words[2]), Number(words[3]))); break;
			case "touch": Engine.Touch(arg == null ? (Vector3?)null : new Vector3(Number(arg), Screen.height / 2f, 0)); break;
			case "send":
				GameObject target = Active(arg);
				if (target == null) break;
				object value = null;
				// The fourth word is tried as int, then float, then kept as text: "3" gives 3,
				// "2.5" gives 2.5f, "on" stays a string; without a fourth word the message carries
				// null.
				if (words.Length > 3) value = int.TryParse(words[3], out int i) ? i : float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)words[3];
				target.SendMessage(words[2], value);
				break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	static void Show() {
		Console.WriteLine("== " + Application.loadedLevelName);
		GameObject[] active = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		foreach (GameObject go in active) {
			// A name shared by several active objects gets its parent's name in front, such as the
			// ON sprites under each shop powerup, printed as "Shield/ON".
			string name = active.Count(o => o.name == go.name) > 1 && go.transform.parent != null ? go.transform.parent.name + "/" + go.name : go.name;
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UIButton button = go.GetComponent<UIButton>();
			if (label != null) Console.WriteLine(name + ": \"" + label.text + "\"");
			if (sprite != null) Console.WriteLine(name + ": fill " + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
				+ (go.transform.localRotation.eulerAngles.z != 0 ? ", angle " + go.transform.localRotation.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture) : ""));
			if (button != null) Console.WriteLine(name + ": button " + (button.isEnabled ? "enabled" : "disabled"));
		}
		// Only top-level objects with a Rigidbody are listed, with their world position.
		foreach (GameObject go in active)
			if (go.transform.parent == null && go.GetComponent<Rigidbody>() != null) Console.WriteLine(go.name + " at " + go.transform.position);
	}
}
