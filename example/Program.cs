// The host's part, not the game's: plays Unity's part. It reads one command a line, turns it into
// keyboard and mouse input, runs the frames it needs and prints what the GUI drew, when that
// changed, and a line of the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static string lastDrawn;

	public static void Main ()
	{
		Start ();
		Print ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line == string.Empty || line.StartsWith ("#")) {
				continue;
			}
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e);
			}
			Print ();
		}
	}

	// Loads level 0 and runs its first frame.
	public static void Start ()
	{
		Engine.scene = Scene.Build;
		Engine.Load ();
		Engine.Frame ();
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ');
		string rest = line.Substring (words [0].Length).Trim ();
		switch (words [0]) {
		case "key":
			Command ("hold " + rest);
			Command ("release " + rest);
			break;
		case "hold":
			Input.held.Add (rest);
			Input.down.Add (rest);
			if (rest == "backspace") {
				Input.inputString = "\b";
			}
			Engine.Frame ();
			break;
		case "release":
			Input.held.Remove (rest);
			Input.up.Add (rest);
			Engine.Frame ();
			break;
		case "click":
			Input.mousePosition = new Vector3 (Number (words [2]), Screen.height - Number (words [3]), 0);
			Input.button = int.Parse (words [1]);
			Engine.Frame ();
			Engine.Frame ();
			break;
		case "scroll":
			Input.wheel = Number (rest);
			Engine.Frame ();
			break;
		case "type":
			Input.inputString = rest;
			Engine.Frame ();
			break;
		case "wait":
			for (float end = Time.time + Number (rest); Time.time < end && !Engine.quit;) {
				Engine.Frame ();
			}
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	static float Number (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	static void Print ()
	{
		string drawn = string.Join ("\n", GUI.drawn.Select (d => d.kind + " \"" + d.text + "\" " + d.rect));
		if (drawn != lastDrawn) {
			Console.WriteLine (lastDrawn = drawn);
		}
		GameObject selected = SaveLoad.highlighted;
		Console.WriteLine ("cubes " + GameObject.FindGameObjectsWithTag ("Cubes").Length + ", temp " + GameObject.FindGameObjectsWithTag ("temp").Length
			+ ", selected " + (selected ? selected.transform.position + " size " + selected.transform.localScale.x.ToString (CultureInfo.InvariantCulture) + " " + selected.GetComponent<Renderer> ().material.color : "none")
			+ ", camera " + Camera.main.transform.position);
	}
}
