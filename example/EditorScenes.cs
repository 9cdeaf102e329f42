using UnityEngine;
using static GameScene;

/// <summary>
/// What the editor's scene files hold (Menu, LevelEditor, LEVEL_USERS), the start-up scene's
/// LevelParser, and the Resources the editor loads. GUI items sit at viewport x, y (pixel 1280x,
/// 720y) with a 160 x 80 inset unless told; the complete screen's buttons are clicked at their
/// rect's middle: Next (208, 616), Replay (464, 616), Home (720, 616), Createnew (976, 616),
/// Share (1168, 616), Fb (208, 112), Selectbutton (464, 112), Terms (720, 112), Moregames
/// (976, 112); the update popup's Update (464, 505) and Close (848, 606).
/// </summary>
public static class EditorScenes
{
	static GUITexture Gt(string name, GameObject parent, float x, float y, float w = 160, float h = 80)
	{
		var t = Add<GUITexture>(name, parent, x, y);
		t.pixelInset = new Rect(0, 0, w, h);
		return t;
	}

	static GameObject Box(string name, float w, float h, bool trigger = false)
	{
		GameObject g = Go(name);
		var c = g.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return g;
	}

	public static void Register()
	{
		GameObject ground = Box("Ground", 10, 1);
		ground.tag = "Ground";
		EngineHost.RegisterResource("OBJECTS/Ground", ground);
		EngineHost.RegisterResource("OBJECTS/Ramp", Box("Ramp", 4, 0.4f));
		EngineHost.RegisterResource("calibrib", new Font { name = "calibrib" });
		foreach (string n in new[] { "Quit", "Publish", "NewlevelscoreGui", "Editlevel" })
			EngineHost.RegisterResource("Publish/" + n, new Texture2D { name = n });
		EngineHost.RegisterResource("Leveleditortexture/Select", new Texture2D { name = "Select" });
		EngineHost.RegisterResource("Leveleditortexture/Deselect", new Texture2D { name = "Deselect" });
		EngineHost.RegisterScene("Menu", () => Add<Menu>("Menu"));
		EngineHost.RegisterScene("LevelEditor", Editor);
		EngineHost.RegisterScene("LEVEL_USERS", Editor);
	}

	/// <summary>A custom track's scene: floor to x 70, end points 20 apart, the finish on the first.</summary>
	static void Editor()
	{
		GameObject cam = Go("Camera", null, 0, 2, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<MainView>();
		cam.AddComponent<RTCameraController>();
		cam.AddComponent<SmoothFollowCs>();
		GameObject cc = Go("Completecamera", null, 0, 0, -10);
		cc.AddComponent<Camera>().enabled = false;
		cc.AddComponent<Loopmove>().enabled = false;
		GameObject floor = Box("Ground", 80, 1);
		floor.transform.position = new Vector3(30, -0.9f, 0);
		floor.tag = "Ground";
		for (int i = 1; i <= 3; i++) Go("Endpoint" + i, null, 20 * i, 1);
		GameObject end = Box("LevelComplete_End", 1, 6, true);
		end.transform.position = new Vector3(20, 1, 0);
		end.AddComponent<LevelFinishTrigger>().isEditor = true;
		GameObject lec = Go("LevelEditorController");
		lec.AddComponent<LevelEditorController>();
		lec.AddComponent<Leveltarget>();
		GameObject set = Go("Levelcompletesetup", null, -1000);
		foreach (string n in new[] { "Scorelevel", "Timebonus", "Flipsscore", "Totallevelscore", "Cash" })
			Add<GUIText>(n, set, 0.55f, 0.65f - 0.07f * set.transform.childCount);
		GameObject obj = Go("Levelcompleteobj", null, -1.5f);
		Gt("LevelscoreGui", obj, 0.3f, 0.25f, 512, 400);
		string[] top = { "Next", "Replay", "Home", "Createnew" }, bottom = { "Fb", "Selectbutton", "Terms", "Moregames" };
		for (int i = 0; i < 4; i++)
		{
			Gt(top[i], obj, 0.1f + 0.2f * i, 0.8f);
			Gt(bottom[i], obj, 0.1f + 0.2f * i, 0.1f);
		}
		Gt("Share", obj, 0.85f, 0.8f);
		obj.transform.Find("Selectbutton").GetComponent<GUITexture>().texture = Resources.Load("Leveleditortexture/Select") as Texture;
		foreach (GUITexture t in obj.GetComponentsInChildren<GUITexture>()) t.enabled = false;
		Gt("Yes", Go("Confirmpopup"), 0.4f, -1);
		Gt("Ok", Go("conformationPage"), 0.4f, -1);
		Gt("spublish", null, 0.4f, -1);
		Gt("publishsuccses", null, 0.3f, -0.5f, 512, 200);
		Add<GUIText>("lvlcode", null, 0.5f, -0.5f);
		GameObject pc = Go("Playarecontrols");
		Gt("Testbutton", pc, 0.85f, 0.5f);
		Gt("Savebutton", pc, 0.85f, 0.35f);
		Add<Reporter>("Reporter").gameObject.AddComponent<ReporterGUI>();
		var les = Add<Leveleditorsound>("Leveleditorsound");
		les.gameObject.AddComponent<AudioSource>();
		les.Sounds = Art<AudioClip>(3, "editorsound");
		var th = Add<Tutorialhelp>("Tutorialhelp");
		th.Steps = new[] { Add<GUIText>("Help1", th.gameObject, 0.5f, 0.5f).gameObject, Add<GUIText>("Help2", th.gameObject, 0.5f, 0.5f).gameObject };
		foreach (GameObject s in th.Steps) s.SetActive(false);
	}

	/// <summary>The start-up scene's LevelParser with its loading screen, countdown, update popup (off
	/// screen) and publish popup, kept across loads.</summary>
	public static void CreateStartupObjects()
	{
		var lp = Add<LevelParser>("LevelParser");
		GameObject p = lp.gameObject;
		lp.loadingscreen = Go("ParserLoading", p);
		Add<GUIText>("CountDowntimer", p, 0.45f, 0.95f);
		lp.UpdatePopup = Gt("UpdatePopup", p, 0.25f, -0.45f, 640, 240);
		lp.updateBtn = Gt("updateBtn", p, 0.3f, -0.48f, 160, 60);
		lp.CloseBtn = Gt("CloseBtn", p, 0.6f, -0.65f, 160, 60);
		lp.publishpopup = Gt("publishpopup", p, 0.3f, -0.5f, 512, 200);
		lp.publishpopupokbtn = Gt("publishpopupokbtn", p, 0.45f, -0.5f);
	}
}
