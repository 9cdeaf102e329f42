using UnityEngine;

/// <summary>
/// Runs the ride on a custom track in LevelEditor and LEVEL_USERS: builds the level that was read,
/// gives the player a bike, and shows the complete screen and the publish popup.
/// </summary>
public class LevelEditorController : MonoBehaviour
{
	public static LevelEditorController instance;

	public static bool isLevelCompleted;

	private GameObject bike;

	private void Start()
	{
		instance = this;
		isLevelCompleted = false;
		if (LevelParser.levelread)
		{
			LevelParser.levelread = false;
			LevelParser.loadMyObjectsAfterSceneLoad();
		}
		Ride();
	}

	/// <summary>
	/// A new bike at the start in place of the old one or its wreck; the placed objects stay.
	/// </summary>
	private void Ride()
	{
		if (bike)
		{
			bike.GetComponent<RBike>().ClearBikeSet();
			Destroy(bike);
		}
		bike = Instantiate(Resources.Load("Bike_" + BikeUpgrade.current_bike)) as GameObject;
		// The old rider is only destroyed at the end of the frame, so the new one is named the player's here.
		CharController.obj = bike.GetComponentInChildren<CharController>();
		BikeUpgrade.IsGameStart = true;
		Leveltarget.isreset = true;
	}

	/// <summary>
	/// Shows the complete screen: the reverse of Levelcomplete.Leveleditretry.
	/// </summary>
	public static void NotifyLevelComplete(Vector3 position)
	{
		isLevelCompleted = true;
		BodyTriggerCs.EditorlevelComplete = true;
		GameObject.Find("Camera").GetComponent<Camera>().enabled = false;
		Destroy(GameObject.Find("Camera").GetComponent<RTCameraController>());
		GameObject.Find("Completecamera").GetComponent<Camera>().enabled = true;
		GameObject.Find("Completecamera").GetComponent<Loopmove>().enabled = true;
		GameObject.Find("Levelcompletesetup").transform.position = Vector3.zero;
		GameObject.Find("Levelcompleteobj").transform.position = Vector3.zero;
		GameObject.Find("Levelcompleteobj").AddComponent<Levelcomplete>();
		foreach (Transform control in GameObject.Find("Playarecontrols").transform)
		{
			control.GetComponent<GUITexture>().enabled = false;
		}
	}

	/// <summary>
	/// The editor scenes have no fail screen: the ride starts again, unless the track is complete.
	/// </summary>
	public static void NotifyLevelFail()
	{
		if (!isLevelCompleted)
		{
			instance.Ride();
		}
	}

	/// <summary>
	/// Shows the published level's code in the publish popup.
	/// </summary>
	public void ShowPublish(string code)
	{
		GameObject.Find("lvlcode").GetComponent<GUIText>().text = code;
		iTween.MoveTo(GameObject.Find("publishsuccses"), iTween.Hash("y", 0.5, "time", 0.5f, "delay", 0, "easetype", "easeOutExpo"));
		iTween.MoveTo(GameObject.Find("lvlcode"), iTween.Hash("y", 0.5, "time", 0.5f, "delay", 0, "easetype", "easeOutExpo"));
	}
}
