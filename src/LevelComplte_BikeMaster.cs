using UnityEngine;

/// <summary>
/// Single-player level-complete page; GameController invokes Open by name. Home and Next lead back
/// to the menu.
/// </summary>
public class LevelComplte_BikeMaster : MonoBehaviour
{
	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Home()
	{
		loading.LoadTheLevel("MENU_BIKEMASTER");
		AllMenuController_BikeMaster.startwithPage = 0;
		GameController.Instance.ShowLoading();
	}

	public void Next()
	{
		loading.LoadTheLevel("MENU_BIKEMASTER");
		// Page 1, the level selection, where the next level is now open.
		AllMenuController_BikeMaster.startwithPage = 1;
		GameController.Instance.ShowLoading();
	}
}
