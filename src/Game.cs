/*
 * Serializable game state: a named Character, seven string lists, an int list and three strings.
 * The static Game.current is the one instance MainMenu replaces and reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Game
{
	/// <summary>
	/// Shared through the class, so new games, loads and imports all take effect by swapping it.
	/// </summary>
	public static Game current;

	public Character knight;

	public List<string> x = new List <string>();
	public List<string> y = new List <string>();
	public List<string> z = new List <string>();

	public List<string> r = new List <string>();
	public List<string> g = new List <string>();
	public List<string> b = new List <string>();

	public List<string> size = new List <string>();

	public List<int> cubes = new List <int>();

	public string cx = string.Empty;
	public string cy = string.Empty;
	public string cz = string.Empty;

	public Game ()
	{
		knight = new Character ();
	}
}
