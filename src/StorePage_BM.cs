using UnityEngine;

public class StorePage_BM : MonoBehaviour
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
