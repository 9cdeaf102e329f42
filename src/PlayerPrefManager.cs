/*
 * Names PlayerPrefs keys and wraps integer reads and writes; the coin total sits under a private
 * key, so it changes only through ADDCOINS and is read through GET_COINS.
 */
using UnityEngine;

/// <summary>
/// Save keys and the coin purse, kept in PlayerPrefs.
/// </summary>
public class PlayerPrefManager
{
	public const string totalScore = "totalScore";
	public const string levelsUnlocked = "levelsUnlocked";
	public const string levels_Wa_Unlocked = "levels_Wa_Unlocked";
	public const string levels_Wb_Unlocked = "levels_Wb_Unlocked";
	public const string Last_UserName = "Last_UserName";
	const string coins = "coins";

	public static int getIntVal(string key, int defaultVal)
	{
		return PlayerPrefs.GetInt(key, defaultVal);
	}

	public static void setIntVal(string key, int val)
	{
		PlayerPrefs.SetInt(key, val);
	}

	/// <summary>
	/// Adds val to the stored total, which starts at 0 when unset; a negative val spends coins.
	/// </summary>
	public static void ADDCOINS(int val)
	{
		PlayerPrefs.SetInt(coins, GET_COINS() + val);
	}

	public static int GET_COINS()
	{
		return PlayerPrefs.GetInt(coins, 0);
	}
}
