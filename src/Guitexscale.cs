using UnityEngine;

/// <summary>
/// Scales a GUITexture made for a reference screen to this one.
/// </summary>
public class Guitexscale
{
	public static float ydashval;

	public static float zval;

	/// <summary>
	/// Sets ydashval and zval so that Screen.width / ydashval is w scaled by Screen.width / refW and
	/// Screen.width / zval is h scaled by Screen.height / refH.
	/// </summary>
	public static void buttoncalculations(float w, float h, float refW, float refH)
	{
		ydashval = refW / w;
		zval = Screen.width * refH / (h * Screen.height);
	}
}
