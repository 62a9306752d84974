/*
 * MonoBehaviour whose Start hook does nothing, and which keeps no state.
 */
using UnityEngine;

public class Gameplay : MonoBehaviour
{
	void Start ()
	{
	}
}
