using UnityEngine;

/// <summary>
/// Opens the page startwithPage names when the menu scene starts: 0 home, 1 level selection,
/// 3 multiplayer worlds, 4 world selection.
/// </summary>
public class AllMenuController_BikeMaster : MonoBehaviour
{
	public static int startwithPage;

	public Menu_BikeMaster menuScriptRef;

	public LevelSelection_BikeMaster levelSelectionRef;

	public SelectMultiPlayerWorld multiPlayerRef;

	public SelectWorld_BM selectWorldRef;

	private void Start()
	{
		// A save point belongs to the level it was reached in.
		GameController.savepoint = Vector3.one;
		OpenPage(startwithPage);
		startwithPage = 0;
	}

	public void OpenPage(int page)
	{
		menuScriptRef.Close();
		levelSelectionRef.Close();
		multiPlayerRef.gameObject.SetActive(page == 3);
		selectWorldRef.gameObject.SetActive(page == 4);
		if (page == 0)
		{
			menuScriptRef.Open(0f);
		}
		else if (page == 1)
		{
			levelSelectionRef.Open();
		}
	}
}
