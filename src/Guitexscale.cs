using UnityEngine;

/// <summary>
/// Scales a GUITexture made for a reference screen to this one.
/// </summary>
public class Guitexscale
{
	public static float widthDivisor;

	public static float heightDivisor;

	/// <summary>
	/// Sets widthDivisor and heightDivisor so that Screen.width / widthDivisor is w scaled by
	/// Screen.width / refW and Screen.width / heightDivisor is h scaled by Screen.height / refH.
	/// </summary>
	public static void buttoncalculations(float w, float h, float refW, float refH)
	{
		widthDivisor = refW / w;
		heightDivisor = Screen.width * refH / (h * Screen.height);
	}
}
