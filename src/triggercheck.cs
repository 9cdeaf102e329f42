/*
 * Holds one static Vector3, savepos, that outlives scene loads.
 */
using UnityEngine;

public class triggercheck
{
	public static Vector3 savepos;
}
