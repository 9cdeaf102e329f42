/*
 * Drives the level-selection page. Open hides the upgrade and menu pages, clears the AI and
 * multiplayer flags, and hides objectsType1[2] once the selected world has 15 or more levels
 * unlocked. It then calls AssignLocks, which labels and locks the tiles under LevelsParent from
 * the unlock count stored for that world in PlayerPrefManager. OpenUpgrade loads an unlocked
 * level, or asks AdManager to buy item 2 when the level is locked. The static mee is set in Start,
 * so the static unlockalllevels can reach the live page.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection_BikeMaster : MonoBehaviour
{
	public Menu_BikeMaster menuScriptRef;

	public UpgradePage_BikeMaster upgradeScriptRef;

	public GameObject[] objectsType1;

	public GameObject[] objectsType2;

	public GameObject[] objectsType3;

	public Image title;

	public Sprite[] titleImgs;

	/// <summary>
	/// One-based level number. OpenUpgrade copies it, minus one, into LevelsManager.levelToLoad.
	/// </summary>
	public static int SelectedLevel = 1;

	private int levelsUnlocked = 1;

	private float moveValue = 100f;

	/// <summary>
	/// Null until a Start has run, which is why unlockalllevels checks it before each use.
	/// </summary>
	public static LevelSelection_BikeMaster mee;

	public GameObject Loading;

	public Scrollbar scrollbar;

	public GameObject LevelsParent;

	private int totallevels;

	private int unlokedlevelcount;

	private GameObject LevelnumberObj;

	private float levval = -1230f;

	private void Start()
	{
		mee = this;
	}

	public void showrating()
	{
		Debug.Log("showrate");
	}

	public void Open()
	{
		gameObject.SetActive(true);
		Loading.SetActive(false);
		upgradeScriptRef.Close();
		Menu_BikeMaster.Is_Ai = false;
		Menu_BikeMaster.IsMultiPlayer = false;
		menuScriptRef.Close();
		// objectsType1[2] is hidden only at 15 or more unlocks, and only for worlds 1 and 2; other
		// worlds leave it as it is.
		if (SelectWorld_BM.selectedWorld == 1)
		{
			if (PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1) >= 15)
			{
				objectsType1[2].SetActive(false);
			}
		}
		else if (SelectWorld_BM.selectedWorld == 2 && PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wb_Unlocked, 1) >= 15)
		{
			objectsType1[2].SetActive(false);
		}
		AssignLocks();
		if (AdManager.instance)
		{
			AdManager.instance.RunActions(AdManager.PageType.LvlSelection, SelectedLevel, 0);
		}
	}

	private void OnEnable()
	{
		DailyChallangePage_BM.isDailyChalLevelPlaying = false;
		// Indexed from selectedWorld minus one, so world 1 uses titleImgs[0]. selectedWorld must
		// be between 1 and the array length.
		title.overrideSprite = titleImgs[SelectWorld_BM.selectedWorld - 1];
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void OpenWorldSelection()
	{
		Close();
	}

	public void OpenMenu()
	{
		Close();
		menuScriptRef.Open(0f);
	}

	public void StoreLevlsunlock()
	{
		Debug.Log("unlock levels..");
	}

	/// <summary>
	/// Writes each world's level count as its unlock count, refreshes any open pages, then reloads
	/// the menu scene; startwithPage is set after the load call.
	/// </summary>
	public static void unlockalllevels()
	{
		PlayerPrefManager.setIntVal(PlayerPrefManager.levels_Wa_Unlocked, CreateLevelButtons_BM.totalLevelsInGameW1);
		PlayerPrefManager.setIntVal(PlayerPrefManager.levels_Wb_Unlocked, CreateLevelButtons_BM.totalLevelsInGameW2);
		if (mee)
		{
			mee.objectsType1[2].gameObject.SetActive(false);
		}
		if (LevelButtonsCreator_BM.mee)
		{
			LevelButtonsCreator_BM.mee.RefreshTiles();
		}
		if (mee)
		{
			mee.AssignLocks();
		}
		PlayerPrefs.SetString("UnlockAllLevels", "Done");
		Debug.Log(PlayerPrefs.GetString("UnlockAllLevels") + ":=== UnlockAllLevels");
		Time.timeScale = 1f;
		loading.LoadTheLevel("MENU_BIKEMASTER");
		AllMenuController_BikeMaster.startwithPage = 4;
	}

	public void AssignLocks()
	{
		// Each direct child of LevelsParent is one level tile, in level order.
		totallevels = LevelsParent.transform.childCount;
		// Lock state reads the selected world's unlock count, as GameController.UnlockNextLevel
		// writes it.
		unlokedlevelcount = UnlockedInSelectedWorld();
		Debug.Log(unlokedlevelcount + ".." + totallevels);
		for (int i = 0; i < totallevels; i++)
		{
			// Only grandchildren named "Text" or "Lock" are changed; any other child is skipped.
			for (int j = 0; j < LevelsParent.transform.GetChild(i).childCount; j++)
			{
				LevelnumberObj = LevelsParent.transform.GetChild(i).gameObject.transform.GetChild(j).gameObject;
				if (LevelnumberObj.name == "Text")
				{
					LevelnumberObj.GetComponent<Text>().text = "Level " + (i + 1);
				}
				if (LevelnumberObj.name == "Lock")
				{
					// Tile index i is zero-based, so 3 unlocked levels hide the locks on tiles 0
					// to 2 and show them on the rest.
					if (i < unlokedlevelcount)
					{
						LevelnumberObj.GetComponent<Image>().enabled = false;
					}
					else
					{
						LevelnumberObj.GetComponent<Image>().enabled = true;
					}
				}
			}
		}
		Debug.Log("unlokedlevelcount:==" + unlokedlevelcount);
		// Scrolls toward the last unlocked tile. With 5 of 20 unlocked the value is (5 - 1) / 20 =
		// 0.2. With one level unlocked the scrollbar keeps its current value.
		if (unlokedlevelcount != 1)
		{
			scrollbar.value = (float)(unlokedlevelcount - 1) / totallevels;
		}
		// The field only matters during this call and is cleared before the next one.
		unlokedlevelcount = 0;
	}

	/// <summary>
	/// The unlock count of the selected world: world 2 has its own key, any other reads world 1's.
	/// </summary>
	public static int UnlockedInSelectedWorld()
	{
		return PlayerPrefManager.getIntVal((SelectWorld_BM.selectedWorld == 2) ? PlayerPrefManager.levels_Wb_Unlocked : PlayerPrefManager.levels_Wa_Unlocked, 1);
	}

	public void ShowUpgrade()
	{
		Close();
		upgradeScriptRef.Open();
	}

	public void OpenUpgrade(int index)
	{
		// index is the one-based level number, so index 3 passes once 3 or more levels are
		// unlocked, and it loads levelToLoad 2.
		if (UnlockedInSelectedWorld() >= index)
		{
			Close();
			SelectedLevel = index;
			LevelsManager.levelToLoad = SelectedLevel - 1;
			loading.LoadTheLevel("Game_Main");
			if (Loading != null)
			{
				Loading.SetActive(true);
			}
		}
		else if (AdManager.instance)
		{
			AdManager.instance.BuyItem(2, true, null);
		}
	}
}
