/*
 * Shows a countdown page that offers a rewarded video after a failure. Each tick takes 0.1 from
 * 100, so the bar drains in about 1000 ticks at 0.01 s, roughly ten seconds, and then the fail
 * page opens. A watched video reloads the level, and a refused one shows the fail page.
 */
using UnityEngine;

public class ResumePage : MonoBehaviour {

	public UnityEngine.UI.Image FillImage;

	bool isOpen=false;
	float fillamount = 100f;

	void Start () {
		
	}

	public void Open()
	{
		// Open is ignored while the page is shown, so a second call cannot start a second
		// repeating countdown.
		if(isOpen || gameObject.activeSelf)
			return;
		
		isOpen = true;
		gameObject.SetActive(true);
		fillamount = 100f;

		InvokeRepeating("StartCountDown",0,0.01f);
		if(AdManager.instance){
			AdManager.instance.RunActions(AdManager.PageType.PreLF,1,0);
		}
	}

	public void Close()
	{
		isOpen = false;
		gameObject.SetActive(false);
	}

	void StartCountDown()
	{
		fillamount -= 0.1f;

		if(fillamount>0)
		{
			FillImage.fillAmount = fillamount/100f;
		}
		
		if(fillamount <= 0)
		{
			CancelInvoke("StartCountDown");
			Close();

			GameController.Instance.ShowLevelFialPage();
		}
	}

	public void WatchVideoToContinue()
	{
		if(AdManager.instance)
		{
			AdManager.instance.ShowRewardVideoWithCallback(delegate(bool result) {
				if(result)
				{
					CancelInvoke("StartCountDown");
					ResumeNow();
				}	
				else{
					CancelInvoke("StartCountDown");
					Close();
					GameController.Instance.ShowLevelFialPage();
				}
			});
		}
	}

	public void ResumeNow()
	{
		CancelInvoke("StartCountDown");
		Close();
		Time.timeScale = 1;
		Application.LoadLevel( Application.loadedLevel);
	}

	void Update () {
	
	}
}
