using UnityEngine;

/// <summary>
/// Home page of the menu; its statics tell the game scene how it was started.
/// </summary>
public class Menu_BikeMaster : MonoBehaviour
{
	public static bool IsMultiPlayer;

	public static bool Is_Ai;

	public static bool goingtoFail;

	public void Open(float delay)
	{
		Invoke("Show", delay);
	}

	private void Show()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		CancelInvoke("Show");
		gameObject.SetActive(false);
	}
}
