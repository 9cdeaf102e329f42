using UnityEngine;

public class UpgradePage_BikeMaster : MonoBehaviour
{
	public void Open()
	{
		base.gameObject.SetActive(true);
	}

	public void Close()
	{
		base.gameObject.SetActive(false);
	}
}
