/*
 * Drives the game from standard input: Main registers the scene builders, loads the menu, then
 * reads one command a line until input ends. Press and release set the Jump button and run one
 * frame of 1/30 s. Wait runs whole frames. Look prints the active object tree. Scripts only
 * advance when a command runs frames through Engine.Frame.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: registers the scenes, loads the menu and runs frames on typed commands.
public static class Program
{
	const float frame = 1f / 30;

	public static void Main ()
	{
		Scenes.Register ();
		Load ("menu");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds = 0;
			if (words.Length == 1 && words [0] == "press") {
				Press ();
			} else if (words.Length == 1 && words [0] == "release") {
				Release ();
			} else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0) {
				Wait (seconds);
			} else if (words.Length == 1 && words [0] == "look") {
				foreach (var root in Engine.roots.ToArray ()) {
					Look (root, "");
				}
			} else {
				Console.WriteLine ("usage: press | release | wait SECONDS | look");
			}
		}
	}

	// The scene is built at the end of a frame of no length; its scripts start on the next frame.
	public static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		Engine.Frame (0);
	}

	public static void Press ()
	{
		Engine.Press ("Jump");
		Engine.Frame (frame);
	}

	public static void Release ()
	{
		Engine.Release ("Jump");
		Engine.Frame (frame);
	}

	public static void Wait (float seconds)
	{
		// Rounds to the nearest whole frame: wait 0.5 runs 15 frames, while wait 0.01 gives 0.3,
		// which rounds to 0, so no frame runs.
		for (int i = (int)Math.Round (seconds * 30); i > 0; i--) {
			Engine.Frame (frame);
		}
	}

	static void Look (GameObject obj, string indent)
	{
		// An inactive object is left out together with all its children, the same subtree the
		// engine skips when it runs frames.
		if (!obj.activeSelf) {
			return;
		}
		var position = obj.transform.position;
		// The position printed is the world position, but the rotation added below is the object's
		// own angle, without its parents' angles.
		var shown = indent + obj.name + " " + Number (position.x) + " " + Number (position.y);
		if (obj.transform.angle != 0) {
			shown += " rotation " + Number (obj.transform.angle);
		}
		var sprite = (SpriteRenderer)obj.GetComponent (typeof(SpriteRenderer));
		if (sprite != null && sprite.color.a < 1) {
			shown += " alpha " + Number (sprite.color.a);
		}
		var text = (Text)obj.GetComponent (typeof(Text));
		if (text != null) {
			// Trailing whitespace is dropped and line breaks are shown as " / ", so each object
			// stays on one output line.
			shown += " \"" + text.text.TrimEnd ().Replace ("\n", " / ") + "\"";
		}
		Console.WriteLine (shown);
		foreach (var child in obj.transform.children) {
			Look (child.gameObject, indent + "  ");
		}
	}

	static string Number (float value)
	{
		return value.ToString ("0.00", CultureInfo.InvariantCulture);
	}
}
