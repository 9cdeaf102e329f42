using UnityEngine;

/// <summary>
/// The rider's pose on the bike, shown as the rider's tilt. The first rider woken in a scene, the
/// player's, takes obj.
/// </summary>
public class CharController : MonoBehaviour
{
	public static CharController obj;

	public string pose = "RidePose";

	private void Awake()
	{
		if (!obj)
		{
			obj = this;
		}
	}

	public void LeanForward()
	{
		SetPose("LeanForward", -20f);
	}

	public void LeanBackWard()
	{
		SetPose("LeanBackWard", 20f);
	}

	public void RidePose()
	{
		SetPose("RidePose", -10f);
	}

	public void LeanNormal()
	{
		SetPose("LeanNormal", 0f);
	}

	private void SetPose(string name, float tilt)
	{
		pose = name;
		transform.localEulerAngles = new Vector3(0f, 0f, tilt);
	}
}
