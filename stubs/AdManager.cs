// Stand-in for the ad and billing services. Ads only log. A purchase is paid only when a test has
// put the item in paidItems (used up by the purchase); otherwise it answers unpaid and unlocks
// nothing. The reward video reports rewardVideoWatched. Built into the game's assembly.
using System.Collections.Generic;
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	public enum PageType { InGame, LvlSelection, LF, PreLF }

	public delegate void RewardVideoCallback(bool result);

	public List<int> paidItems = new List<int>();
	public bool rewardVideoWatched = true;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void RunActions(PageType page, int level, int x = 0)
	{
		Debug.Log("AdManager: ads for page " + page + ", level " + level);
	}

	public void ShowMoreGames()
	{
		Debug.Log("AdManager: more games");
	}

	public void BuyItem(int item, bool flag, System.Action<bool> callback)
	{
		bool paid = paidItems.Remove(item);
		Debug.Log("AdManager: purchase of item " + item + (paid ? " paid" : " not paid"));
		// Item 2 unlocks all levels.
		if (paid && item == 2)
			LevelSelection_BikeMaster.unlockalllevels();
		if (callback != null)
			callback(paid);
	}

	public void ShowRewardVideoWithCallback(RewardVideoCallback cb)
	{
		Debug.Log("AdManager: reward video " + (rewardVideoWatched ? "watched" : "skipped"));
		cb(rewardVideoWatched);
	}
}
