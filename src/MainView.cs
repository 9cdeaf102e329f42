using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The editor's view, on "Camera": the objects placed in the level and the player's published levels.
/// </summary>
public class MainView : MonoBehaviour
{
	public static List<GameObject> allobjs = new List<GameObject>();

	public static MainView mee;

	public static bool nowinTestMode;

	/// <summary>
	/// Codes of the levels this player published, oldest first.
	/// </summary>
	public string[] mylevels;

	private void Awake()
	{
		mee = this;
		checkLevels();
	}

	public void checkLevels()
	{
		mylevels = PlayerPrefs.GetString("lastlevel").Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Back to editing from the complete screen: the finish counts again and a new ride starts.
	/// </summary>
	public void EditMode()
	{
		nowinTestMode = false;
		LevelEditorController.isLevelCompleted = false;
		LevelEditorController.NotifyLevelFail();
	}
}
