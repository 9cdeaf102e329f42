using UnityEngine;

/// <summary>
/// Counts the seconds of the current ride; setting isreset starts them again from 0.
/// </summary>
public class Leveltarget : MonoBehaviour
{
	public static int roundedRestSeconds;

	public static bool isreset;

	private float seconds;

	private void Update()
	{
		if (isreset)
		{
			isreset = false;
			seconds = 0f;
		}
		seconds += Time.deltaTime;
		roundedRestSeconds = Mathf.RoundToInt(seconds);
	}
}
