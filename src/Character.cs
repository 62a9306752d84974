/*
 * Serializable holder of a name; MainMenu builds save file names from it.
 */
using UnityEngine;

[System.Serializable]
public class Character
{
	public string name;

	public Character ()
	{
		name = string.Empty;
	}
}
