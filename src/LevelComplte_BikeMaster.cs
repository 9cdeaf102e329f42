using UnityEngine;

/// <summary>
/// Single-player level-complete page; GameController invokes Open by name.
/// </summary>
public class LevelComplte_BikeMaster : MonoBehaviour
{
	public void Open()
	{
		base.gameObject.SetActive(true);
	}
}
