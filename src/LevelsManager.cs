/*
 * Builds the play scene on Awake. It instantiates one prefab from levels, chosen by the selected
 * world, and sets the skybox and lighting. For worlds 1 and 2, levelToLoad comes from level
 * selection as a zero-based index. Worlds 3 to 5 choose the level at random. Any other world
 * instantiates nothing.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour
{
	/// <summary>
	/// Zero-based index into levels. Level selection sets it to the chosen level number minus one.
	/// </summary>
	public static int levelToLoad = 0;

	public Material[] WorldSky;

	public GameObject[] levels;

	private GameObject gob;

	private void Awake()
	{
		print("GOT NO: a d " + RenderSettings.ambientSkyColor);
		Debug.Log("--- " + SelectWorld_BM.selectedWorld);
		switch (SelectWorld_BM.selectedWorld)
		{
		case 1:
			print("GOT NO:" + levelToLoad);
			print("SC:a " + levels[levelToLoad]);
			gob = Instantiate(levels[levelToLoad]);
			RenderSettings.skybox = WorldSky[0];
			RenderSettings.fog = false;
			RenderSettings.ambientSkyColor = new Vector4(0.735f, 0.664f, 0.535f, 1f);
			break;
		case 2:
			// World 2 sets only the skybox, so fog and ambient colour keep whatever values the
			// scene already has.
			gob = Instantiate(levels[levelToLoad]);
			RenderSettings.skybox = WorldSky[0];
			break;
		case 3:
			// Integer Random.Range excludes its upper bound. World 3 therefore always loads
			// levels[0], world 4 loads levels[0] or [1], and world 5 loads one of the first three.
			levelToLoad = Random.Range(0, 1);
			gob = Instantiate(levels[levelToLoad]);
			RenderSettings.skybox = WorldSky[0];
			RenderSettings.fog = false;
			RenderSettings.ambientSkyColor = new Vector4(0.735f, 0.664f, 0.535f, 1f);
			break;
		case 4:
			levelToLoad = Random.Range(0, 2);
			gob = Instantiate(levels[levelToLoad]);
			RenderSettings.skybox = WorldSky[0];
			RenderSettings.fog = false;
			RenderSettings.ambientSkyColor = new Vector4(0.735f, 0.664f, 0.535f, 1f);
			break;
		case 5:
			levelToLoad = Random.Range(0, 3);
			gob = Instantiate(levels[levelToLoad]);
			RenderSettings.skybox = WorldSky[0];
			RenderSettings.fog = false;
			RenderSettings.ambientSkyColor = new Vector4(0.735f, 0.664f, 0.535f, 1f);
			break;
		}
	}

	private void Start()
	{
	}

	public static string GetThemeFrmLvl(int lvl)
	{
		return string.Empty;
	}
}
