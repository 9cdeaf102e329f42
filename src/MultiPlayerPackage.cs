/*
 * Serializable list of multiplayer level entries, each holding a level and its skybox.
 */
using UnityEngine;

[System.Serializable]
public class MultiPlayerPackage
{
	public MultiPlayerWorlds[] Levels;
}
