using UnityEngine;

/// <summary>
/// Slides the level-tile row it sits on: a finger moving across the screen moves the row along x
/// by its drag, so another tile comes to the centre.
/// </summary>
public class SliderControllerNew : MonoBehaviour
{
	// World units the row moves per pixel of drag.
	public float speed = 0.05f;

	private void Update()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			transform.position += new Vector3(Input.GetTouch(0).deltaPosition.x * speed, 0f, 0f);
		}
	}
}
