using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins in the Text of its object.
/// </summary>
public class CoinsStatus : MonoBehaviour
{
	public static CoinsStatus mee;

	private void Awake()
	{
		mee = this;
	}

	private void OnEnable()
	{
		updateCoins();
	}

	public void updateCoins()
	{
		GetComponent<Text>().text = PlayerPrefManager.GET_COINS().ToString();
	}
}
