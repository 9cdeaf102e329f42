/*
 * Serializable pair of a level object and the skybox material it uses.
 */
using UnityEngine;

[System.Serializable]
public class MultiPlayerWorlds
{
	public GameObject Level;

	public Material SkyBox;
}
