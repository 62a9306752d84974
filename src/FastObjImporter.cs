using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Reads Wavefront .obj files into meshes with one vertex per face corner, so vertices, normals and
/// uv line up.
/// </summary>
public class FastObjImporter
{
	public static readonly FastObjImporter Instance = new FastObjImporter ();

	public Mesh ImportFile (string filePath)
	{
		List<Vector3> v = new List<Vector3> ();
		List<Vector3> vn = new List<Vector3> ();
		List<Vector2> vt = new List<Vector2> ();
		List<Vector3> vertices = new List<Vector3> ();
		List<Vector3> normals = new List<Vector3> ();
		List<Vector2> uv = new List<Vector2> ();
		List<int> triangles = new List<int> ();

		foreach (string line in File.ReadLines (filePath)) {
			string[] p = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) {
				continue;
			}
			if (p [0] == "v") {
				v.Add (new Vector3 (Float (p [1]), Float (p [2]), Float (p [3])));
			} else if (p [0] == "vn") {
				vn.Add (new Vector3 (Float (p [1]), Float (p [2]), Float (p [3])));
			} else if (p [0] == "vt") {
				vt.Add (new Vector2 (Float (p [1]), Float (p [2])));
			} else if (p [0] == "f") {
				// Corners are v, v/vt, v//vn or v/vt/vn, counted from 1; the polygon becomes a fan of
				// triangles around its first corner.
				int first = vertices.Count;
				for (int i = 1; i < p.Length; i++) {
					string[] corner = p [i].Split ('/');
					vertices.Add (v [int.Parse (corner [0]) - 1]);
					uv.Add (corner.Length > 1 && corner [1] != "" ? vt [int.Parse (corner [1]) - 1] : new Vector2 ());
					normals.Add (corner.Length > 2 && corner [2] != "" ? vn [int.Parse (corner [2]) - 1] : new Vector3 ());
					if (i > 2) {
						triangles.AddRange (new int[] { first, vertices.Count - 2, vertices.Count - 1 });
					}
				}
			}
		}

		Mesh mesh = new Mesh ();
		mesh.vertices = vertices.ToArray ();
		mesh.normals = normals.ToArray ();
		mesh.uv = uv.ToArray ();
		mesh.triangles = triangles.ToArray ();
		return mesh;
	}

	float Float (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}
}
