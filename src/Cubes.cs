/*
 * Serializable holder of 5000 GameObject slots, each null until assigned.
 */
using UnityEngine;
[System.Serializable]
public class Cubes
{
	public GameObject[] nums = new GameObject[5000];

	public Cubes ()
	{

		nums = new GameObject[5000];
	}
}
