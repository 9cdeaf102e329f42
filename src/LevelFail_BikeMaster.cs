/*
 * Level-failed panel. Enabling it resets the time scale and shows one of four random messages, and
 * Open activates it and lets AdManager run its actions for this page and the selected level.
 * GetFreeCoins adds 1000 coins only when the rewarded video reports success, while Replay and
 * GoHome load the menu scene with a chosen start page.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelFail_BikeMaster : MonoBehaviour 
{
	public GameObject[] objectsType1;
	public GameObject[] objectsType2;
	public Text textToShow; 
	static AdManager.RewardVideoCallback tc;
	private float val=100f;
	private string[] failText=new string[]{"Try  again now!","You Failed!","Track Crash!","Bike Busted!"};
	void OnEnable()
	{		
		Time.timeScale=1;
		// Random.Range with int arguments excludes its maximum, so indexes 0 to 3 are picked.
		textToShow.text=failText[Random.Range(0, failText.Length)];
	}
	public void Close()
	{
		this.gameObject.SetActive(false);
		Time.timeScale=1;
	}

	public void Open()
	{			
		this.gameObject.SetActive(true);
		if(AdManager.instance)
		{
            AdManager.instance.RunActions(AdManager.PageType.LF,LevelSelection_BikeMaster.SelectedLevel);
         }
	}
	public void GetFreeCoins()
	{
		if(AdManager.instance)
		{
			AdManager.instance.ShowRewardVideoWithCallback((result) =>
			{
				if (result) {
					PlayerPrefManager.ADDCOINS (1000);
					if(CoinsStatus.mee)
					{
						CoinsStatus.mee.updateCoins();
					}
				}
			});
		}
	}
	public void Replay()
	{
		Close();
		loading.LoadTheLevel("MENU_BIKEMASTER");
		// Replay opens the menu on page 1 and clears collected stars; GoHome opens page 0 and
		// clears the fail count instead.
		AllMenuController_BikeMaster.startwithPage=1;
		GameController.starsCollected=0;
		GameController.Instance.ShowLoading ();
	}
	public void GoHome()
	{
		loading.LoadTheLevel ("MENU_BIKEMASTER");
		GameController.totalFails=0;
		AllMenuController_BikeMaster.startwithPage=0;
		GameController.Instance.ShowLoading ();
	}
	
	
}
