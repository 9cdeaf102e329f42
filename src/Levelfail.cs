/*
 * Shows the level-fail screen. Each time it is enabled it hides the background and pause button,
 * plays its sound, shows the background after 0.5 s and allows clicks after 1 s. Update then casts
 * a ray from targetCamera for each left click and acts on the collider's name. Home and
 * Levelreplay are passed to LevelFail_BikeMaster, while Moregames only plays the scale pulse.
 */
using UnityEngine;

public class Levelfail : MonoBehaviour
{
	public GameObject Titleobj;

	public GameObject Home;

	public GameObject Replay;

	public GameObject Moregames;

	public GameObject Bg;

	public Camera targetCamera;

	public LevelFail_BikeMaster levelFail_BMRef;

	public GameObject pauseBtn;

	public bool retryReady;

	private RaycastHit hit;

	private void OnEnable()
	{
		Bg.SetActive(false);
		Invoke("adddelay", 1f);
		Invoke("Enablebg", 0.5f);
		// Adds an AudioSource on the first enable only; later enables play the same one.
		if (!GetComponent<AudioSource>())
			gameObject.AddComponent<AudioSource>();
		GetComponent<AudioSource>().Play();
		pauseBtn.SetActive(false);
		retryReady = false;
		// Blocks clicks for the first second, so a tap carried over from play cannot trigger a
		// button.
		Invoke("MakeretryReadyTrue", 1f);
	}

	private void MakeretryReadyTrue()
	{
		retryReady = true;
	}

	private void adddelay()
	{
	}

	private void Enablebg()
	{
		Bg.SetActive(true);
	}

	private void Update()
	{
		if (!retryReady)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = targetCamera.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider.name == "Home")
				{
					Debug.Log("GO home");
					// ScaleFrom starts the object at 1.2 times its scale and shrinks it back over
					// 0.3 s, as press feedback.
					iTween.ScaleFrom(hit.transform.gameObject, iTween.Hash("scale", hit.transform.localScale * 1.2f, "time", 0.3f));
					levelFail_BMRef.GoHome();
				}
				else if (hit.collider.name == "Levelreplay")
				{
					iTween.ScaleFrom(hit.transform.gameObject, iTween.Hash("scale", hit.transform.localScale * 1.2f, "time", 0.3f));
					levelFail_BMRef.Replay();
				}
				else if (hit.collider.name == "Moregames")
				{
					iTween.ScaleFrom(hit.transform.gameObject, iTween.Hash("scale", hit.transform.localScale * 1.2f, "time", 0.3f));
				}
			}
		}
	}
}
