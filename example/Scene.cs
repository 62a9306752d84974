// The host's part, not the game's: the scene that Unity would load as level 0.
using UnityEngine;

public static class Scene
{
	public static void Build ()
	{
		GameObject camera = new GameObject ();
		camera.name = "Main Camera";
		camera.AddComponent<Camera> ();
		camera.AddComponent<CharacterController> ();
		camera.AddComponent<Cameracliqerio> ();
		camera.AddComponent<cliclerious> ();
		camera.AddComponent<saveMesh> ();
		// The point the camera looks toward.
		new GameObject ().name = "Mouse";
		new GameObject ().name = "TheHive";
		GameObject events = new GameObject ();
		events.name = "EventSystem";
		events.AddComponent<MainMenu> ();
		events.AddComponent<Organix> ();
		events.AddComponent<Gameplay> ();
	}
}
