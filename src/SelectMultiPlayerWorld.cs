using UnityEngine;

/// <summary>
/// Multiplayer page: pays the entry fee of world 3, 4 or 5, picks two AI riders and starts the
/// race; too few coins open the store.
/// </summary>
public class SelectMultiPlayerWorld : MonoBehaviour
{
	public static int[] PayToPlay = new int[3] { 500, 1000, 2000 };

	private static string[] aiNames = new string[6] { "Blaze", "Rocco", "Viper", "Dusty", "Nitro", "Jinx" };

	public StorePage_BM storePageRef;

	public void SelectWorld(int world)
	{
		int fee = PayToPlay[world - 3];
		if (PlayerPrefManager.GET_COINS() < fee)
		{
			storePageRef.Open();
			return;
		}
		PlayerPrefManager.ADDCOINS(-fee);
		SelectWorld_BM.selectedWorld = world;
		Menu_BikeMaster.IsMultiPlayer = true;
		Menu_BikeMaster.Is_Ai = true;
		ConnectingPlayers.Player_Name = PlayerPrefs.GetString(PlayerPrefManager.Last_UserName, "You");
		// Two different AI riders; picture 0 is the player's.
		int a = Random.Range(0, aiNames.Length);
		int b = (a + Random.Range(1, aiNames.Length)) % aiNames.Length;
		ConnectingPlayers.AiName = aiNames[a];
		ConnectingPlayers.AiName2 = aiNames[b];
		ConnectingPlayers.AiProfilePicNo = a + 1;
		ConnectingPlayers.AiProfilePicNo2 = b + 1;
		loading.LoadTheLevel("Game_Main");
	}
}
