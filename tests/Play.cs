// The tests' one helper: a Documents folder of their own, a fresh level 0, and input given as the
// host program's commands.
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{
	static readonly string home = Path.Combine (Path.GetTempPath (), "straightcubes-tests-" + Environment.ProcessId);
	public static readonly string Folder = Path.Combine (home, "Documents", "straightcubes") + "/";

	// Before any game class reads where My Documents is.
	[ModuleInitializer]
	internal static void Home ()
	{
		Directory.CreateDirectory (Path.Combine (home, "Documents"));
		Environment.SetEnvironmentVariable ("HOME", home);
	}

	// An empty game folder and level 0 a second after it loads, so that no click makes a double
	// click with the last; the game's static speed starts at 1.
	public static void Start ()
	{
		if (Directory.Exists (Folder)) {
			Directory.Delete (Folder, true);
		}
		Engine.quit = false;
		SaveLoad.speed = 1;
		Program.Start ();
		Do ("wait 1");
	}

	public static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Command (command);
		}
	}

	public static bool Drawn (string text) => GUI.drawn.Any (d => d.text == text);

	// Clicks the middle of the first thing drawn with this text.
	public static void Click (string text)
	{
		Rect r = GUI.drawn.First (d => d.text == text).rect;
		Do (FormattableString.Invariant ($"click 0 {r.x + r.width / 2} {r.y + r.height / 2}"));
	}

	// Clicks where a point of the scene shows on the screen.
	public static void ClickAt (Vector3 point, int button = 0)
	{
		Vector3 s = Camera.main.WorldToScreenPoint (point);
		Do (FormattableString.Invariant ($"click {button} {s.x} {Screen.height - s.y}"));
	}

	// Names the sculpture on the menu that asks for it, which leaves the menus.
	public static void Name (string name)
	{
		Click (GUI.drawn.First (d => d.kind == "TextField").text);
		Do ("type " + name);
		Click ("Save");
	}

	public static GameObject[] Cubes => GameObject.FindGameObjectsWithTag ("Cubes");

	// The cube in the middle of the front layer, which faces the camera at the start.
	public static GameObject Front => Cubes.OrderByDescending (c => c.transform.position.z).ThenBy (c => (c.transform.position - new Vector3 (1.25047f, 1.25047f, c.transform.position.z)).magnitude).First ();

	public static void SelectFront ()
	{
		GameObject front = Front;
		ClickAt (front.transform.position + Vector3.forward * (front.transform.localScale.x / 2));
	}
}
