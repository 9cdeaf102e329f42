/*
 * Runs the end of a race. Other scripts raise the static events levelFailEvent and
 * levelCompleteEvent through NotifyLevelFail and NotifyLevelComplete, and the enabled instance
 * subscribes its handlers in OnEnable and removes them in OnDisable. StopCamera sets the static
 * isLevelCompleted flag and OnEnable clears it, so only the first finish of a race is handled and
 * later fail notifications are dropped. In single player, a fail lowers that level's score and
 * opens the resume page. A completion adds the score to the saved total, unlocks the next level,
 * opens the completion page after a delay and plays effects. Multiplayer results go to
 * MultiPlayerFinish instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public LevelComplte_BikeMaster lvlCompleteScriptRef;
    public Pause_BikeMaster pauseScriptRef;
    public MultiPlayerFinish multiPlayerFinishRef;
    public ResumePage _resumepage;
    public LevelFail_BikeMaster _levelfailpage;
    public GameObject LoadingPage;
    public static int TotalScore = 0;
    public Text[] summaryTxts;

    /// <summary>
    /// Full score for each level, indexed by level number minus one. There are 30 entries, rising
    /// in steps of 500.
    /// </summary>
    public static int[] fixedscores = {1000,1500,2000,2500,3000,3500,4000,4500,5000,5500,
        6000,6500,7000,7500,8000,8500,9000,9500,10000,10500,11000,11500,12000,12500,13000,13500,14000,
        14500,15000,15500}; //stores the scores...........
    /// <summary>
    /// Score still on offer for each level. It starts equal to fixedscores, drops on fails and is
    /// reset to the full value on completion. Because it is static, penalties carry across scene
    /// reloads.
    /// </summary>
    public static int[] levelscores = {1000,1500,2000,2500,3000,3500,4000,4500,5000,5500,
        6000,6500,7000,7500,8000,8500,9000,9500,10000,10500,11000,11500,12000,12500,13000,13500,14000,
        14500,15000,15500}; //TO SAVE the scores .........

    public static int starsCollected = 0;
    public static Vector3 savepoint = Vector3.one;
    public static int MultiplayerRank = 0;
    /// <summary>
    /// Counts single-player fails. It wraps back to zero at 15, and GoHome also resets it.
    /// </summary>
    public static int totalFails = 0;
    /// <summary>
    /// Coin reward kept as text so the summary can show it.
    /// </summary>
    public static string WonedReward = "0";
    public static bool isLevelCompleted = false;

    int flips;
    int LvlScore;
    /// <summary>
    /// Set by NotifyLevelComplete and read by showLevelCompAnim to place the celebration effects.
    /// </summary>
    static Vector3 lcEffectsPos = Vector3.zero;

    /// <summary>
    /// executing the ads on start of level
    /// </summary>
    void Start()
    {
        LoadingPage.SetActive(false);
        WonedReward = "0";
        Instance = this;
        isLevelFail = false;
        MultiplayerRank = 0;
        if (AdManager.instance)
        {
            AdManager.instance.RunActions(AdManager.PageType.InGame, 1, 0);
        }
    }

    public static GameController Instance;

    public delegate void LevelFail();
    public static event LevelFail levelFailEvent;

    public delegate void LevelComplete();
    public static event LevelComplete levelCompleteEvent;

    [HideInInspector]
    public bool isRaceStarted;

    bool isLevelFail;
    void OnApplicationPause()
    {
    }
    /// <summary>
    /// Register delegates for level complete and level fail
    /// </summary>
    void OnEnable()
    {
        levelFailEvent += levelFailed;
        levelCompleteEvent += levelCompleted;
        // Re-arms the finish handlers for a new race, since the static flag would otherwise keep
        // its value from the previous race.
        isLevelCompleted=false;
    }

    /// <summary>
    /// remove delegates for level complete and level fail
    /// </summary>
    void OnDisable()
    {
        levelFailEvent -= levelFailed;
        levelCompleteEvent -= levelCompleted;
    }

    public void ShowResumePage()
    {
        if (!isLevelFail)
        {
            _resumepage.Open();
        }
    }

    /// <summary>
    /// Sets isLevelFail, so the fail page opens only once and ShowResumePage does nothing
    /// afterwards.
    /// </summary>
    public void ShowLevelFialPage()
    {
        if (!isLevelFail)
        {
            isLevelFail = true;
            _levelfailpage.Open();
        }
    }

    public void ShowLoading()
    {
        LoadingPage.SetActive(true);
    }

    /// <summary>
    /// Horizontal offsets subtracted from the effect position. Only the first three are read.
    /// </summary>
    float[] xOffsets = { 3, 1.5f, 0, 3, 1.5f, 0 };
    void levelFailed()
    {
        Debug.Log("-- level failed "+LevelSelection_BikeMaster.SelectedLevel);

        if (SoundManager.obj)
        {
            SoundManager.obj.StopBgM();
            SoundManager.obj.PlaySource1Clip(1, 0.5f);
            SoundManager.obj.stopBikeSound();
        }
        
        // A multiplayer fail ends the race instead of offering a resume.
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            LevelFailed();
            return;
        }
        ShowResumePage();
        levelscores[LevelSelection_BikeMaster.SelectedLevel - 1] -= 100;
        // Keeps the score between half the full value and the full value. For level 3 (full 2000),
        // each fail takes off 100, so after ten fails the score stays at 1000.
        levelscores[LevelSelection_BikeMaster.SelectedLevel - 1] = Mathf.Clamp(levelscores[LevelSelection_BikeMaster.SelectedLevel - 1], fixedscores[LevelSelection_BikeMaster.SelectedLevel - 1] / 2, fixedscores[LevelSelection_BikeMaster.SelectedLevel - 1]);
        totalFails++;
        if (totalFails >= 15)
        {
            totalFails = 0;
        }
    }
    void failRunActions()
    {
        
    }

    public void LevelFailed()
    {
        // Ignored once the race has already been marked finished.
        if (isLevelCompleted) return;
        if (SoundManager.obj)
        {
            SoundManager.obj.StopBgM();
            SoundManager.obj.PlaySource1Clip(0, 1);
        }
               
        if (SoundManager.obj)
        {
            SoundManager.obj.PlaySource3Clip(0, 0, " no char sound");
        }
        StopCamera();
        MultiPlayerFinish(false);
    }

    public void levelCompleted()
    {
        if (isLevelCompleted) return;
        if (SoundManager.obj)
        {
            SoundManager.obj.StopBgM();
            SoundManager.obj.PlaySource1Clip(0, 1);
        }

        if (SoundManager.obj)
        {
            SoundManager.obj.PlaySource3Clip(0, 0, " no char sound");
        }
        StopCamera();
        if (Menu_BikeMaster.IsMultiPlayer)
        {
            // The rank is copied onto the bike first, because MultiPlayerFinish.Open reads MyRank
            // to choose the winner layout.
            BikeUpgrade.Instance.Bike.GetComponent<RBike>().MyRank = MultiplayerRank;
            MultiPlayerFinish(true);
        }
          
        else
        {
            Debug.Log("lvcompleted......");
            // Takes the possibly penalised score before the level's entry is reset to full.
            LvlScore = levelscores[LevelSelection_BikeMaster.SelectedLevel - 1];
            levelscores[LevelSelection_BikeMaster.SelectedLevel - 1] = fixedscores[LevelSelection_BikeMaster.SelectedLevel - 1];
            // Reads the saved total, adds the level score and writes it back. TotalScore keeps a
            // copy.
            TotalScore = PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0);
            TotalScore += LvlScore;
            PlayerPrefManager.setIntVal(PlayerPrefManager.totalScore, TotalScore);

            // Opens the completion page 1.5 seconds later, while the effects coroutine starts at
            // once.
            lvlCompleteScriptRef.Invoke("Open", 1.5f);
            UnlockNextLevel();
            StartCoroutine(showLevelCompAnim());

            Debug.Log("--- totalLevelUnlocked" + PlayerPrefManager.getIntVal(PlayerPrefManager.levelsUnlocked, 1));
            DisplaySummary();
        }
    }

    /// <summary>
    /// Worlds 1 and 2 each have their own unlock key and level count; any other world uses only the
    /// general key. The count goes up only when the player finishes the highest unlocked level,
    /// that level is not the last, and no daily challenge is running. For example, in world 1 with
    /// 5 unlocked, finishing level 5 saves 6 to both the general key and the world key.
    /// </summary>
    public void UnlockNextLevel()
    {
        int levelUnlocked = PlayerPrefManager.getIntVal(PlayerPrefManager.levelsUnlocked, 1);
        if (SelectWorld_BM.selectedWorld == 1)
        {
            levelUnlocked = PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1);
            CreateLevelButtons_BM.totalLevelsInGame = CreateLevelButtons_BM.totalLevelsInGameW1;
        }
        else if (SelectWorld_BM.selectedWorld == 2)
        {
            levelUnlocked = PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wb_Unlocked, 1);
            CreateLevelButtons_BM.totalLevelsInGame = CreateLevelButtons_BM.totalLevelsInGameW2;
        }

        if ((levelUnlocked == LevelSelection_BikeMaster.SelectedLevel && levelUnlocked < CreateLevelButtons_BM.totalLevelsInGame) && !DailyChallangePage_BM.isDailyChalLevelPlaying)
        {
            levelUnlocked++;
            WonedReward = 2000 + string.Empty;
        }
        Debug.Log("lvl unlocked" + levelUnlocked);
        PlayerPrefManager.setIntVal(PlayerPrefManager.levelsUnlocked, levelUnlocked);
        if (SelectWorld_BM.selectedWorld == 1)
        {
            PlayerPrefManager.setIntVal(PlayerPrefManager.levels_Wa_Unlocked, levelUnlocked);
        }
        else if (SelectWorld_BM.selectedWorld == 2)
        {
            PlayerPrefManager.setIntVal(PlayerPrefManager.levels_Wb_Unlocked, levelUnlocked);
        }

        if (DailyChallangePage_BM.isDailyChalLevelPlaying)
        {
            // A daily challenge sets a fixed reward here.
            WonedReward = 1000 + string.Empty;
        }
    }

    /// <summary>
    /// displaying the score on level pass during gameplay
    /// </summary>
    void DisplaySummary()
    {
        // Coin reward is 500 times the level number; for example, level 4 credits 2000 coins. It
        // replaces whatever UnlockNextLevel stored in WonedReward.
        int onLvlCmpt = 500 * LevelSelection_BikeMaster.SelectedLevel;
        WonedReward = onLvlCmpt.ToString();
        summaryTxts[0].text = string.Empty + LvlScore;
        summaryTxts[1].text = string.Empty + WonedReward;
        summaryTxts[2].text = string.Empty + PlayerPrefManager.getIntVal(PlayerPrefManager.totalScore, 0);
        TotalScore = Mathf.Clamp(TotalScore, 0, 100090);
        PlayerPrefManager.ADDCOINS(onLvlCmpt);
    }

    /// <summary>
    /// marks the level as finished
    /// </summary>
    void StopCamera()
    {
        // Both finish handlers call this, and the flag it sets blocks any further finish handling.
        isLevelCompleted = true;
    }
    /// <summary>
    /// called from any script to notify the delegate levelfail 
    /// </summary>
    public static void NotifyLevelFail()
    {
        Debug.Log("Notifying level fail..");
        if (!isLevelCompleted)
        {
            // A fail after completion is not passed on to the handlers.
            levelFailEvent();
        }
    }
    /// <summary>
    /// called from any script to notify the delegate levelcomplete 
    /// </summary>
    public static void NotifyLevelComplete(Vector3 position)
    {
        // Effects are placed 6 units below the position that was passed in.
        lcEffectsPos = position + new Vector3(0, -6f, 0);
        Debug.Log("pos to celebrate");
        levelCompleteEvent();
    }
    /// <summary>
    /// used to display static and moving effects
    /// </summary>
    /// <returns></returns>
    IEnumerator showLevelCompAnim()
    {
        GameObject eff = Instantiate(GameEffectsControler.instance.particleSystems[0]) as GameObject;
        // The first effect sits 3 units left of and 3 units above the base point. The loop then
        // adds three end effects, 3, 1.5 and 0 units to the left, half a second apart.
        eff.transform.position = lcEffectsPos - new Vector3(xOffsets[0], -3f, 0);
        for (int i = 0; i < 3; i++)
        {
            eff = Instantiate(GameEffectsControler.instance.EndParticleEffects[i]) as GameObject;
            eff.transform.position = lcEffectsPos - new Vector3(xOffsets[i], 0, 0);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void moreGames()
    {
        AdManager.instance.ShowMoreGames();
    }

    /// <summary>
    /// loads the menu scene or the home scene
    /// </summary>
    public void GoHome()
    {
        loading.LoadTheLevel("MENU_BIKEMASTER");
        // Leaving for the menu clears the fail count.
        totalFails = 0;
    }

    public void MultiPlayerFinish(bool isWin)
    {
        multiPlayerFinishRef.Open(isWin);
    }
}
