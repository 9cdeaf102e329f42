using UnityEngine;

/// <summary>
/// The loading screen of a scene; LoadTheLevel shows it and loads the scene.
/// </summary>
public class loading : MonoBehaviour
{
	public static loading Instance;

	public GameObject screen;

	private void Awake()
	{
		Instance = this;
	}

	public void HandleActive(bool show)
	{
		screen.SetActive(show);
	}

	public static void LoadTheLevel(string levelName)
	{
		if (Instance)
		{
			Instance.HandleActive(true);
		}
		Application.LoadLevel(levelName);
	}
}
