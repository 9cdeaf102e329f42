using UnityEngine;

/// <summary>
/// Game camera: follows the player's bike (the rider after a crash), farther back in the long
/// views.
/// </summary>
public class SmoothFollowCs : MonoBehaviour
{
	public static SmoothFollowCs mee;

	public Transform player, playerhead;

	public bool Islongview, Islongview2, Islongview3;

	public float distance = 10f, height = 2f, damping = 5f;

	private void Awake()
	{
		mee = this;
	}

	private void LateUpdate()
	{
		Transform target = (Menu_BikeMaster.goingtoFail ? playerhead : player);
		if (!target)
		{
			return;
		}
		float d = distance * (Islongview3 ? 1.6f : (Islongview2 ? 1.4f : (Islongview ? 1.2f : 1f)));
		Vector3 goal = target.position + new Vector3(0f, height, -d);
		transform.position = Vector3.Lerp(transform.position, goal, damping * Time.deltaTime);
	}
}
