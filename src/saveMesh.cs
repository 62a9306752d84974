using UnityEngine;
using System.Globalization;
using System.IO;
using System.Text;

public class saveMesh : MonoBehaviour
{
	// Set to 1 to ask for an export: MainMenu's "Export To Obj" does, and so does X.
	public int export = 0;
	// 1 shows the export success notice, 2 the limited-version notice; MainMenu's Ok sets it back
	// to 0.
	public int notice = 0;

	// Each cube face as four of its corners, counter-clockwise seen from outside; a corner's bits
	// pick its high x, y and z.
	string faces = "0231 4576 0154 2673 0462 1375";

	void Update ()
	{
		if (Input.GetKeyUp ("x")) {
			export = 1;
		}

		if (export == 1) {
			export = 0;
			GameObject[] cubes = GameObject.FindGameObjectsWithTag ("Cubes");
			// The limited version exports at most 100 cubes.
			if (cubes.Length > 100) {
				notice = 2;
				return;
			}

			StringBuilder obj = new StringBuilder ();
			for (int c = 0; c < cubes.Length; c++) {
				Vector3 p = cubes [c].transform.position;
				float h = cubes [c].transform.localScale.x / 2;
				for (int i = 0; i < 8; i++) {
					obj.AppendLine (string.Format (CultureInfo.InvariantCulture, "v {0} {1} {2}", (i & 1) == 0 ? p.x - h : p.x + h, (i & 2) == 0 ? p.y - h : p.y + h, (i & 4) == 0 ? p.z - h : p.z + h));
				}
				foreach (string face in faces.Split (' ')) {
					obj.Append ("f");
					foreach (char corner in face) {
						obj.Append (" " + (c * 8 + corner - '0' + 1));
					}
					obj.AppendLine ();
				}
			}
			File.WriteAllText (SaveLoad.targetFolder + "export/" + Game.current.knight.name + ".obj", obj.ToString ());
			notice = 1;
		}
	}
}
