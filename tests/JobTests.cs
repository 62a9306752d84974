/*
 * Drives the cube-sculpting game through the Play helper the way a player would, and checks the
 * saves, exports, cubes, colours and camera that result. Each test first names a sculpture or
 * opens a menu. It then sends key, click, scroll and wait commands, and reads back the files, the
 * tagged cube objects, the GUI.drawn list and the static fields of SaveLoad. Because Play.Start
 * runs before each test, every test begins with an empty game folder, a level of 27 cubes, speed 1
 * and Engine.quit cleared.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the game, as a player starts it, then the rules those jobs rest on.
public class JobTests
{
	/// <summary>
	/// A one-quad OBJ with four positions, four texture coordinates, one shared normal and a single
	/// four-corner face that names all three indices per corner.
	/// </summary>
	const string Quad = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nvt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\nvn 0 0 1\nf 1/1/1 2/2/1 3/3/1 4/4/1\n";

	/// <summary>
	/// xUnit builds a new instance for every test, so this reset runs before each one.
	/// </summary>
	public JobTests ()
	{
		Play.Start ();
	}

	/// <summary>
	/// Takes the x scale as the cube's edge length, so it only holds for cubes scaled the same on
	/// every axis.
	/// </summary>
	static float Size (GameObject cube) => cube.transform.localScale.x;

	[Fact]
	public void StartMakesTheFoldersSplitsACubeAndAsksForAName ()
	{
		foreach (string folder in new[] { "save", "import", "export" }) {
			Assert.True (Directory.Exists (Play.Folder + folder));
		}
		// 27 is the starting 3 by 3 by 3 block.
		Assert.Equal (27, Play.Cubes.Length);
		Vector3 screen = Camera.main.WorldToScreenPoint (Play.Front.transform.position);
		// Checks that the front cube projects inside the screen, so later clicks on it can land.
		Assert.InRange (screen.x, 0, Screen.width);
		Assert.InRange (screen.y, 0, Screen.height);
		Assert.True (Play.Drawn ("Name Your Sculpture"));
	}

	[Fact]
	public void NamingSavesTheSculptureButNotOverAnother ()
	{
		Play.Name ("statue");
		Assert.True (File.Exists (Play.Folder + "save/statue.gd"));
		Assert.True (Play.Drawn ("Working on statue"));
		Play.Do ("key escape");
		Play.Click ("New Game");
		Play.Name ("statue");
		// A second sculpture with a name already saved is refused rather than written over the
		// first file.
		Assert.True (Play.Drawn ("error, try something else"));
	}

	[Fact]
	public void LoadListsNewestFirstAndRebuildsTheCubes ()
	{
		Play.Name ("first");
		Play.Do ("key r", "key 1", "key f10", "key escape");
		Play.Click ("New Game");
		Play.Name ("second");
		Play.Do ("key escape");
		Play.Click ("Load");
		Play.Click ("Cancel");
		Assert.True (Play.Drawn ("Straight Cube Game"));
		Play.Click ("Load");
		// GUI.drawn keeps drawing order, so "second" coming before "first" shows the newest save
		// is listed on top.
		Assert.Equal (new[] { "second", "first" }, GUI.drawn.Where (d => d.text == "first" || d.text == "second").Select (d => d.text));
		Play.Click ("first");
		// "first" was split once with r, so 27 - 1 + 27 = 53 cubes must come back from its save,
		// in two sizes.
		Assert.Equal (53, Play.Cubes.Length);
		Assert.Equal (2, Play.Cubes.Select (Size).Distinct ().Count ());
		// Key 1 painted the palette's first colour, which has no green, onto exactly one cube
		// before saving.
		Assert.Single (Play.Cubes, c => c.GetComponent<Renderer> ().material.color.g == 0);
	}

	[Fact]
	public void F10AndTheTimersSave ()
	{
		Play.Name ("timed");
		// The file is deleted first, so only F10 can make the next assert pass; it is deleted
		// again below so that only the timer can.
		File.Delete (Play.Folder + "save/timed.gd");
		Play.Do ("key f10");
		Assert.True (Play.Drawn ("Auto Saved"));
		Assert.True (File.Exists (Play.Folder + "save/timed.gd"));
		File.Delete (Play.Folder + "save/timed.gd");
		Play.Click ("Ok");
		Play.Do ("wait 70");
		Assert.True (File.Exists (Play.Folder + "save/timed.gd"));
		Assert.True (File.Exists (Play.Folder + "save/timed - Autosave.bak"));
		// "Autosave on " is 12 characters, so the length test demands text after it.
		Assert.Contains (GUI.drawn, d => d.text.StartsWith ("Autosave on ") && d.text.Length > 12);
	}

	[Fact]
	public void ExportWritesEveryCubeUpToTheLimit ()
	{
		string file = Play.Folder + "export/exported.obj";
		Play.Name ("exported");
		Play.Do ("key escape");
		Play.Click ("Export To Obj");
		string[] lines = File.ReadAllLines (file);
		Assert.Equal (216, lines.Count (l => l.StartsWith ("v ")));
		// 216 and 162 match 27 cubes with 8 vertices and 6 faces each.
		Assert.Equal (162, lines.Count (l => l.StartsWith ("f ")));
		Assert.True (Play.Drawn ("Exported to straightcubes in Documents"));
		Play.Click ("Ok");
		File.Delete (file);
		// Three splits give 27 → 53 → 79 → 105 cubes, past 100, so the export with x must write
		// nothing.
		Play.Do ("key r", "key r", "key r", "key x");
		Assert.False (File.Exists (file));
		Assert.True (Play.Drawn ("100 cubes max on Limited version. Please upgrade"));
	}

	[Fact]
	public void ImportSizesCubesToTheMeshAndSplitsItIntoTriangles ()
	{
		File.WriteAllText (Play.Folder + "export/quad.obj", Quad);
		Play.Do ("key escape");
		Play.Click ("Import");
		Play.Click ("quad.obj");
		Assert.True (File.Exists (Play.Folder + "save/quad.obj.gd"));
		Assert.Equal (27, Play.Cubes.Length);
		Assert.Contains (Play.Cubes, c => c.transform.position == new Vector3 (295.9f, 500.1f, 449.8f));
		GameObject[] triangles = GameObject.FindGameObjectsWithTag ("temp");
		// Two objects tagged "temp" show that the quad was cut into two triangles.
		Assert.Equal (2, triangles.Length);
		Assert.All (triangles, t => Assert.NotNull (t.GetComponent<BoxCollider> ()));
		// After three seconds the triangles must have lost their colliders.
		Play.Do ("wait 3");
		Assert.All (triangles, t => Assert.Null (t.GetComponent<BoxCollider> ()));
	}

	[Fact]
	public void ImportFileFansPolygonsIntoLinedUpTriangles ()
	{
		string file = Play.Folder + "import/quad.obj";
		File.WriteAllText (file, Quad);
		Mesh mesh = FastObjImporter.Instance.ImportFile (file);
		// The quad 1 2 3 4 is fanned from its first corner into (0,1,2) and (0,2,3), with OBJ's
		// 1-based indices made 0-based.
		Assert.Equal (new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
		Assert.Equal (new Vector3 (1, 1, 0), mesh.vertices [2]);
		Assert.Equal (new Vector2 (1, 1), mesh.uv [2]);
		Assert.Equal (Vector3.forward, mesh.normals [3]);
		// Faces that have positions only still give uv and normal arrays one entry per vertex,
		// left at zero.
		File.WriteAllText (file, "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nf 1 2 3 4\n");
		mesh = FastObjImporter.Instance.ImportFile (file);
		Assert.Equal (new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
		Assert.Equal (4, mesh.normals.Length);
		Assert.Equal (4, mesh.uv.Length);
		Assert.Equal (new Vector3 (), mesh.normals [0]);
	}

	[Fact]
	public void LeftClickSelectsACubeAndSetsTheFaceDirections ()
	{
		Play.Name ("select");
		GameObject front = Play.Front;
		Play.SelectFront ();
		Assert.Same (front, SaveLoad.highlighted);
		Assert.Equal ("highlighted", front.GetComponent<Renderer> ().material.name);
		Assert.Equal (Vector3.right, SaveLoad.vectorleft);
		Assert.Equal (Vector3.back, SaveLoad.backward);
	}

	[Fact]
	public void SpaceAndADoubleClickAddACubeAgainstTheClickedFace ()
	{
		Play.Name ("add");
		GameObject front = Play.Front;
		Play.SelectFront ();
		Play.Do ("key space");
		Assert.Equal (28, Play.Cubes.Length);
		// The new cube sits one edge length in front of the clicked cube and becomes the
		// selection.
		Assert.Equal (front.transform.position + Vector3.forward * Size (front), SaveLoad.highlighted.transform.position);
		// The wait keeps the next two clicks apart from the earlier one, so only the pair counts
		// as a double click.
		Play.Do ("wait 1");
		Play.SelectFront ();
		Play.SelectFront ();
		Assert.Equal (29, Play.Cubes.Length);
		Assert.Equal (front.transform.position + Vector3.forward * Size (front) * 2, SaveLoad.highlighted.transform.position);
	}

	[Fact]
	public void AddPutsTheCubeAgainstEachOfTheSixFaces ()
	{
		foreach (Vector3 normal in new[] { Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back }) {
			GameObject selected = SaveLoad.highlighted;
			// Each pass adds against the cube the last pass made, so the six adds build a chain.
			SaveLoad.incomingVec = normal - Vector3.up;
			Play.Do ("key space");
			Assert.Equal (selected.transform.position + normal * Size (selected), SaveLoad.highlighted.transform.position);
		}
	}

	[Fact]
	public void RightClickDeletesTheSelectionAndSelectsTheCubeBehindButKeepsTheLast ()
	{
		Play.Name ("delete");
		GameObject front = Play.Front;
		Vector3 behind = front.transform.position + Vector3.back * Size (front);
		Play.SelectFront ();
		Play.Do ("click 1 512 384");
		// Unity's bool conversion of a destroyed object gives false.
		Assert.False (front);
		Assert.Equal (26, Play.Cubes.Length);
		Assert.Equal (behind, SaveLoad.highlighted.transform.position);
		// The back cube has nothing behind it: once it is gone, space and the number keys do nothing.
		Play.Do ("click 1 512 384", "click 1 512 384", "key space", "key 1");
		Assert.False (SaveLoad.highlighted);
		// 26 - 2 = 24: once nothing is behind, nothing is selected, so space and 1 change nothing.
		Assert.Equal (24, Play.Cubes.Length);
		foreach (GameObject cube in Play.Cubes.Skip (1)) {
			UnityEngine.Object.Destroy (cube);
		}
		// Unity removes destroyed objects only at the end of the frame, so the wait lets Cubes
		// shrink to one.
		Play.Do ("wait 0.1");
		SaveLoad.highlighted = Play.Cubes [0];
		Play.Do ("click 1 512 384");
		// A right click on the only cube left does not delete it.
		Assert.Single (Play.Cubes);
	}

	[Fact]
	public void RAndTheMiddleButtonSplitTheSelectionAndRBringsTheCameraBack ()
	{
		Play.Name ("split");
		Vector3 start = Camera.main.transform.position;
		float size = Size (SaveLoad.highlighted);
		Play.Do ("key e");
		Assert.NotEqual (start, Camera.main.transform.position);
		Play.Do ("key r");
		Assert.Equal (start, Camera.main.transform.position);
		Assert.Equal (53, Play.Cubes.Length);
		// The 1E-3 tolerance absorbs float error in the scale after dividing by 3.
		Assert.Equal (27, Play.Cubes.Count (c => Math.Abs (Size (c) - size / 3) < 1E-3));
		Play.Do ("click 2 512 384");
		// The middle button splits again: 53 - 1 + 27 = 79.
		Assert.Equal (79, Play.Cubes.Length);
	}

	[Fact]
	public void KeysMoveTheSelectionToTheNeighbour ()
	{
		Play.Name ("move");
		GameObject front = Play.Front;
		Play.SelectFront ();
		Play.Do ("key a");
		Assert.Equal (front.transform.position + Vector3.right * Size (front), SaveLoad.highlighted.transform.position);
	}

	[Fact]
	public void ShiftAndTheWheelShadeAndNumberKeysPaintFromTheEditablePalette ()
	{
		Play.Name ("colours");
		Play.SelectFront ();
		Renderer renderer = SaveLoad.highlighted.GetComponent<Renderer> ();
		float red = renderer.material.color.r;
		Play.Do ("hold leftshift", "scroll 1", "release leftshift");
		Assert.Equal (red - 0.01f, renderer.material.color.r, 4);
		Assert.Equal (0.5f, renderer.material.color.a);
		Play.Do ("key 1");
		// Key 1 applies palette entry EE0000, so red becomes 238 / 255.
		Assert.Equal (0xEE / 255f, renderer.material.color.r, 4);
		Play.Do ("key escape");
		Play.Click ("Colors");
		Play.Click ("EE0000");
		// Six backspaces clear the six hex digits before the new colour is typed.
		Play.Do (Enumerable.Repeat ("key backspace", 6).Append ("type 00FF00").ToArray ());
		Play.Click ("Save");
		Play.Do ("key 1");
		// Play.Start does not reset the palette, so the static field is set back here for later
		// tests; the cube is already painted green.
		SaveLoad.thecolor1 = "EE0000";
		Assert.Equal (0, renderer.material.color.r);
		Assert.Equal (1, renderer.material.color.g);
	}

	[Fact]
	public void KeysFlyTheCameraAndTheMouseSteersIt ()
	{
		Play.Name ("fly");
		Transform camera = Camera.main.transform;
		Vector3 start = camera.position, forward = camera.forward;
		Play.Do ("key w");
		// At speed 1, w moves the camera by exactly one unit along its forward vector.
		Assert.Equal (start + forward, camera.position);
		Play.Do ("click 0 1000 384", "wait 2");
		// Holding a click right of centre for two seconds turns the camera, lowering forward.x by
		// more than 0.1.
		Assert.True (camera.forward.x < forward.x - 0.1f);
	}

	[Fact]
	public void TheWheelStepsTheSpeedByTenthsBelowOneAndByOnesUpToThirty ()
	{
		Play.Name ("speed");
		Play.Do ("scroll -1");
		Assert.Equal (0.9f, SaveLoad.speed, 4);
		Play.Do ("scroll 1");
		Assert.Equal (1, SaveLoad.speed, 4);
		// From 1, 29 steps up reach 30; the extra 6 show that the speed stops at 30.
		Play.Do (Enumerable.Repeat ("scroll 1", 35).ToArray ());
		Assert.Equal (30, SaveLoad.speed, 4);
	}

	[Fact]
	public void EscapeOpensTheMenuWhoseButtonsCloseRestartAndQuit ()
	{
		Play.Name ("menus");
		Play.Do ("key r", "key escape");
		Assert.True (Play.Drawn ("Straight Cube Game"));
		Play.Click ("Exit Menu");
		Assert.True (Play.Drawn ("Working on menus"));
		Play.Do ("key escape");
		Play.Click ("New Game");
		Assert.Equal (27, Play.Cubes.Length);
		Assert.True (Play.Drawn ("Name Your Sculpture"));
		Play.Do ("key escape");
		Play.Click ("Quit");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ClickingAMarkerTakesTheCameraToIt ()
	{
		GameObject marker = GameObject.CreatePrimitive (PrimitiveType.Cube);
		marker.tag = "clickerious";
		marker.transform.position = Camera.main.transform.position + Camera.main.transform.forward * 50;
		Play.ClickAt (marker.transform.position);
		// The marker starts 50 units ahead, and clicking it leaves the camera 7 units from it.
		Assert.Equal (7, (Camera.main.transform.position - marker.transform.position).magnitude, 3);
	}
}
