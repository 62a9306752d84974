/*
 * Holds the editor's shared state in static fields (direction vectors, the selected cube, colours,
 * materials, speed) and the operations on it. Save writes every cube tagged Cubes, as parallel
 * string lists in Game.current plus the camera position, to a binary file. Load reads every .gd
 * file into savedGames, newest first, and AfterLoad rebuilds cubes from Game.current and frames
 * them with LookAtHive. cube makes cubes, rubix splits the selected one into 27 smaller ones, and
 * MoveSelection moves the selection between them by raycasts along the vectors SetDirections
 * chooses. ImportLoad turns an imported mesh into a subdivided cube and per-triangle pieces.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Globalization;
using System;
using System.Linq; 
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
public static class SaveLoad {
 
   public static Vector3 vectorleft;
   public static Vector3 vectorright;
   public static Vector3 vectorup;
   public static Vector3 vectordown;
   public static Vector3 incomingVec;
   public static Vector3 forward;
   public static Vector3 backward;
   public static float csize;
   public static Material setMat;
   public static GameObject highlighted;
   public static GameObject lastCube;
   public static string version = "1.2";
   /// <summary>
   /// The path ends in a slash so other paths are built by appending "save/" and a file name; Save
   /// and Load both need that subfolder to exist.
   /// </summary>
   public static string targetFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/straightcubes/";
   public static List<Game> savedGames = new List<Game>();
   public static List<Game> fileGames = new List<Game>();
   public static List<string> rubies = new List<string>();
   public static List<FileInfo> exports = new List<FileInfo>();
   public static float speed = 1f;
   /// <summary>
   /// These load from a Resources folder when the class is first used; MoveSelection swaps a cube
   /// between newMat and hover to show the selection.
   /// </summary>
   public static Material newMat = Resources.Load("tiled", typeof(Material)) as Material;
   public static Material hover = Resources.Load("highlighted", typeof(Material)) as Material;
   public static Material blank = Resources.Load("blank", typeof(Material)) as Material;
   /// <summary>
   /// Working colour: cube paints new cubes with it, and MoveSelection and ImportLoad overwrite it
   /// with the colour of the cube they select.
   /// </summary>
   public static Color thecolor = new Color(1f, 1f, 1f, 0.9f);
   /// <summary>
   /// Six-digit hex strings in the form StrtoColor reads.
   /// </summary>
   public static string thecolor1 = "EE0000";
   public static string thecolor2 = "F5F5F5";
   public static string thecolor3 = "7171C6";
   public static string thecolor4 = "FFD700";
   public static string thecolor5 = "EEE8AA";
   public static string thecolor6 = "B3EE3A";
   public static string thecolor7 = "00C957";
   public static string thecolor8 = "00BFFF";
   public static string thecolor9 = "8A2BE2";
   /// <summary>
   /// When true, the camera script's FixedUpdate skips all movement, look and speed handling.
   /// </summary>
   public static bool camerapause = false;

   /// <summary>
   /// Rebuilds Game.current's per-cube lists so that index i in x, y, z, r, g, b and size describes
   /// one cube, and cubes[i] holds i. Numbers go through float.ToString in the current culture,
   /// which matches the float.TryParse that GetFlt uses on load. Only the z scale is kept, since
   /// cubes are built with equal scale on every axis.
   /// </summary>
   public static void Save(string addname = "")
   {
      fileGames = new List<Game>();
      int id = 0;
      Game.current.x = new List<string>();
      Game.current.y = new List<string>();
      Game.current.z = new List<string>();
      Game.current.r = new List<string>();
      Game.current.g = new List<string>();
      Game.current.b = new List<string>();
      Game.current.size = new List<string>();
      Game.current.cubes = new List<int>();
      foreach (GameObject g in GameObject.FindGameObjectsWithTag("Cubes"))
      {
         // id always equals the list's count here, so each Insert appends.
         Game.current.cubes.Insert(id, id);
          Game.current.x.Insert(id, g.transform.position.x.ToString());
          Game.current.y.Insert(id, g.transform.position.y.ToString());
          Game.current.z.Insert(id, g.transform.position.z.ToString());
          Game.current.r.Insert(id, g.GetComponent<Renderer> ().material.color.r.ToString());
          Game.current.g.Insert(id, g.GetComponent<Renderer> ().material.color.g.ToString());
          Game.current.b.Insert(id, g.GetComponent<Renderer> ().material.color.b.ToString());
          Game.current.size.Insert(id, g.transform.localScale.z.ToString());
          id++;
      }
      Game.current.cx = GameObject.Find("Main Camera").transform.position.x.ToString();
      Game.current.cy = GameObject.Find("Main Camera").transform.position.y.ToString();
      Game.current.cz = GameObject.Find("Main Camera").transform.position.z.ToString();
      for (int i = 0; i < fileGames.Count; i++)
      {
         Game game = fileGames[i];
         if (game.knight.name == Game.current.knight.name)
         {
            savedGames.RemoveAt(savedGames.IndexOf(game));
         }
      }
      // The written file holds a list with Game.current as its first entry.
      fileGames.Insert(0, Game.current);
      BinaryFormatter bnf = new BinaryFormatter();
      // File.Create overwrites a file of the same name and throws if the save folder is missing.
      // Load lists only *.gd files, so addname needs that extension for the save to be read back.
      FileStream file = File.Create(targetFolder + "save/" + addname);
      bnf.Serialize(file, fileGames);
      file.Close();
   }

	public static void Load()
    {
        DirectoryInfo dir = new DirectoryInfo(SaveLoad.targetFolder + "save"); 
        FileInfo[] info = dir.GetFiles("*.gd"); 
        DateTime[] writeTimes = new DateTime[info.Length]; 
        for (int i=0; i<info.Length; i++)
        {
            writeTimes[i] = info[i].LastWriteTime;
        }
        // Sorting the write times with info as the paired array orders the files oldest first, and
        // Reverse makes them newest first. savedGames therefore holds the newest file's games
        // before older ones.
        Array.Sort(writeTimes, info);
        Array.Reverse(info);
        savedGames = new List<Game>();
        foreach (FileInfo f in info)
        {
            BinaryFormatter bf = new BinaryFormatter();
            // The binder limits deserialization to the types SaveBinder lists; any other type in a
            // file makes Deserialize throw, and that exception leaves Load.
            bf.Binder = new SaveBinder();
            using FileStream file = File.Open(f.FullName, FileMode.Open);
            fileGames = (List<Game>)bf.Deserialize(file);
            savedGames.AddRange(fileGames);
            file.Close();
       }
   }

   /// <summary>
   /// Recreates one cube per entry in Game.current.cubes, reading every parallel list at the same
   /// index, so each list must be at least as long as cubes. A size that is zero, negative or
   /// unparsable (which parses to 0) skips that cube. Colours get full alpha, and LookAtHive frames
   /// the result.
   /// </summary>
   public static void AfterLoad()
   {
            //create the object and put it in the right place
            for (int i = 0; i < Game.current.cubes.Count; i++)
            {
               float x = GetFlt(Game.current.x[i], 0);
               float y = GetFlt(Game.current.y[i], 0);
               float z = GetFlt(Game.current.z[i], 0);

               float red = GetFlt(Game.current.r[i], 0);
               float green = GetFlt(Game.current.g[i], 0);
               float blue = GetFlt(Game.current.b[i], 0);
               float size = GetFlt(Game.current.size[i], 0);

               if(size > 0){
                  GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                  cube.transform.localScale = new Vector3(size, size, size);
                  cube.transform.position = new Vector3(x, y, z);
                  // The same name pattern and tag that cube gives, so Save, MoveSelection and
                  // Importloadprocess find rebuilt cubes too.
                  cube.name = ("Cubes" + cube.GetInstanceID());
                  cube.tag = "Cubes";
                  cube.GetComponent<Renderer> ().material = newMat;
                  cube.GetComponent<Renderer> ().material.color = new Color(red, green, blue);
                  lastCube = cube;
               }
            } 
            LookAtHive();
   }

   public static void LookAtHive()
   {
      Transform hive = GameObject.Find("TheHive").transform;
      // Parenting the cubes under TheHive lets GetComponentsInChildren collect all their renderers
      // in one call.
      foreach (GameObject r in GameObject.FindGameObjectsWithTag("Cubes"))
      {
         r.transform.SetParent(hive);
      }
      var bounds = new Bounds();
      var renderers = GameObject.Find("TheHive").GetComponentsInChildren<MeshRenderer>();

      for (int i = 0; i < renderers.Length; i++)
        {
            Renderer r = renderers[i];
            // Starting from the first renderer's bounds rather than the default keeps the origin
            // out of the union. With no renderers, bounds stays zero-sized at the origin.
            if (i == 0)
                bounds = r.bounds;
            else
                bounds.Encapsulate(r.bounds);
        }

      // Only the x extent sets the camera distance. Example: an x size of 10 puts the camera 10
      // below the hive and 20 along +z, looking at it.
      float largest = bounds.size.x;
      foreach (GameObject r in GameObject.FindGameObjectsWithTag("Cubes"))
      {
         // Cubes are unparented before TheHive is rescaled, so resizing the hive does not resize
         // or move them.
         r.transform.parent = null;
      }
      GameObject.Find("TheHive").transform.localScale = new Vector3(bounds.size.x, bounds.size.y, bounds.size.z);
      GameObject.Find("Main Camera").transform.position = new Vector3(hive.position.x, hive.position.y - largest, hive.position.z + (largest * 2));
      GameObject.Find("Main Camera").transform.LookAt(hive);
   }

   /// <summary>
   /// Reads the mesh named by MainMenu.import on EventSystem and places it, tagged Import, at a
   /// fixed point with scale 500. A Cubes cube is made at the same point with an edge 1000 times
   /// the mesh's largest local extent and is split by rubix. SplitMesh then replaces the imported
   /// object with per-triangle pieces.
   /// </summary>
   public static void ImportLoad(){
      Mesh imported = FastObjImporter.Instance.ImportFile(GameObject.Find("EventSystem").GetComponent<MainMenu>().import);
		GameObject objectWithImportedMesh = new GameObject();
		objectWithImportedMesh.AddComponent<MeshFilter>().mesh = imported;
		objectWithImportedMesh.AddComponent<MeshRenderer>();
      objectWithImportedMesh.GetComponent<Renderer> ().material = newMat;
      objectWithImportedMesh.GetComponent<Renderer> ().material.color = thecolor;
      objectWithImportedMesh.AddComponent<Rigidbody>();
		objectWithImportedMesh.transform.GetComponent<Rigidbody>().isKinematic = false;
      // FreezeAll keeps the non-kinematic body from moving or turning under physics.
      objectWithImportedMesh.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll; 
		objectWithImportedMesh.transform.localScale = new Vector3(500, 500, 500);
      objectWithImportedMesh.transform.position = new Vector3(295.9f, 500.1f, 449.8f);
      objectWithImportedMesh.tag = "Import";
      // mesh.bounds is in local, unscaled units; a largest extent of 0.8 gives a cube edge of 800.
      Bounds bounds = objectWithImportedMesh.GetComponent<MeshFilter>().mesh.bounds;
      float[] sizes = { bounds.size.x, bounds.size.y, bounds.size.z };
      float largest = Mathf.Max(sizes);
      //create the cube itself
      highlighted = cube(295.9f, 500.1f, 449.8f, largest * 1000, "Cubes");
      // A GameObject tests false once it is destroyed or missing.
      if (highlighted)
      {
         // Copying the cube's colour makes rubix paint its 27 sub-cubes the same.
         thecolor = highlighted.GetComponent<Renderer>().material.color;
         rubix(highlighted.transform.position.x, highlighted.transform.position.y, highlighted.transform.position.z);
      }
      SplitMesh();
   }
   /// <summary>
   /// For each Import object, copies every triangle of every submesh into its own GameObject tagged
   /// temp. Each piece gets the source's position and rotation and a scale of 500, and the source
   /// is then destroyed.
   /// </summary>
   public static void SplitMesh(){
      foreach(GameObject model in GameObject.FindGameObjectsWithTag("Import"))
      {
         if(model.GetComponent<Collider>()){
            // The collider stops taking part in raycasts and collisions right away; Destroy itself
            // only happens at the end of the frame.
            model.GetComponent<Collider>().enabled = false;
         }

         Mesh m = new Mesh();

         if(model.GetComponent<MeshFilter>()){
            // An object with neither component keeps the empty new Mesh and yields no pieces.
            m = model.GetComponent<MeshFilter>().mesh;
         }else if(model.GetComponent<SkinnedMeshRenderer>()){
             m = model.GetComponent<SkinnedMeshRenderer>().sharedMesh;

         }
         // These properties return copies, so reading them once here avoids a copy per triangle.
         // Every triangle index must be valid in uvs and normals as well, so the mesh needs one uv
         // and one normal per vertex.
         Vector3[] verticies = m.vertices;
         Vector3[] normals = m.normals;
         Vector2[] uvs = m.uv;
            for(int submesh = 0; submesh < m.subMeshCount; submesh++)
            {
               int[] indices = m.GetTriangles(submesh);
               // Triangle indices come in threes, so i steps by 3 and n picks each corner.
               for (int i=0; i < indices.Length; i+=3)
               {
                  Vector3[] newVerts = new Vector3[3];
                  Vector3[] newNormals = new Vector3[3];
                  Vector2[] newUvs = new Vector2[3];
               for(int n = 0; n < 3; n++)
                  {
                     int index = indices[i+n];
                     newVerts[n] = verticies[index];
                     newUvs[n] = uvs[index];
                     newNormals[n] = normals[index];
                  }
                    Mesh mesh = new Mesh();
                    mesh.vertices = newVerts;
                    mesh.normals = newNormals;
                    mesh.uv = newUvs;
                    // Listing the triangle in both windings makes it render from either side.
                    mesh.triangles = new int[]{0,1,2,2,1,0};
                    GameObject gObj = new GameObject();
                    gObj.AddComponent<MeshFilter>().mesh = mesh;
                    gObj.AddComponent<MeshRenderer>();
                    gObj.transform.position = model.transform.position;
		              gObj.transform.rotation = model.transform.rotation;
		              gObj.transform.localScale = new Vector3(500, 500, 500);
                    gObj.name = ("Mesh" + gObj.GetInstanceID());
                    gObj.GetComponent<Renderer> ().material = newMat;
                    gObj.GetComponent<Renderer> ().material.color = thecolor;
                    gObj.tag = "temp";
               }
            }
         GetDestroy(model);
      }
   }
   /// <summary>
   /// When rubies holds any names, destroys each Cubes object whose name is not listed; an empty
   /// list leaves all cubes in place.
   /// </summary>
   public static void Importloadprocess(){
      if(rubies.Count > 0){
         foreach(GameObject keeper in GameObject.FindGameObjectsWithTag("Cubes"))
         {
            if(SaveLoad.rubies.Contains(keeper.name) == false){
               GetDestroy(keeper);
            }
         }
      }      
   }
   /// <summary>
   /// direction is turned into the highlighted cube's local space, and one unlimited ray is cast
   /// along it. A Cubes hit moves the highlight: the old cube goes back to newMat, the new one gets
   /// hover, and each keeps its colour through thecolor, because swapping the material replaces the
   /// colour. Returns true if any step moved the selection.
   /// </summary>
   public static bool MoveSelection(Vector3 direction){ 
		RaycastHit hit;
      bool found = false; 
      Vector3 targets= highlighted.transform.TransformDirection(direction);
      if (Physics.Raycast (highlighted.transform.position, targets, out hit))
      {
         if(hit.collider.gameObject.tag == "Cubes"){
            if(highlighted){
               thecolor = highlighted.transform.GetComponent<Renderer>().material.color;
               highlighted.GetComponent<Renderer> ().material = newMat;
               highlighted.transform.GetComponent<Renderer> ().material.color = thecolor;
            }
            thecolor = hit.collider.gameObject.GetComponent<Renderer>().material.color;
            hit.collider.gameObject.GetComponent<Renderer> ().material = hover;
            hit.collider.gameObject.transform.GetComponent<Renderer> ().material.color = thecolor;
            highlighted = hit.collider.gameObject;
            found = true;    
         }
      }
      /*
       * stop the cube being highlighted as we navigate cube
       * side walls of cube highlight made it too complex
       * so just left us search to check for stopping at a cube except for the top
       */
         targets = highlighted.transform.TransformDirection(forward);
         // Then casts up to 200 units along forward from each newly highlighted cube, moving on
         // while it hits Cubes and stopping at the first miss or non-cube.
         while (Physics.Raycast (highlighted.transform.position, targets, out hit, 200f))
         {
            if(hit.collider.gameObject.tag == "Cubes"){
               if(highlighted){
                  thecolor = highlighted.transform.GetComponent<Renderer>().material.color;
                  highlighted.GetComponent<Renderer> ().material = newMat;
                  highlighted.transform.GetComponent<Renderer> ().material.color = thecolor;
               }
               thecolor = hit.collider.gameObject.GetComponent<Renderer>().material.color;
               hit.collider.gameObject.GetComponent<Renderer> ().material = hover;
               hit.collider.gameObject.transform.GetComponent<Renderer> ().material.color = thecolor;
               highlighted = hit.collider.gameObject;
               found = true;
            }else{
               break; 
            }
         }
   return found;
	}
 
   /// <summary>
   /// Maps six known values of incomingVec to the six movement vectors; any other value leaves them
   /// as they were. Unity's Vector3 == compares within a tiny tolerance.
   /// </summary>
   public static void SetDirections(){
      if (SaveLoad.incomingVec == new Vector3(0f, -1f, -1f))
        {
            SaveLoad.vectorleft = Vector3.left;
            SaveLoad.vectorright = Vector3.right;
            SaveLoad.vectorup = Vector3.up;
            SaveLoad.vectordown = Vector3.down;
            SaveLoad.forward = Vector3.back;
            SaveLoad.backward = Vector3.forward;
        }
  
        if (SaveLoad.incomingVec == new Vector3(0f, -1f, 1f))
        {
            SaveLoad.vectorleft = Vector3.right;
            SaveLoad.vectorright = Vector3.left;
            SaveLoad.vectorup = Vector3.up;
            SaveLoad.vectordown = Vector3.down;
            SaveLoad.forward = Vector3.forward;
            SaveLoad.backward = Vector3.back;
        }
  
        // For zero and for (0,-2,0), up and down follow the camera's forward axis with opposite
        // signs, and forward and backward are world vertical.
        if (SaveLoad.incomingVec == new Vector3(0f, 0f, 0f))
        {
            SaveLoad.vectorleft = -Camera.main.transform.right;
            SaveLoad.vectorright = Camera.main.transform.right;
            SaveLoad.vectorup = Camera.main.transform.forward;
            SaveLoad.vectordown = -Camera.main.transform.forward;
            SaveLoad.forward = Vector3.up;
            SaveLoad.backward = Vector3.down;
        }

        if (SaveLoad.incomingVec == new Vector3(0f, -2f, 0f))
        {
            SaveLoad.vectorleft = -Camera.main.transform.right;
            SaveLoad.vectorright = Camera.main.transform.right;
            SaveLoad.vectorup = -Camera.main.transform.forward;
            SaveLoad.vectordown = Camera.main.transform.forward;
            SaveLoad.forward = Vector3.down;
            SaveLoad.backward = Vector3.up;
        }

        if (SaveLoad.incomingVec == new Vector3(-1f, -1f, 0f))
        {
            SaveLoad.vectorleft = Vector3.forward;
            SaveLoad.vectorright = Vector3.back;
            SaveLoad.vectorup = Vector3.up;
            SaveLoad.vectordown = Vector3.down;
            SaveLoad.forward = Vector3.left;
            SaveLoad.backward = Vector3.right;
            
        }

        if (SaveLoad.incomingVec == new Vector3(1f, -1f, 0f))
        {
            SaveLoad.vectorleft = Vector3.back;
            SaveLoad.vectorright = Vector3.forward;
            SaveLoad.vectorup = Vector3.up;
            SaveLoad.vectordown = Vector3.down;
            SaveLoad.forward = Vector3.right;
            SaveLoad.backward = Vector3.left;
        }
   }
   
   /// <summary>
   /// Replaces the highlighted cube with a 3x3x3 block of cubes, each a third of its edge, centred
   /// on x, y, z, and returns the new edge. Example: an edge of 3 gives size 1 at offsets -1, 0 and
   /// 1 on each axis. highlighted must be set, and once there are more than 40000 Cubes it returns
   /// 0 and changes nothing.
   /// </summary>
   public static float rubix(float x, float y, float z){
      if(GameObject.FindGameObjectsWithTag("Cubes").Length > 40000)return 0f;
      float x_y_z = highlighted.transform.localScale.x / 3;
      cube(x,y, z, x_y_z, "Cubes");
      cube(x, y + x_y_z, z, x_y_z, "Cubes");
      cube(x, y - x_y_z, z, x_y_z, "Cubes");
      cube(x, y, z - x_y_z, x_y_z, "Cubes");
      cube(x, y + x_y_z, z - x_y_z, x_y_z, "Cubes");
      cube(x, y - x_y_z, z - x_y_z, x_y_z, "Cubes");
      cube(x, y, z + x_y_z, x_y_z, "Cubes");
      cube(x, y + x_y_z, z + x_y_z, x_y_z, "Cubes");
      cube(x, y - x_y_z, z + x_y_z, x_y_z, "Cubes");
      cube(x - x_y_z, y, z, x_y_z, "Cubes");
      cube(x - x_y_z, y, z - x_y_z, x_y_z, "Cubes");
      cube(x - x_y_z, y, z + x_y_z, x_y_z, "Cubes");
      cube(x - x_y_z, y + x_y_z, z, x_y_z, "Cubes");
      cube(x - x_y_z, y + x_y_z, z - x_y_z, x_y_z, "Cubes");
      cube(x - x_y_z, y + x_y_z, z + x_y_z, x_y_z, "Cubes");
      cube(x - x_y_z, y - x_y_z, z, x_y_z, "Cubes");
      cube(x - x_y_z, y - x_y_z, z - x_y_z, x_y_z, "Cubes");
      cube(x - x_y_z, y - x_y_z, z + x_y_z, x_y_z, "Cubes");
      cube(x + x_y_z, y, z, x_y_z, "Cubes");
      cube(x + x_y_z, y, z - x_y_z, x_y_z, "Cubes");
      cube(x + x_y_z, y, z + x_y_z, x_y_z, "Cubes");
      cube(x + x_y_z, y + x_y_z, z, x_y_z, "Cubes");
      cube(x + x_y_z, y + x_y_z, z - x_y_z, x_y_z, "Cubes");
      cube(x + x_y_z, y + x_y_z, z + x_y_z, x_y_z, "Cubes");
      cube(x + x_y_z, y - x_y_z, z, x_y_z, "Cubes");
      cube(x + x_y_z, y - x_y_z, z - x_y_z, x_y_z, "Cubes");
      // Destroy waits until the end of the frame. The 27th cube, at offset (+s, -s, +s), becomes
      // the selection before MoveSelection steps along vectorup.
      GetDestroy(highlighted);
         highlighted = cube(x + x_y_z, y - x_y_z, z + x_y_z, x_y_z, "Cubes");
         MoveSelection(vectorup);
         return x_y_z;
   }
   /// <summary>
   /// Creates a primitive cube with the given edge, records the edge in csize and the cube in
   /// lastCube, and paints it with thecolor. The instance ID in the name keeps names unique, which
   /// Importloadprocess relies on when it matches names.
   /// </summary>
   public static GameObject cube(float x, float y, float z, float size = 1.6180339f, string tags = "Cubes"){
      GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
      cube.transform.localScale = new Vector3(size,size,size);
      cube.transform.position = new Vector3(x, y, z);
      csize = size;
      cube.name = ("Cubes" + cube.GetInstanceID());
      lastCube = cube;
      cube.tag = tags;
      cube.GetComponent<Renderer> ().material = newMat;
      cube.GetComponent<Renderer> ().material.color = thecolor;
      return cube;
   }
	 
	/// <summary>
	/// A delay of 0 destroys the object at the end of the current frame, not at once.
	/// </summary>
	public static void GetDestroy( GameObject obj, float speed = 0.0f ) {
      UnityEngine.Object.Destroy(obj, speed);
	}

   /// <summary>
   /// float.TryParse uses the current culture here, matching the ToString calls in Save.
   /// </summary>
   public static float GetFlt(string stringValue, float defaultValue){
      var v = defaultValue;
      float.TryParse(stringValue, out v);
      return v;
   }

   /// <summary>
   /// Expects at least six hex digits as RRGGBB with no leading '#'. For example "FF8000" gives
   /// 255, 128, 0 with alpha 255. Shorter strings throw from Substring, and non-hex digits throw
   /// from byte.Parse.
   /// </summary>
   public static Color StrtoColor(string color){
      byte red = byte.Parse(color.Substring(0,2), NumberStyles.HexNumber);
      byte green = byte.Parse(color.Substring(2,2), NumberStyles.HexNumber);
      byte blue = byte.Parse(color.Substring(4,2), NumberStyles.HexNumber);
      return new Color32(red, green, blue, 255);
   }
}

// Anyone can put a file in the save folder, so only the types that a save holds are read back.
class SaveBinder : SerializationBinder {

   /// <summary>
   /// Exact types a save file may contain; the check matches whole types, so other generic forms
   /// are rejected.
   /// </summary>
   static readonly Type[] saved = { typeof(List<Game>), typeof(Game), typeof(Character), typeof(List<string>), typeof(List<int>) };

   public override Type BindToType(string assemblyName, string typeName)
   {
      // Type.GetType returns null for a name it cannot resolve, and null is not in saved, so
      // unknown types throw as well.
      Type type = Type.GetType(typeName + ", " + assemblyName);
      if (!saved.Contains(type))
      {
         throw new SerializationException(typeName + " is not part of a save");
      }
      return type;
   }
}
