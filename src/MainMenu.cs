/*
 * Runs the game's IMGUI menu as a state machine: currentMenu picks the panel OnGUI draws, and
 * buttons, keys and clicks move it between panels. Start makes a placeholder Game.current and
 * schedules two repeating timed saves named after Game.current.knight.name. Panels read and write
 * SaveLoad's static fields (camerapause, the nine color strings, savedGames, targetFolder, speed)
 * and the notice and export fields of the saveMesh component on the Main Camera. Picking a save or
 * an .obj destroys every object tagged Cubes or Import before SaveLoad.AfterLoad or
 * SaveLoad.ImportLoad runs.
 */
using UnityEngine;
using System;
using System.IO;

public class MainMenu : MonoBehaviour
{
	public int receiver = 0;

	/// <summary>
	/// Each value selects one branch of OnGUI; MainMenu pauses the camera through
	/// SaveLoad.camerapause and Toggle, the in-game overlay, unpauses it.
	/// </summary>
	public enum Menu
	{
		MainMenu,
		NewGame,
		Toggle,
		Import,
		Auto,
		Colors,
		Continue
	}

	/// <summary>
	/// Starts on MainMenu, which on its first pass sees the "default" name and jumps to NewGame.
	/// </summary>
	public Menu currentMenu = Menu.MainMenu;


	/// <summary>
	/// Set only by Straight, as 12-hour hh:mm:ss with no AM/PM; null until the first timed save, so
	/// the overlay shows just "Autosave on " before then.
	/// </summary>
	private string lastSaveTime;
	/// <summary>
	/// Full path of the last .obj picked in the Import panel.
	/// </summary>
	public string import = string.Empty;
	/// <summary>
	/// Shared by the Continue and Import lists, so a scroll offset carries over from one to the
	/// other.
	/// </summary>
	public Vector2 scrollPosition;

	/// <summary>
	/// Private and never reassigned in this class, so both timers save and the overlay shows the
	/// autosave line.
	/// </summary>
	private bool timedSaves = true;

	/// <summary>
	/// Text typed in the NewGame panel, capped at 20 characters by its TextField.
	/// </summary>
	string sculptureName = string.Empty;

	// Use this for initialization
	void Start ()
	{

		// The "default" name marks an unnamed session; OnGUI's MainMenu branch uses it to send the
		// player to NewGame.
		Game.current = new Game ();
		Game.current.knight.name = "default";
		// Methods are invoked by name: Straight first runs at 60 s then every 60 s, Autosave at 70
		// s then every 70 s; renaming either method without its string stops that timer.
		InvokeRepeating ("Straight", 60F, 60F);
		InvokeRepeating ("Autosave", 70F, 70F);

	}

	void Update ()
	{
		
	}

	/// <summary>
	/// Overwrites the main .gd save of the current name and records when it happened for the
	/// overlay.
	/// </summary>
	void Straight ()
	{
		// Both timed saves are skipped whenever timedSaves is false.
		if (timedSaves == true) {
			lastSaveTime = DateTime.Now.ToString ("hh:mm:ss");
			SaveLoad.Save (Game.current.knight.name + ".gd");
		}
	}

	/// <summary>
	/// Writes a separate backup, so name "vase" gives "vase - Autosave.bak" next to "vase.gd".
	/// </summary>
	void Autosave ()
	{
		if (timedSaves == true) {
			SaveLoad.Save (Game.current.knight.name + " - Autosave.bak");
		}
	}

	float GetFloat (string stringValue, float defaultValue)
	{
		float returnValue = defaultValue;
		float.TryParse (stringValue, out returnValue);
		return returnValue;
	}


	/// <summary>
	/// Unity calls this for every GUI event, several times a frame, so key checks and drawing
	/// repeat per event; every layout group opened here must be closed in reverse order at the end.
	/// </summary>
	void OnGUI ()
	{
		// Recreated as false on each call, so Escape always flips it to true and opens MainMenu.
		bool pauseMenu = false;

		GUIStyle myStyle = new GUIStyle (GUI.skin.label);
		myStyle.fontSize = 12;

		GUI.backgroundColor = Color.blue;
		// The full-screen area with flexible space on both sides of the vertical group centers the
		// layout panels.
		GUILayout.BeginArea (new Rect (0, 0, Screen.width, Screen.height));

		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.BeginVertical ();
		GUILayout.FlexibleSpace ();
		// F10 saves the .gd under the current name and shows the Auto Saved panel.
		if (Input.GetKeyUp (KeyCode.F10)) {
			SaveLoad.Save (Game.current.knight.name + ".gd");
			currentMenu = Menu.Auto;
		}

		if (Input.GetKeyUp (KeyCode.Escape)) {
			pauseMenu = !pauseMenu;
			if (pauseMenu) {
				currentMenu = Menu.MainMenu;
			} else {
				currentMenu = Menu.Toggle;
			}
		}
			
		// A notice of 1 shows the export success notice; any other positive value shows the
		// limited-edition notice. Ok sets it back to 0 to hide both.
		if (GameObject.Find ("Main Camera").GetComponent<saveMesh> ().notice > 0) {
			if (GameObject.Find ("Main Camera").GetComponent<saveMesh> ().notice == 1) {
				GUILayout.Box ("Exported to straightcubes in Documents");
				GUILayout.Space (10);
			} else {
				GUILayout.Box ("Only Export to .obj is limited. cubesculpt.example");
				GUILayout.Space (5);
				GUILayout.Box ("100 cubes max on Limited version. Please upgrade");
				GUILayout.Space (5);
				GUILayout.Box ("Please test it out on 100");
				GUILayout.Space (5);
				GUILayout.Box ("cubesculpt.example");
				GUILayout.Space (5);
			}

			if (GUILayout.Button ("Ok")) {
				currentMenu = Menu.Toggle;
				// Zero hides both notices on the next GUI event.
				GameObject.Find ("Main Camera").GetComponent<saveMesh> ().notice = 0;
			}
		}

		if (currentMenu == Menu.MainMenu) {
			SaveLoad.camerapause = true;
			GUI.backgroundColor = Color.blue;
			// These labels use fixed rectangles outside the layout, 20 px apart down the right
			// edge.
			GUI.Label (new Rect (Screen.width - 180, 10, 180, 80), "Copyright (C) cubesculpt.example", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 30, 180, 80), "Double Click to add", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 50, 340, 80), "Press Space to add Cube", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 70, 340, 80), "Left Mouse To Select Cube", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 90, 340, 80), "Middle Mouse or R To Rubix", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 110, 340, 80), "Right Mouse To Delete Cube", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 130, 340, 80), "R to Reset Camera", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 150, 340, 80), "Mousescroll to fly faster", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 170, 340, 80), "MouseScroll Shift adjust color", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 190, 340, 80), "ASDW to move", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 210, 340, 80), "Q & E to go up and down", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 230, 340, 80), "X to Export to mydocuments", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 250, 340, 80), "F10 To AutoSave", myStyle);
			GUI.Label (new Rect (Screen.width - 180, 270, 340, 80), "1-9 color history", myStyle);
			GUILayout.Box ("Straight Cube Game");
			GUILayout.Space (10);

			// An unnamed session is replaced by a fresh Game and sent to NewGame before any button
			// here is shown.
			if (Game.current.knight.name == "default") {
				Game.current = new Game ();
				currentMenu = Menu.NewGame;
			}

			if (GUILayout.Button ("New Game")) {
				Game.current = new Game ();
				// Reloads the scene at build index 0.
				Application.LoadLevel (0);
			}

			if (GUILayout.Button ("Load")) {
				// The Continue panel then lists SaveLoad.savedGames.
				SaveLoad.Load ();
				currentMenu = Menu.Continue;
			}

			if (GUILayout.Button ("Import")) {
				currentMenu = Menu.Import;
			}

			if (GUILayout.Button ("Export To Obj")) {
				// Setting export to 1 asks the saveMesh component on the camera to export.
				GameObject.Find ("Main Camera").GetComponent<saveMesh> ().export = 1;
				currentMenu = Menu.Toggle;
			}

			if (GUILayout.Button ("Colors")) {

				currentMenu = Menu.Colors;
			}

			if (GUILayout.Button ("Exit Menu")) {
				currentMenu = Menu.Toggle;
			}

			if (GUILayout.Button ("Quit")) {
				Application.Quit ();
				currentMenu = Menu.Toggle;
			}
			// Sixteen 10 px spaces add 160 px below the buttons.
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
			GUILayout.Space (10);
		
		} else if (currentMenu == Menu.Colors) {
			GUILayout.Box ("Set your Colours");
			GUILayout.Space (10);
			GUILayout.Label ("Numbers 1-9 hex colors");
			// Each field writes straight back to SaveLoad, so edits apply at once; seven
			// characters fit a '#' plus six hex digits. Save below only leaves the panel.
			SaveLoad.thecolor1 = GUILayout.TextField (SaveLoad.thecolor1, 7);
			SaveLoad.thecolor2 = GUILayout.TextField (SaveLoad.thecolor2, 7);
			SaveLoad.thecolor3 = GUILayout.TextField (SaveLoad.thecolor3, 7);
			SaveLoad.thecolor4 = GUILayout.TextField (SaveLoad.thecolor4, 7);
			SaveLoad.thecolor5 = GUILayout.TextField (SaveLoad.thecolor5, 7);
			SaveLoad.thecolor6 = GUILayout.TextField (SaveLoad.thecolor6, 7);
			SaveLoad.thecolor7 = GUILayout.TextField (SaveLoad.thecolor7, 7);
			SaveLoad.thecolor8 = GUILayout.TextField (SaveLoad.thecolor8, 7);
			SaveLoad.thecolor9 = GUILayout.TextField (SaveLoad.thecolor9, 7);


			if (GUILayout.Button ("Save")) {			
				currentMenu = Menu.Toggle;
			}
			
		} else if (currentMenu == Menu.NewGame) {
			GUILayout.Box ("Name Your Sculpture");
			GUILayout.Space (10);
			sculptureName = GUILayout.TextField (sculptureName, 20);

			if (GUILayout.Button ("Save")) {
				// A non-empty name whose .gd already exists in the save folder is replaced in the
				// field by an error message and nothing is saved.
				if (sculptureName != "error duplicate" && sculptureName != string.Empty && File.Exists (SaveLoad.targetFolder + "save/" + sculptureName + ".gd")) {
					sculptureName = "error, try something else";
				} else {
					// Saving immediately creates the .gd, so a second attempt with the same name
					// hits the check above.
					Game.current = new Game ();
					Game.current.knight.name = sculptureName;
					SaveLoad.Save (Game.current.knight.name + ".gd");
				
					currentMenu = Menu.Toggle;
				}
			}
			GUILayout.Space (10);
			if (GUILayout.Button ("Load")) {
				
				SaveLoad.Load ();
				currentMenu = Menu.Continue;
				
			}			

		} else if (currentMenu == Menu.Toggle) {
			SaveLoad.camerapause = false;
			// A clear background makes the overlay labels float over the scene.
			GUI.backgroundColor = Color.clear;
			GUI.Label (new Rect (Screen.width - 194, 10, 194, 80), "cubesculpt.example", myStyle);
			GUI.Label (new Rect (Screen.width - 194, 30, 194, 80), "Upgrade to Pro Version", myStyle);
			GUI.Label (new Rect (Screen.width - 194, 50, 194, 80), "Press Escape for Menu", myStyle);
			GUI.Label (new Rect (Screen.width - 194, 70, 194, 80), "F10 To Save", myStyle);
			GUI.Label (new Rect (Screen.width - 194, 90, 194, 80), "Working on " + Game.current.knight.name, myStyle);
			if (timedSaves == true) {
				GUI.Label (new Rect (Screen.width - 194, 110, 194, 80), "Autosave on " + lastSaveTime, myStyle);

			}

			// Rounded to two decimals, so 1.2345 shows as 1.23.
			GUI.Label (new Rect (Screen.width - 194, 130, 194, 80), "Speed " + Math.Round (SaveLoad.speed, 2), myStyle);

		} else if (currentMenu == Menu.Auto) {

			GUILayout.Box ("Auto Saved");
			GUILayout.Space (10);
			if (GUILayout.Button ("Ok")) {
				currentMenu = Menu.Toggle;
			}
			
		} else if (currentMenu == Menu.Continue) {
			
			GUI.backgroundColor = Color.blue;

			GUILayout.Box ("Select Save File");
			GUILayout.Space (10);


			scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width (400));
			GUILayout.BeginVertical (GUI.skin.box);
			
			foreach (Game f in SaveLoad.savedGames) {	
				
				GUILayout.Label (f.knight.name, GUI.skin.box, GUILayout.ExpandWidth (true));
				
				// On MouseDown, GetLastRect is the label just drawn, so a click inside it picks
				// that game.
				if (Event.current.type == EventType.MouseDown)
					if (GUILayoutUtility.GetLastRect ().Contains (Event.current.mousePosition)) {
					
						// The picked save becomes the current game before the scene is cleared.
						Game.current = f;
						currentMenu = Menu.Toggle;
						GameObject[] cubes = GameObject.FindGameObjectsWithTag ("Cubes");
			
						foreach (GameObject cube in cubes) {
			
							// Destroy takes effect at the end of the frame, after AfterLoad has
							// run, but only objects found here are removed.
							UnityEngine.Object.Destroy (cube);	
					
						}

						GameObject[] imports = GameObject.FindGameObjectsWithTag ("Import");
						
						foreach (GameObject cube in imports) {
							
							UnityEngine.Object.Destroy (cube);	
							
						}
					
						SaveLoad.AfterLoad ();
					}
				
			}

			GUILayout.EndVertical ();
			GUILayout.EndScrollView ();
			GUILayout.Space (10);

			if (GUILayout.Button ("Cancel")) {
				currentMenu = Menu.MainMenu;
			}
		} else if (currentMenu == Menu.Import) {

			GUI.backgroundColor = Color.blue;
			
			GUILayout.Box ("Select .obj File");
			GUILayout.Space (10);


			scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width (400));
			GUILayout.BeginVertical (GUI.skin.box);
			

			// The folder is read again on every GUI event, so new exports show at once.
			DirectoryInfo dinfo = new DirectoryInfo (SaveLoad.targetFolder + "export");

			FileInfo[] files = dinfo.GetFiles ("*.obj");

			//Sort by last write time descending
			DateTime[] writeTimes = new DateTime[files.Length];
			// Write times form a key array parallel to files.
			for (int i = 0; i < files.Length; i++)
				writeTimes [i] = files [i].LastWriteTime;

			// Array.Sort with a key array reorders files by write time, oldest first; reversing then
			// puts the newest first.
			Array.Sort (writeTimes, files);
			Array.Reverse (files);

			foreach (FileInfo file in files) {	
				
				GUILayout.Label (file.Name, GUI.skin.box, GUILayout.ExpandWidth (true));
				
				if (Event.current.type == EventType.MouseDown)
					if (GUILayoutUtility.GetLastRect ().Contains (Event.current.mousePosition)) {
					
						// The session is named after the file, extension included, so "chair.obj"
						// is saved as "chair.obj.gd".
						Game.current = new Game ();
						Game.current.knight.name = file.Name;
						SaveLoad.Save (Game.current.knight.name + ".gd");
						import = file.FullName;

						GameObject[] cubes = GameObject.FindGameObjectsWithTag ("Cubes");
			
						foreach (GameObject cube in cubes) {
			
							UnityEngine.Object.Destroy (cube);	
					
						}

						GameObject[] imports = GameObject.FindGameObjectsWithTag ("Import");
						
						foreach (GameObject cube in imports) {
							
							UnityEngine.Object.Destroy (cube);	
	
						}

						// ImportLoad runs while the old objects are still in the scene, since
						// their Destroy calls take effect at the end of the frame.
						SaveLoad.ImportLoad ();
						// Requires an Organix component on this GameObject; its WaitASec coroutine
						// is started by name with 1 as argument.
						GetComponent<Organix> ().StartCoroutine ("WaitASec", 1F);
						currentMenu = Menu.Toggle;

					}
				
			}
			
			GUILayout.EndVertical ();
			GUILayout.EndScrollView ();
			GUILayout.Space (10);
			
			if (GUILayout.Button ("Cancel")) {
				currentMenu = Menu.MainMenu;
			}
		}


		// These close the groups opened at the top, in reverse order, so every path through the
		// branches above must leave them balanced.
		GUILayout.FlexibleSpace ();
		GUILayout.EndVertical ();
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();

		GUILayout.EndArea ();
	}
}
