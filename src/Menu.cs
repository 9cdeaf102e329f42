using UnityEngine;

/// <summary>
/// The level editor's menu scene; its statics carry the level's sky and end distance between scenes.
/// </summary>
public class Menu : MonoBehaviour
{
	public static int skyboxnumber = 1;

	/// <summary>
	/// Track length 1..3, the end point "Endpoint" + lvldistance of the editor scenes.
	/// </summary>
	public static int lvldistance = 1;

	public static bool Iscreatenew;

	public static bool islevelcomplete;

	private void Start()
	{
		// Create new on the complete screen comes back here and goes on to the editor with a new level.
		if (Iscreatenew)
		{
			Iscreatenew = false;
			prevCreated.lvledit = false;
			Application.LoadLevel("LevelEditor");
		}
	}
}
