/*
 * Shows or hides the store page by toggling its GameObject.
 */
using UnityEngine;

public class StorePage_BM : MonoBehaviour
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
