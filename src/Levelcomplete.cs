/*
 * Runs the legacy GUITexture and GUIText level-complete screen for editor-made levels. Start sizes
 * the buttons and popups against a 1280x720 reference, but only while the static i is 0; Home,
 * Createnew and Replay set i back to 0. Start then works out the time bonus from
 * Leveltarget.roundedRestSeconds and Menu.lvldistance, shows the total score, and adds half of it
 * to the stored earned cash. Update passes each left click to clickcontrol, which tests named
 * buttons by their screen rect. Leveleditretry returns the scene to edit mode and destroys this
 * component.
 */
using System;
using UnityEngine;

public class Levelcomplete : MonoBehaviour
{
	private bool nowclick;

	private Font Textfont;

	private static GameObject publishpopup;

	private float timebonus;

	private float cashtoassign;

	private static GUIText publishtext;

	private GameObject Confirmationpopup;

	private GameObject succespopup;

	private GameObject Confirmpopup;

	private float w;

	private float h;

	private Texture2D Quit;

	private Texture2D Publish;

	private Texture2D NewlevelscoreGui;

	private Texture2D Editlevel;

	/// <summary>
	/// Static, so the one-time layout survives reloads of this component until a button sets it
	/// back to 0.
	/// </summary>
	private static int i;

	private static int Publishcount;

	private static float Finalminutes;

	private static float Finalseconds;

	private float Minutes;

	private float Seconds;

	private GameObject publishBtn;

	private GameObject pclosingBtn;

	private GameObject destination;

	private bool savedtoServer;

	private bool publishit;

	private bool hidebutton;

	private bool TermsAccepted = true;

	private void Start()
	{
		Time.timeScale = 1f;
		publishit = false;
		hidebutton = false;
		TermsAccepted = true;
		Publishcount = 0;
		publishpopup = GameObject.Find("publishsuccses");
		Textfont = Resources.Load("calibrib") as Font;
		Confirmationpopup = GameObject.Find("conformationPage");
		succespopup = GameObject.Find("spublish");
		Confirmpopup = GameObject.Find("Confirmpopup");
		// Shows every child button. Leveleditretry hides them again when it leaves the screen.
		foreach (Transform child in transform)
		{
			child.GetComponent<GUITexture>().enabled = true;
		}
		if (i == 0)
		{
			i++;
			foreach (Transform button in transform)
			{
				// buttoncalculations sets Guitexscale's divisors from the inset size against
				// 1280x720. Both the new width and the new height divide Screen.width, which keeps
				// the result tied to screen width.
				Guitexscale.buttoncalculations(button.GetComponent<GUITexture>().pixelInset.width, button.GetComponent<GUITexture>().pixelInset.height, 1280f, 720f);
				button.GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width / Guitexscale.widthDivisor, Screen.width / Guitexscale.heightDivisor);
			}
			foreach (Transform confirmItem in Confirmpopup.transform)
			{
				Guitexscale.buttoncalculations(confirmItem.GetComponent<GUITexture>().pixelInset.width, confirmItem.GetComponent<GUITexture>().pixelInset.height, 1280f, 720f);
				confirmItem.GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width / Guitexscale.widthDivisor, Screen.width / Guitexscale.heightDivisor);
				// The Confirmpopup items are sized but start hidden; the other two groups keep
				// their current visibility.
				confirmItem.GetComponent<GUITexture>().enabled = false;
			}
			foreach (Transform confirmationItem in Confirmationpopup.transform)
			{
				Guitexscale.buttoncalculations(confirmationItem.GetComponent<GUITexture>().pixelInset.width, confirmationItem.GetComponent<GUITexture>().pixelInset.height, 1280f, 720f);
				confirmationItem.GetComponent<GUITexture>().pixelInset = new Rect(0f, 0f, Screen.width / Guitexscale.widthDivisor, Screen.width / Guitexscale.heightDivisor);
			}
			Minutes = Mathf.Abs(Leveltarget.roundedRestSeconds / 60);
			Seconds = Mathf.Abs(Leveltarget.roundedRestSeconds % 60);
			Finalminutes = Minutes;
			Finalseconds = Seconds;
		}
		publishtext = GameObject.Find("lvlcode").GetComponent<GUIText>();
		publishtext.fontSize = Screen.width / 45;
		Quit = Resources.Load("Publish/Quit") as Texture2D;
		Publish = Resources.Load("Publish/Publish") as Texture2D;
		NewlevelscoreGui = Resources.Load("Publish/NewlevelscoreGui") as Texture2D;
		Editlevel = Resources.Load("Publish/Editlevel") as Texture2D;
		GameObject.Find("Fb").GetComponent<GUITexture>().texture = Publish;
		GameObject.Find("LevelscoreGui").GetComponent<GUITexture>().texture = NewlevelscoreGui;
		GameObject.Find("Next").GetComponent<GUITexture>().texture = Editlevel;
		w = Screen.width;
		h = Screen.height;
		Time.timeScale = 1f;
		nowclick = false;
		GameObject.Find("Scorelevel").GetComponent<GUIText>().fontSize = Screen.width / 35;
		GameObject.Find("Totallevelscore").GetComponent<GUIText>().fontSize = Screen.width / 35;
		GameObject.Find("Timebonus").GetComponent<GUIText>().fontSize = Screen.width / 35;
		GameObject.Find("Flipsscore").GetComponent<GUIText>().fontSize = Screen.width / 35;
		GameObject.Find("Cash").GetComponent<GUIText>().fontSize = Screen.width / 35;
		// The two branches keep the lower of the stored and the current value, taken separately
		// for minutes and for seconds.
		if (Finalminutes < Mathf.Abs(Leveltarget.roundedRestSeconds / 60))
		{
			Finalminutes = Finalminutes;
		}
		else
		{
			Finalminutes = Mathf.Abs(Leveltarget.roundedRestSeconds / 60);
		}
		if (Finalseconds < Mathf.Abs(Leveltarget.roundedRestSeconds % 60))
		{
			Finalseconds = Finalseconds;
		}
		else
		{
			Finalseconds = Mathf.Abs(Leveltarget.roundedRestSeconds % 60);
		}
		// Bonus is 3000 when the time is under the limit for the track length (0:40, 1:50, 3:54),
		// otherwise 1000, so 0:35 earns 3000 on length 1.
		switch (Menu.lvldistance)
		{
		case 1:
			if (Math.Abs(Leveltarget.roundedRestSeconds) < 40)
			{
				GameObject.Find("Timebonus").GetComponent<GUIText>().text = "3000";
				timebonus = 3000f;
			}
			else
			{
				GameObject.Find("Timebonus").GetComponent<GUIText>().text = "1000";
				timebonus = 1000f;
			}
			break;
		case 2:
			if (Math.Abs(Leveltarget.roundedRestSeconds) < 110)
			{
				GameObject.Find("Timebonus").GetComponent<GUIText>().text = "3000";
				timebonus = 3000f;
			}
			else
			{
				GameObject.Find("Timebonus").GetComponent<GUIText>().text = "1000";
				timebonus = 1000f;
			}
			break;
		case 3:
			if (Math.Abs(Leveltarget.roundedRestSeconds) < 234)
			{
				GameObject.Find("Timebonus").GetComponent<GUIText>().text = "3000";
				timebonus = 3000f;
			}
			else
			{
				GameObject.Find("Timebonus").GetComponent<GUIText>().text = "1000";
				timebonus = 1000f;
			}
			break;
		}
		// Total is 1000 + score × 10 + bonus, read back from the Timebonus label. A score of 50
		// with a 3000 bonus gives 4500. When lvldistance is not 1 to 3, the label's existing text
		// is used as the bonus.
		GameObject.Find("Totallevelscore").GetComponent<GUIText>().text = (1000 + Motorcycle_Controller.score * 10 + int.Parse(GameObject.Find("Timebonus").GetComponent<GUIText>().text)).ToString();
		// Adds half the total, using integer division, to the saved cash. A total of 4500 adds
		// 2250.
		cashtoassign = PlayerPrefs.GetInt(gameEnum.Earnedcash) + int.Parse(GameObject.Find("Totallevelscore").GetComponent<GUIText>().text) / 2;
		PlayerPrefs.SetInt(gameEnum.Earnedcash, (int)cashtoassign);
		GameObject.Find("Cash").GetComponent<GUIText>().text = PlayerPrefs.GetInt(gameEnum.Earnedcash).ToString();
		print("scr" + Screen.height / 5);
		triggercheck.savepos = Vector3.zero;
		Leveltarget.isreset = true;
		Invoke("adddelay", 3f);
	}

	private void adddelay()
	{
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			clickcontrol(Input.mousePosition);
		}
	}

	/// <summary>
	/// Runs the action of the button under the pointer, once for each press.
	/// </summary>
	private void clickcontrol(Vector2 pos)
	{
		// Every button is found by name on each press, and the checks are separate ifs, so
		// overlapping rects would run several actions.
		if (GameObject.Find("Terms").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			Application.OpenURL("http://termspage.example/terms.html");
		}
		if (GameObject.Find("Next").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			iTween.MoveTo(publishpopup.gameObject, iTween.Hash("y", -0.5, "time", 0.5f, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(publishtext.gameObject, iTween.Hash("y", -0.5, "time", 0.5f, "delay", 0, "easetype", "easeOutExpo"));
			// Next and Replay both slide the publish popup and its code text down to y -0.5 before
			// leaving. Only Replay also resets i, so the next Start lays the buttons out again.
			Leveleditretry();
			hidebutton = false;
			BodyTriggerCs.Islevelcompleted = false;
		}
		if (GameObject.Find("Home").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			// Statics set after the load call still apply, because static fields persist across
			// scene loads.
			Application.LoadLevel("Menu");
			hidebutton = false;
			BodyTriggerCs.Islevelcompleted = false;
			BodyTriggerCs.EditorlevelComplete = false;
			i = 0;
		}
		if (GameObject.Find("Share").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			LevelParser.shareMyLevelCode(publishtext.text);
		}
		if (GameObject.Find("Createnew").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			Application.LoadLevel("Menu");
			Menu.Iscreatenew = true;
			Menu.islevelcomplete = false;
			i = 0;
		}
		if (GameObject.Find("Replay").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			iTween.MoveTo(publishpopup.gameObject, iTween.Hash("y", -0.5, "time", 0.5f, "delay", 0, "easetype", "easeOutExpo"));
			iTween.MoveTo(publishtext.gameObject, iTween.Hash("y", -0.5, "time", 0.5f, "delay", 0, "easetype", "easeOutExpo"));
			Leveleditretry();
			hidebutton = false;
			BodyTriggerCs.Islevelcompleted = false;
			i = 0;
		}
		if (GameObject.Find("Selectbutton").GetComponent<GUITexture>().GetScreenRect().Contains(pos))
		{
			// Toggles on the current texture's name. Leaving "Select" clears TermsAccepted and
			// fades Fb to 0.2 alpha. Returning to it sets TermsAccepted again, resets Publishcount
			// and fades Fb to 0.5.
			if (GameObject.Find("Selectbutton").GetComponent<GUITexture>().texture.name == "Select")
			{
				GameObject.Find("Selectbutton").GetComponent<GUITexture>().texture = Resources.Load("Leveleditortexture/Deselect") as Texture2D;
				TermsAccepted = false;
				iTween.FadeTo(GameObject.Find("Fb"), iTween.Hash("alpha", 0.2, "time", 0.25, "delay", 0.3, "easetype", "easeOutExpo"));
			}
			else
			{
				GameObject.Find("Selectbutton").GetComponent<GUITexture>().texture = Resources.Load("Leveleditortexture/Select") as Texture2D;
				Publishcount = 0;
				TermsAccepted = true;
				iTween.FadeTo(GameObject.Find("Fb"), iTween.Hash("alpha", 0.5, "time", 0.25, "delay", 0.3, "easetype", "easeInExpo"));
			}
		}
		// Publishing needs the terms toggle on and no earlier save from this component instance.
		if (GameObject.Find("Fb").GetComponent<GUITexture>().GetScreenRect().Contains(pos) && TermsAccepted && !savedtoServer)
		{
			print("aaaa");
			publishit = true;
			hidebutton = true;
			Publishcount++;
			// Moves publish, more games and next off screen and brings Createnew into view, so the
			// player can only share, create a new level or go home afterwards.
			iTween.MoveTo(GameObject.Find("Fb"), iTween.Hash("x", -1.5, "time", 1, "delay", 1.25, "easetype", "easeOutExpo"));
			iTween.MoveTo(GameObject.Find("Moregames"), iTween.Hash("y", -1.5, "time", 1, "delay", 1.25, "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Next"), iTween.Hash("y", -1.5, "time", 1, "delay", 1.25, "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Terms"), iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.3, "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Selectbutton"), iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.3, "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Fb"), iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.3, "easetype", "easeInExpo"));
			iTween.MoveTo(GameObject.Find("Createnew"), iTween.Hash("y", 0.01f, "time", 1, "delay", 1.25, "easetype", "easeOutExpo"));
			// Set before the server call, so further presses on Fb do nothing even while the save
			// is still running.
			savedtoServer = true;
			LevelParser.mee.saveToServer(false);
		}
	}

	private void OnGUI()
	{
		GUIStyle labelStyle = new GUIStyle();
		labelStyle.padding = new RectOffset(0, 0, 0, 0);
		labelStyle.font = Textfont;
		labelStyle.fontSize = Screen.width / 35;
		labelStyle.normal.textColor = Color.white;
		GUIStyle boldStyle = new GUIStyle();
		boldStyle.fontSize = Screen.width / 35;
		boldStyle.normal.textColor = Color.blue;
		boldStyle.fontStyle = FontStyle.Bold;
	}

	private void Leveleditretry()
	{
		// Destroy takes effect at the end of the frame, so the steps after it in this method still
		// run on the live component.
		BodyTriggerCs.EditorlevelComplete = false;
		MainView.nowinTestMode = false;
		GameObject.Find("Camera").GetComponent<Camera>().enabled = true;
		// Adds a new RTCameraController on each call. The level-complete camera is turned off and
		// its setup is moved to x -1000.
		GameObject.Find("Camera").AddComponent<RTCameraController>();
		GameObject.Find("Completecamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("Levelcompletesetup").transform.position = new Vector3(-1000f, 0f, 0f);
		GameObject.Find("Levelcompleteobj").transform.position = new Vector3(-1.5f, 0f, 0f);
		GameObject.Find("Completecamera").GetComponent<Loopmove>().enabled = false;
		Destroy(GameObject.Find("Levelcompleteobj").GetComponent<Levelcomplete>());
		// Switches MainView back to editing. Leveleditreplay instead sets nowinTestMode to true
		// and skips both this call and hiding the child buttons.
		GameObject.Find("Camera").GetComponent<MainView>().EditMode();
		foreach (Transform control in GameObject.Find("Playarecontrols").transform)
		{
			control.GetComponent<GUITexture>().enabled = true;
		}
		foreach (Transform child in transform)
		{
			child.GetComponent<GUITexture>().enabled = false;
		}
	}

	private void Leveleditreplay()
	{
		BodyTriggerCs.EditorlevelComplete = false;
		MainView.nowinTestMode = true;
		GameObject.Find("Camera").GetComponent<Camera>().enabled = true;
		GameObject.Find("Camera").AddComponent<RTCameraController>();
		GameObject.Find("Completecamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("Levelcompletesetup").transform.position = new Vector3(-1000f, 0f, 0f);
		GameObject.Find("Levelcompleteobj").transform.position = new Vector3(-1.5f, 0f, 0f);
		GameObject.Find("Completecamera").GetComponent<Loopmove>().enabled = false;
		Destroy(GameObject.Find("Levelcompleteobj").GetComponent<Levelcomplete>());
		foreach (Transform control in GameObject.Find("Playarecontrols").transform)
		{
			control.GetComponent<GUITexture>().enabled = true;
		}
	}
}
