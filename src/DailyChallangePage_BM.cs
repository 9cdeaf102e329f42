using UnityEngine;

/// <summary>
/// Daily challenge page: its button plays a level as the daily challenge, which unlocks nothing
/// and restarts LevelParser's countdown to the next challenge.
/// </summary>
public class DailyChallangePage_BM : MonoBehaviour
{
	public static bool isDailyChalLevelPlaying;

	public void PlayChallengeLevel(int index)
	{
		// A single-player level of world 1, whatever a race before it left set.
		Menu_BikeMaster.Is_Ai = false;
		Menu_BikeMaster.IsMultiPlayer = false;
		SelectWorld_BM.selectedWorld = 1;
		isDailyChalLevelPlaying = true;
		LevelParser.dialychallenge = true;
		LevelSelection_BikeMaster.SelectedLevel = index;
		LevelsManager.levelToLoad = index - 1;
		loading.LoadTheLevel("Game_Main");
	}
}
