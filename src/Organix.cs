/*
 * Runs a Unity cube editor: the Organix behaviour turns keyboard and mouse input each frame into
 * selecting, stacking, deleting, moving and recolouring cubes, and keeps the current selection,
 * its colour and the face direction in static fields of SaveLoad. A left click raycasts from the
 * mouse, stores the hit face as incomingVec and makes the hit cube the highlighted one. Later
 * input acts relative to that face, either by placing a new cube beside it or through direction
 * vectors rebuilt by SetDirections. The cliclerious behaviour moves the camera to clicked objects.
 * The static cliqerios class holds a matching face-to-direction mapping and small scene helpers.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Mutable integer triple whose coordinates are settable properties, so it can be built empty and
/// filled in later.
/// </summary>
public sealed class Vector3Int
{
	public int x { get; set; }
	public int y { get; set; }
	public int z { get; set; }

	public Vector3Int() { }
	public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
}
public class Organix : MonoBehaviour {
		
	Ray ray;
	RaycastHit hit;
	int h = 0;
	public string cubeq = "Cube";
	float newsize;
	private bool toggle = true;
	public float catchTime = 0.25f;

	
	float lastClickTime ;
	bool doubleClick = false;

	float x;
	float y;
	float z;
	float r;
	float g;
	float b;

/// <summary>
/// Root data folder under the user's Documents. Start creates it together with its save, import and
/// export subfolders.
/// </summary>
static string targetFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) +
"/" +
"straightcubes";

	GameObject cam;
/// <summary>
/// Toggles fullscreen, makes sure the data folders exist and, when the scene has no object tagged
/// "Cubes", seeds one cube and selects it, so Update always has a cube to start from.
/// </summary>
void Start() {
	Screen.fullScreen = !Screen.fullScreen;
	cam = GameObject.Find("Main Camera");

	// Each level is checked and created separately, so existing folders and their files are left
	// as they are.
	if (!Directory.Exists(Organix.targetFolder)){
	
	Directory.CreateDirectory(Organix.targetFolder);
	  } 
	if (!Directory.Exists(Organix.targetFolder + "/save")){
	
	    Directory.CreateDirectory(Organix.targetFolder + "/save");
	  } 
	if (!Directory.Exists(Organix.targetFolder + "/import")){
	
	  Directory.CreateDirectory(Organix.targetFolder + "/import");
	  } 
	  if (!Directory.Exists(Organix.targetFolder + "/export")){
	
	  Directory.CreateDirectory(Organix.targetFolder + "/export");
	  } 


	 if( GameObject.FindGameObjectsWithTag("Cubes").Length < 1) {
	  SaveLoad.highlighted = SaveLoad.cube(1.25047f,1.25047f,1.25047f,100.25047f,"Cubes"); SaveLoad.rubix(1.25047f,1.25047f,1.25047f); SaveLoad.SetDirections(); SaveLoad.LookAtHive();}}   
 
    /// <summary>
    /// Coroutine that gives every "temp" object a BoxCollider and a Rigidbody frozen in position
    /// and rotation. It waits, runs the import load while those colliders exist, waits again, then
    /// strips the physics components. Each wait lasts waitTime seconds.
    /// </summary>
    IEnumerator WaitASec(float waitTime) {
				foreach (GameObject gameOb in GameObject.FindGameObjectsWithTag("temp")) {
	gameOb.AddComponent<BoxCollider>();
     gameOb.AddComponent<Rigidbody>();
     gameOb.transform.GetComponent<Rigidbody>().isKinematic = false; gameOb.transform.GetComponent<Rigidbody>().constraints =  RigidbodyConstraints.FreezePosition| RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY|RigidbodyConstraints.FreezeRotationZ; 
	}
        yield return new WaitForSeconds(waitTime);
        SaveLoad.Importloadprocess(); 
        yield return new WaitForSeconds(waitTime);
    
        
				foreach (GameObject gameOb in GameObject.FindGameObjectsWithTag("temp")) {
	Destroy(gameOb.GetComponent<Rigidbody>());
     Destroy(gameOb.GetComponent<BoxCollider>());
	Destroy(gameOb.GetComponent<MeshCollider>());
	}
		Debug.Log ("Waited a sec");
    }
	/// <summary>
	/// Handles every input separately in one frame, so several actions can fire together. For
	/// example, releasing r both re-aims the camera and runs the rubix step further down.
	/// </summary>
	void Update() {
	
	
	// A double click sets doubleClick further down, so the stacked cube appears on the following
	// frame.
	if ((Input.GetKeyDown("space") || doubleClick) && SaveLoad.highlighted) {
       doubleClick = false;
         // Edge length is read from the x scale alone, which assumes cubes are scaled uniformly.
         float edge =SaveLoad.highlighted.transform.localScale.x;
        // Assigning a material resets its colour, so the stored colour is applied again straight
        // after every swap.
        SaveLoad.highlighted.GetComponent<Renderer>().material = SaveLoad.newMat;
  SaveLoad.highlighted.GetComponent<Renderer>().material.color = SaveLoad.thecolor;
  // The new cube sits one edge away along the clicked face. Example: at z = 2 with edge = 1.25, a
  // front-face click gives a cube at z = 0.75. If incomingVec matches none of the six faces, no
  // cube is made and the selection only has its material reset.
  if(SaveLoad.incomingVec == new Vector3 (0,-1,-1)){
        // incomingVec is the face normal minus Vector3.up. The front face, normal (0,0,-1), gives
        // (0,-1,-1), and the top face, (0,1,0), gives (0,0,0). Unity's Vector3 == allows tiny
        // float error.
        SaveLoad.highlighted  = SaveLoad.cube(SaveLoad.highlighted.transform.position.x,SaveLoad.highlighted.transform.position.y,SaveLoad.highlighted.transform.position.z -   edge, edge, "Cubes");}
        if(SaveLoad.incomingVec == new Vector3 (0,-1,1)){
       SaveLoad.highlighted  = SaveLoad.cube(SaveLoad.highlighted.transform.position.x,SaveLoad.highlighted.transform.position.y,SaveLoad.highlighted.transform.position.z + edge, edge, "Cubes"); }
       if(SaveLoad.incomingVec == new Vector3 (0,0,0)){
        SaveLoad.highlighted  = SaveLoad.cube(SaveLoad.highlighted.transform.position.x,SaveLoad.highlighted.transform.position.y + edge,SaveLoad.highlighted.transform.position.z, edge, "Cubes");}
        if(SaveLoad.incomingVec == new Vector3 (0,-2,0)){
       SaveLoad.highlighted  = SaveLoad.cube(SaveLoad.highlighted.transform.position.x,SaveLoad.highlighted.transform.position.y - edge,SaveLoad.highlighted.transform.position.z, edge, "Cubes"); }
if(SaveLoad.incomingVec == new Vector3 (-1,-1,0)){
       SaveLoad.highlighted  = SaveLoad.cube(SaveLoad.highlighted.transform.position.x - edge ,SaveLoad.highlighted.transform.position.y,SaveLoad.highlighted.transform.position.z, edge, "Cubes"); }
       if(SaveLoad.incomingVec == new Vector3 (1,-1,0)){
        SaveLoad.highlighted  = SaveLoad.cube(SaveLoad.highlighted.transform.position.x + edge,SaveLoad.highlighted.transform.position.y,SaveLoad.highlighted.transform.position.z, edge, "Cubes"); }
      // The new cube becomes the selection and takes the hover material plus the previous cube's
      // colour.
      SaveLoad.highlighted.GetComponent<Renderer>().material = SaveLoad.hover;
   SaveLoad.highlighted.GetComponent<Renderer>().material.color = SaveLoad.thecolor;
      
       }
if (Input.GetKeyUp("r")) {
	 SaveLoad.LookAtHive();
}

// WASD moves the selection using the direction vectors last set by SetDirections, so their meaning
// depends on the face that was clicked.
if (Input.GetKeyUp("a") && SaveLoad.highlighted) {
	 SaveLoad.MoveSelection(SaveLoad.vectorleft);
}
if (Input.GetKeyUp("d") && SaveLoad.highlighted) {
	 SaveLoad.MoveSelection(SaveLoad.vectorright);
}
if (Input.GetKeyUp("s") && SaveLoad.highlighted) {
	 SaveLoad.MoveSelection(SaveLoad.vectordown);
}
if (Input.GetKeyUp("w") && SaveLoad.highlighted) {
	 SaveLoad.MoveSelection(SaveLoad.vectorup);
}

if( Input.GetMouseButtonDown(0)  && !SaveLoad.camerapause) {
  
     // Two clicks less than catchTime apart count as a double click. Clicks at 3.00 s and 3.20 s
     // give 0.20 < 0.25. The flag is set whether or not the raycast below hits anything.
     if (Time.time - lastClickTime < catchTime)  {
            doubleClick = true;
        }
        else  {
            doubleClick = false;
        }
        lastClickTime= Time.time;

      ray = Camera.main.ScreenPointToRay(Input.mousePosition);
         
      if (Physics.Raycast(ray, out hit)){
                	        if (hit.collider.gameObject.tag == "Cubes")
            {
            	SaveLoad.incomingVec = hit.normal - Vector3.up;
            	 SaveLoad.SetDirections();
  if(SaveLoad.highlighted){
	   // Before switching, the old selection returns to the plain material with the colour it had.
	   SaveLoad.thecolor = SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color;
SaveLoad.highlighted.GetComponent<Renderer>().material = SaveLoad.newMat;
SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.thecolor;
 
  }
  
            	 // thecolor ends up holding the newly selected cube's own colour, which stacked
            	 // cubes then copy.
            	 SaveLoad.thecolor = hit.collider.gameObject.GetComponent<Renderer>().material.color;
            	hit.collider.gameObject.GetComponent<Renderer>().material = SaveLoad.hover;
            	 	 
            	 hit.collider.gameObject.transform.GetComponent<Renderer>().material.color = SaveLoad.thecolor;
            	

SaveLoad.highlighted = hit.collider.gameObject;
          
}}
}


    // Deletion needs more than one cube, so the last one is kept.
    if (Input.GetMouseButtonDown(1) && GameObject.FindGameObjectsWithTag("Cubes").Length > 1 && SaveLoad.highlighted) {
    	 SaveLoad.SetDirections();
// The ray starts at the selected cube's centre and goes along backward, into the cube from the
// clicked face. A cube hit that way becomes the new selection.
if (Physics.Raycast(SaveLoad.highlighted.transform.position, SaveLoad.backward ,out hit)){
                	Destroy (SaveLoad.highlighted);
        if (hit.collider.gameObject.tag == "Cubes")
            {
            	 SaveLoad.thecolor = hit.collider.gameObject.GetComponent<Renderer>().material.color;
            	hit.collider.gameObject.GetComponent<Renderer>().material = SaveLoad.hover;
            	 	 
            	 hit.collider.gameObject.transform.GetComponent<Renderer>().material.color = SaveLoad.thecolor;
            	 SaveLoad.highlighted = hit.collider.gameObject;
}
}
else {
	
             Destroy (SaveLoad.highlighted);
}
}
	   if (Input.GetMouseButtonDown(2) || Input.GetKeyUp("r")) {
	   	if(SaveLoad.highlighted){
 SaveLoad.thecolor = SaveLoad.highlighted.GetComponent<Renderer>().material.color;
   // Captures the selection's position and a third of its edge before calling rubix at that point.
   x = SaveLoad.highlighted.transform.position.x ; y = SaveLoad.highlighted.transform.position.y ;  z = SaveLoad.highlighted.transform.position.z; newsize = SaveLoad.highlighted.transform.localScale.x / 3;
             SaveLoad.rubix(x,y,z); 
}
      }
        if (Input.GetAxis("Mouse ScrollWheel") < 0 && Input.GetKey(KeyCode.LeftShift) && SaveLoad.highlighted) {
        // Each channel is turned to a string and parsed back, then clamped at zero. Shift plus
        // scrolling down brightens all three channels by 0.01 per frame and fixes alpha at 0.5,
        // and scrolling up darkens them.
        r = SaveLoad.GetFlt(SaveLoad.highlighted.GetComponent<Renderer>().material.color.r.ToString(), 0); g = SaveLoad.GetFlt(SaveLoad.highlighted.GetComponent<Renderer>().material.color.g.ToString(), 0); b = SaveLoad.GetFlt(SaveLoad.highlighted.GetComponent<Renderer>().material.color.b.ToString(), 0);
     
       if(r < 0) { r = 0; }
     if(g < 0) { g = 0; }
    if(b < 0)  { b = 0; }
        SaveLoad.highlighted.GetComponent<Renderer>().material.color = new Color(r + 0.01f, g + 0.01f, b + 0.01f, 0.5f);
     
     }

        if (Input.GetAxis("Mouse ScrollWheel") > 0 && Input.GetKey(KeyCode.LeftShift) && SaveLoad.highlighted) {
        r = SaveLoad.GetFlt(SaveLoad.highlighted.GetComponent<Renderer>().material.color.r.ToString(), 0); g = SaveLoad.GetFlt(SaveLoad.highlighted.GetComponent<Renderer>().material.color.g.ToString(), 0); b = SaveLoad.GetFlt(SaveLoad.highlighted.GetComponent<Renderer>().material.color.b.ToString(), 0);

        if (r < 0)
        {
            r = 0;
        }
        if (g < 0)
        {
            g = 0;
        }
        if (b < 0)
        {
            b = 0;
        }
        SaveLoad.highlighted.GetComponent<Renderer>().material.color = new Color(r - 0.01f, g - 0.01f, b - 0.01f, 0.5f);

    }
    if (Input.GetKeyDown("1") && SaveLoad.highlighted) {
	   // Keys 1 to 9 apply palette colours that are stored as strings and converted by StrtoColor.
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor1);
       }
       if (Input.GetKeyDown("2") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor2);
       }
       if (Input.GetKeyDown("3") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor3);
       }
       if (Input.GetKeyDown("4") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor4);
       }
       if (Input.GetKeyDown("5") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor5);
       }
       if (Input.GetKeyDown("6") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor6);
       }
       if (Input.GetKeyDown("7") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor7);
       }
       if (Input.GetKeyDown("8") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor8);
       }
       if (Input.GetKeyDown("9") && SaveLoad.highlighted) {
	   SaveLoad.highlighted.transform.GetComponent<Renderer>().material.color = SaveLoad.StrtoColor(SaveLoad.thecolor9);
       }
    }
}
    
/// <summary>
/// Lets the user fly the camera to an object tagged "clickerious" with a left click.
/// </summary>
public class cliclerious : MonoBehaviour {

	Ray ray;
	RaycastHit hit;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0)) {

		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit))
		{
			 if (hit.collider.gameObject.tag == "clickerious")
            {
            	CharacterController controller = GameObject.Find("Main Camera").GetComponent<CharacterController>();
            	// The camera is moved straight onto the target, then its CharacterController backs
            	// it 7 units along the view direction so the target stays in front.
            	GameObject.Find("Main Camera").transform.position = hit.collider.gameObject.transform.position;
        controller.Move(-Camera.main.transform.forward * 7);
        // LookAt turns this script's own object toward the target, not necessarily the camera.
        transform.LookAt(hit.collider.gameObject.transform);
            }
        }
		}
	}
}
/// <summary>
/// Static helpers: a face-to-direction mapping, cube creation and thin wrappers over Unity object
/// calls.
/// </summary>
public static class cliqerios {
public static string targetFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) +
	"/" +
	"test" +
	"/";
	public static Ray ray;
	public static RaycastHit hit;
public static Vector3 vectorleft;
 public static Vector3 vectorright;
 public static Vector3 vectorup;
 public static Vector3 vectordown;
 public static Vector3  incomingVec;
 public static Vector3 forward;
 public static Vector3 backward;
	 
	 /// <summary>
	 /// Raycasts from the mouse and, when the hit object is tagged "Mouse", sets six direction
	 /// vectors for the clicked face. If no object, tag or face matches, every vector keeps its
	 /// earlier value.
	 /// </summary>
	 public static void direction(){
	 ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit))
		{
			 if (hit.collider.gameObject.tag == "Mouse")
            {
   incomingVec = hit.normal - Vector3.up;
  // On side faces, left and right run along the face and up and down are world up and down.
  // forward always equals the face normal and backward points into the cube. For the front face,
  // forward is Vector3.back, (0,0,-1).
  if(incomingVec == new Vector3 (0,-1,-1)){
    vectorleft = Vector3.left;
    vectorright = Vector3.right;
    	 vectorup = Vector3.up;
      vectordown = Vector3.down;
         forward =Vector3.back;
     backward = Vector3.forward; }
     	  if(incomingVec == new Vector3 (0,-1,1)){
        vectorleft = Vector3.right;
    vectorright = Vector3.left;
    	 vectorup = Vector3.up;
      vectordown = Vector3.down;
         forward =Vector3.forward;
 backward = Vector3.back; }
 if(incomingVec == new Vector3 (0,0,0)){
 // On the top and bottom faces, left, right, up and down follow the camera's right and forward
 // axes, so movement matches the screen. On the bottom face up and down are swapped.
 vectorleft = -Camera.main.transform.right;
    	 vectorright = Camera.main.transform.right;
    	 vectorup = Camera.main.transform.forward;
      vectordown = -Camera.main.transform.forward;
      forward = Vector3.up;
 backward = Vector3.down; }
  if(incomingVec == new Vector3 (0,-2,0)){
 vectorleft = -Camera.main.transform.right;
    	 vectorright = Camera.main.transform.right;
    	 vectorup = -Camera.main.transform.forward;
      vectordown = Camera.main.transform.forward;
      forward = Vector3.down;
 backward = Vector3.up; }
       if(incomingVec == new Vector3 (-1,-1,0)){
       
 vectorleft = Vector3.forward;
    	 vectorright = Vector3.back;
    	 vectorup = Vector3.up;
      vectordown = Vector3.down;
      forward = Vector3.left;
 backward = Vector3.right; }
  if(incomingVec == new Vector3 (1,-1,0)){
       
 vectorleft = Vector3.back;
    	 vectorright = Vector3.forward;
    	 vectorup = Vector3.up;
      vectordown = Vector3.down;
      forward = Vector3.right;
 backward = Vector3.left; }
}
}}
 /// <summary>
 /// Creates a primitive cube of uniform size at the given point and names it from its instance ID,
 /// so names stay distinct among live objects. The tag must already be defined in the project, or
 /// Unity throws when it is assigned.
 /// </summary>
 public static GameObject cube (float x, float y, float z, float size = 1.6180339f,String tags  = "Cubes"){
		GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.localScale = new Vector3(size,size,size);
        
        cube.transform.position = new Vector3(x,y,z);
     
        cube.name = "Cubes" + cube.GetInstanceID().ToString();
        cube.tag = tags;
        return cube;}
  /// <summary>
  /// speed is a delay in seconds. At 0 the object is removed at the end of the current frame.
  /// </summary>
  public static void GetDestroy (GameObject obj, float speed = 0) {
        UnityEngine.Object.Destroy(obj, speed);
    }
	    public static void SetActive (GameObject obj,bool set) {
        obj.SetActive (set);
    }
    /// <summary>
    /// Uses TryParse, so text that cannot be parsed does not throw.
    /// </summary>
    public static float GetFlt(string stringValue, float defaultValue) {
    float floatValue = defaultValue;
    float.TryParse(stringValue, out floatValue);
    return floatValue;
 }
    }
