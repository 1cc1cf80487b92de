/*
 * Drives the game from the console in place of the engine's loop. It fixes the culture so numbers
 * parse and print with a point, installs Scenes.Build as the level builder, and loads the menu. It
 * then runs one frame so each Start has run, and turns every typed line into frames until input
 * ends. A click holds mouse button 0 for one frame and releases it in the next, so the stub's
 * Input sees both edges. Show prints each object's position, alpha, text and sounds, then the
 * logic's fields.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scenes, runs frames at 60 a second and reads typed commands.
/// </summary>
public static class Program {
	private const float step = 1f / 60;

	public static void Main() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.levelBuilder = Scenes.Build;
		Engine.Load(gameLogic.MENU);
		Engine.Frame(step);
		Console.WriteLine("commands: click X Y, wait S, message TEXT, show");
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			string[] words = line.Split(' ');
			float x, y;
			if (words[0] == "click" && words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y)) {
				Input.SetMouse(new Vector3(x, y, 0), true);
				Engine.Frame(step);
				Input.SetMouse(new Vector3(x, y, 0), false);
				Engine.Frame(step);
			}
			else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out x)) {
				// Rounds to the nearest frame count: wait 0.5 runs 30 frames, and wait 0.005 runs
				// none.
				for (int i = 0; i < Math.Round(x / step); i++) {
					Engine.Frame(step);
				}
			}
			else if (words[0] == "message" && words.Length > 1) {
				GameObject.Find("iosListener").SendMessage("showMessage", line.Substring("message".Length).Trim());
			}
			else if (line == "show") {
				show();
			}
			else {
				Console.WriteLine("not a command: " + line);
			}
		}
	}

	private static void show() {
		foreach (GameObject o in Engine.objects) {
			string shown = o.name + " " + o.transform.position;
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			if (sprite) {
				shown += " alpha " + sprite.color.a.ToString("0.00");
			}
			TextMesh text = o.GetComponent<TextMesh>();
			if (text) {
				shown += " text \"" + text.text + "\"";
			}
			foreach (AudioSource audio in o.GetComponents<AudioSource>()) {
				shown += " " + audio.clip.name + " volume " + audio.volume.ToString("0.00") + (audio.isPlaying ? " playing" : " stopped");
			}
			Console.WriteLine(shown);
		}
		gameLogic logic = gameLogic.getLogic();
		Console.WriteLine("gameState " + logic.gameState + ", gameSpeed " + logic.gameSpeed + ", score " + logic.score + ", highscore " + logic.highscore
			+ ", level " + logic.level + ", minLevel " + logic.minLevel + ", mute " + logic.mute + ", pause " + AudioListener.pause);
	}
}
