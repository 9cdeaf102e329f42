/*
 * Shows or hides the upgrade page by toggling its GameObject.
 */
using UnityEngine;

public class UpgradePage_BikeMaster : MonoBehaviour
{
	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
