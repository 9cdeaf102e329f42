using UnityEngine;

/// <summary>
/// World page: world 1 or 2 opens its level selection.
/// </summary>
public class SelectWorld_BM : MonoBehaviour
{
	public static int selectedWorld = 1;

	public LevelSelection_BikeMaster levelSelectionRef;

	public void SelectWorld(int world)
	{
		selectedWorld = world;
		gameObject.SetActive(false);
		levelSelectionRef.Open();
	}
}
