/*
 * Each test calls TestHost.Start, either directly or through Editor, then drives the game with Do
 * command strings (load, call, click, touch, wait) and reads the outcome from scene objects,
 * PlayerPrefs and static fields. Place and Track build a level straight into MainView.allobjs,
 * which is the list that saving writes out and loading fills again. Serve runs a local
 * LevelHostServer that reports a given version and points http_proxy at it, then clears it
 * afterwards. Until gives background work real time to finish between frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;
using static TestHost;

/// <summary>The level editor, user levels, version check, countdown and log viewer through the
/// example's scenes, then the rules they rest on. Click pixels: see example/EditorScenes.cs.</summary>
public class EditorTests
{
	/// <summary>
	/// Pixel positions of buttons on the editor's level-complete page, used as Do commands;
	/// FinishCustomTrack uses them to replay, share, toggle the Select button's texture and,
	/// through Fb, get a published level code.
	/// </summary>
	const string Replay = "click 464 616", Share = "click 1168 616", Fb = "click 208 112", Select = "click 464 112";

	static GameObject G(string n) => GameObject.Find(n);
	static string Txt(string n) => Find<GUIText>(n).text;
	/// <summary>
	/// The list of saved level codes; a second code is joined with '_' (SaveOnDevice splits on it),
	/// and each code is also the PlayerPrefs key for that level's XML, with suffixes such as
	/// "lvldistance" and "ispublished" for its other values.
	/// </summary>
	static string Codes => PlayerPrefs.GetString("createulevels");

	/// <summary>Frames with real time between them, for work done on other threads (server, WWW).</summary>
	static void Until(Func<bool> done)
	{
		// At most 500 rounds of a 10 ms sleep plus a 0.02 s game wait, so about 5 s of real time
		// before the final assertion fails.
		for (int i = 0; i < 500 && !done(); i++)
		{
			Thread.Sleep(10);
			Do("wait 0.02");
		}
		Assert.True(done());
	}

	static void Editor()
	{
		Start();
		Do("load LevelEditor");
	}

	/// <summary>Places an object as the editor's placing tool does.</summary>
	static void Place(string name, float x, float y, float rot)
	{
		// The prefab comes from Resources under OBJECTS/ and is turned only about z, matching the
		// rotz attribute of the saved XML.
		var o = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("OBJECTS/" + name), new Vector3(x, y, 0), Quaternion.Euler(0, 0, rot));
		// The name is set back to the prefab name because the saved XML records it (name='Ground')
		// and AssertTrack finds the object with GameObject.Find("Ramp").
		o.name = name;
		MainView.allobjs.Add(o);
	}

	static void Track()
	{
		// Sky 3 and distance 2 differ from the value 1 that other tests reset them to, so
		// AssertTrack can tell that they were read back from a saved level.
		Menu.skyboxnumber = 3;
		Menu.lvldistance = 2;
		Place("Ground", 5, -1, 0);
		Place("Ramp", 12, 0, 30);
	}

	static void AssertTrack()
	{
		Assert.Equal(2, MainView.allobjs.Count);
		Assert.Equal(new[] { "Ground", "Ramp" }, MainView.allobjs.ConvertAll(o => o.name));
		Assert.Equal(new Vector3(12, 0, 0), MainView.allobjs[1].transform.position);
		Assert.Equal(30, MainView.allobjs[1].transform.eulerAngles.z, 3);
		Assert.Same(MainView.allobjs[1], G("Ramp"));
		Assert.Equal((3, 2), (Menu.skyboxnumber, Menu.lvldistance));
		// The level-complete trigger is expected to sit on the Endpoint2 marker once a level is
		// built.
		Assert.Equal(G("Endpoint2").transform.position, G("LevelComplete_End").transform.position);
	}

	static void Finish(int seconds, int distance)
	{
		// Reloading the editor first gives each finish a fresh complete page. NotifyLevelComplete
		// is then called directly instead of riding, and the wait lets the page fill in its texts.
		Do("load LevelEditor");
		Menu.lvldistance = distance;
		Leveltarget.roundedRestSeconds = seconds;
		LevelEditorController.NotifyLevelComplete(Vector3.zero);
		Do("wait 0.02");
	}

	static void Serve(string version, Action run)
	{
		// With port 0, the port actually used is read back from host.Port. The version string is
		// what the server reports: VersionCheck with "22" and VersionCheckSameOrOther with "20"
		// get the update prompt, and "21" does not.
		LevelHostServer host = LevelHostServer.Start(0, version);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + host.Port);
		try { run(); }
		finally
		{
			// Cleared in finally so that a failed assertion inside run does not leave later tests
			// sending requests to a stopped server.
			Environment.SetEnvironmentVariable("http_proxy", null);
			host.Stop();
		}
	}

	[Fact]
	public void SaveOnDevice()
	{
		Editor();
		Place("Ground", 5, -1, 0);
		// The argument true saves to the device only: the level goes into PlayerPrefs under a new
		// code and stays unpublished.
		Do("call LevelParser saveToServer true");
		string code = Codes;
		// A code is six digits, each from 1 to 8.
		Assert.Matches("^[1-8]{6}$", code);
		Assert.Equal("<levels skyno='1_1'><el name='Ground' xx='5' yy='-1' rotz='0' /></levels>", PlayerPrefs.GetString(code));
		Assert.Equal(1, PlayerPrefs.GetInt(code + "lvldistance"));
		Assert.Equal("false", PlayerPrefs.GetString(code + "ispublished"));
		// Create new, save a second level, reopen the first by its code: it saves under its own.
		Menu.Iscreatenew = true;
		Do("load Menu");
		Place("Ramp", 12, 0, 30);
		Do("call LevelParser saveToServer true");
		// After Iscreatenew and the menu load, the next save gets a new code, so Codes now holds
		// "first_second".
		string second = PlayerPrefs.GetString(Codes.Split('_')[1]);
		// Opening a level by code with true loads it into LevelEditor for editing. Saving then
		// overwrites the first code and adds no third one, and the second level's XML is left
		// unchanged.
		Do("call LevelParser getLevelDataAt " + code + " true");
		Do("wait 0.02");
		Assert.Equal("LevelEditor", Application.loadedLevelName);
		Place("Ramp", 12, 0, 30);
		Do("call LevelParser saveToServer true");
		Assert.Equal(2, Codes.Split('_').Length);
		Assert.Equal(second, PlayerPrefs.GetString(Codes.Split('_')[1]));
		Assert.Contains("Ramp", PlayerPrefs.GetString(code));
	}

	[Fact]
	public void Publish()
	{
		Editor();
		Place("Ground", 5, -1, 0);
		// false publishes through the server. The code appears in the lvlcode text only after work
		// on another thread finishes, hence Until.
		Do("call LevelParser saveToServer false");
		Until(() => Txt("lvlcode") != "");
		string code = Txt("lvlcode");
		// The wait gives the publishsuccses popup time to move to y 0.5.
		Do("wait 0.6");
		Assert.Equal(code, Codes);
		Assert.Equal("true", PlayerPrefs.GetString(code + "ispublished"));
		Assert.Equal(new[] { code }, MainView.mee.mylevels);
		Assert.Equal(0.5f, G("publishsuccses").transform.position.y, 3);
	}

	[Fact]
	public void PlayByCode() => Serve("21", () =>
	{
		var log = new List<string>();
		// Log messages are collected so the play-count requests can be checked by their log lines.
		Application.logMessageReceived += (c, s, t) => log.Add(c);
		Editor();
		Track();
		Do("call LevelParser saveToServer false");
		Until(() => Txt("lvlcode") != "");
		string code = Txt("lvlcode");
		Do("load Menu");
		// Offline, the call reads nothing and keeps the loaded objects.
		EngineHost.reachability = NetworkReachability.NotReachable;
		Do("call LevelParser getLevelDataAt " + code + " false");
		Assert.Equal(2, MainView.allobjs.Count);
		Assert.Null(G("ParserLoading"));
		EngineHost.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		// Reset to 1 so that AssertTrack's (3, 2) must come from the downloaded level.
		Menu.skyboxnumber = Menu.lvldistance = 1;
		Do("call LevelParser getLevelDataAt " + code + " false");
		Until(() => Application.loadedLevelName == "LEVEL_USERS");
		Do("wait 0.02");
		AssertTrack();
		// The played code is kept under "ulevelss", and levelread is false again once the level
		// has loaded.
		Assert.Equal(code, PlayerPrefs.GetString("ulevelss"));
		Assert.False(LevelParser.levelread);
		Assert.Contains("play count incrementor" + code, log);
		// The play-count message is logged at once, and its confirmation comes later from the
		// server, hence Until.
		Until(() => log.Contains("added play count +++"));
	});

	[Fact]
	public void FinishCustomTrack()
	{
		Editor();
		var log = new List<string>();
		Application.logMessageReceived += (c, s, t) => log.Add(c);
		// Holds the forward control for 150 from the start of the editor's track, which carries
		// the bike to the end.
		Do("touch 1108 144 150");
		Assert.True(LevelEditorController.isLevelCompleted);
		Assert.True(Find<Camera>("Completecamera").enabled && Find<Loopmove>("Completecamera").enabled);
		Assert.False(Find<Camera>("Camera").enabled);
		// The cash earned is half the total score: 4000 / 2 = 2000.
		Assert.Equal(("3000", "4000", 2000), (Txt("Timebonus"), Txt("Totallevelscore"), PlayerPrefs.GetInt(gameEnum.Earnedcash)));
		// Select switches the button texture to Deselect and back; the second Fb press, made with
		// Select showing, is followed by a code in lvlcode.
		Do(Select);
		Assert.Equal("Deselect", Find<GUITexture>("Selectbutton").texture.name);
		Do(Fb);
		Do(Select);
		Assert.Equal("Select", Find<GUITexture>("Selectbutton").texture.name);
		Do(Fb);
		Until(() => Txt("lvlcode") != "");
		Assert.Equal(Txt("lvlcode"), Codes);
		// Sharing logs the level code exactly once.
		Do(Share);
		Assert.Single(log, l => l.Contains("My Level code: " + Codes));
		// Replay removes the complete page, gives control back to the main camera and puts the
		// bike back at x = 0 after a short wait.
		Do(Replay);
		Assert.Null(Find<Levelcomplete>("Levelcompleteobj"));
		Assert.True(Find<Camera>("Camera").enabled && Find<RTCameraController>("Camera").enabled);
		Assert.False(Find<Camera>("Completecamera").enabled);
		Do("wait 0.1");
		Assert.Equal(0f, RBike.obj.transform.position.x);
		// In help mode, the same ride does not complete the level and shows the Help2 object.
		Tutorialhelp.HelpMode = true;
		Do("touch 1108 144 150");
		Assert.False(LevelEditorController.isLevelCompleted);
		Assert.NotNull(G("Help2"));
	}

	[Fact]
	public void VersionCheck() => Serve("22", () =>
	{
		Start();
		// The update button slides in once the server's "22" arrives, hence the real-time wait.
		Until(() => G("updateBtn").transform.position.y > 0.65f);
		Do("click 464 505");
		Assert.Contains("market://details?id=com.examplestudio.stuntman3d", EngineHost.openedURLs);
		// Closing takes a second of animation before CloseBtn is below 0 and the scene is still
		// Menu.
		Do("click 848 606");
		Do("wait 1.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(G("CloseBtn").transform.position.y < 0);
	});

	[Fact]
	public void DailyChallenge()
	{
		Start();
		Do("wait 0.1");
		// No countdown text is shown before a challenge has been played.
		Assert.Equal("", Txt("CountDowntimer"));
		// After a world 3 race, the challenge still plays world 1's level alone.
		PlayerPrefManager.ADDCOINS(500);
		Do("call AllMenuController OpenPage 3");
		Do("call MultiPlayerWorlds SelectWorld 3");
		Do("load MENU_BIKEMASTER");
		Do("call DailyChallengePage PlayChallengeLevel 2");
		Do("wait 1.5");
		Assert.Equal("23:59:58", Txt("CountDowntimer"));
		Assert.NotNull(G("Level_2"));
		Assert.Empty(BikeUpgrade.Instance.AiBikes);
		// A challenge level's completion leaves the world-1 unlock count at 1.
		GameController.NotifyLevelComplete(Vector3.zero);
		Assert.Equal(1, PlayerPrefManager.getIntVal(PlayerPrefManager.levels_Wa_Unlocked, 1));
	}

	[Fact]
	public void LogViewer()
	{
		Editor();
		Debug.Log("kept line");
		Do("wait 0.02");
		// GUI.drawnLabels records labels drawn during the last frame, so the wait is needed before
		// the logged line shows.
		Assert.Contains("kept line", GUI.drawnLabels);
	}

	[Fact]
	public void SavedLevelReadsBackWithSameObjectsSkyAndDistance()
	{
		Editor();
		Track();
		// Saved where the decimal separator is a comma, read back under another culture.
		MainView.allobjs[0].transform.position = new Vector3(5.5f, -1, 0);
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Under de-DE, 5.5 would be written "5,5" by a culture-dependent format; reading back 5.5
		// under the original culture shows the number survives the change.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { Do("call LevelParser saveToServer true"); }
		finally { CultureInfo.CurrentCulture = culture; }
		MainView.allobjs.Clear();
		Menu.skyboxnumber = Menu.lvldistance = 1;
		// With lvledit false, opening the code plays the level in LEVEL_USERS instead of the
		// editor, unlike the reopen in SaveOnDevice and EditedLevelIsOverwritten.
		prevCreated.lvledit = false;
		Do("call LevelParser getLevelDataAt " + Codes + " true");
		Do("wait 0.02");
		Assert.Equal("LEVEL_USERS", Application.loadedLevelName);
		AssertTrack();
		Assert.Equal(5.5f, MainView.allobjs[0].transform.position.x);
		Do("load LEVEL_USERS");
		// FindAll(o => o) uses Unity's bool conversion, which is false for destroyed objects, so
		// references left in the list from the earlier load are allowed as long as none is still
		// alive.
		Assert.Empty(MainView.allobjs.FindAll(o => o));
	}

	[Fact]
	public void EditedLevelIsOverwritten()
	{
		Editor();
		Track();
		Do("call LevelParser saveToServer true");
		string code = Codes;
		Do("call LevelParser getLevelDataAt " + code + " true");
		Do("wait 0.02");
		Assert.Equal("LevelEditor", Application.loadedLevelName);
		// Reopening for editing fills the editor's InventortList with the two loaded objects.
		Assert.Equal(2, RTController.InventortList.Count);
		MainView.allobjs[0].transform.position = new Vector3(7, -1, 0);
		Do("call LevelParser saveToServer true");
		Assert.Equal(code, Codes);
		Assert.Contains("<el name='Ground' xx='7'", PlayerPrefs.GetString(code));
	}

	[Fact]
	public void TimeBonusPerTrackLengthAndCash()
	{
		Start();
		// Each case is (roundedRestSeconds, lvldistance, expected time bonus). For example, 35 s
		// on length 1 earns 3000 and 40 s earns 1000, while on length 2, 109 s still earns 3000
		// and 110 s earns 1000.
		var cases = new[] { (35, 1, 3000), (40, 1, 1000), (65, 1, 1000), (109, 2, 3000), (110, 2, 1000), (55, 2, 3000), (233, 3, 3000), (240, 3, 1000) };
		int cash = 0;
		foreach (var (s, d, bonus) in cases)
		{
			Finish(s, d);
			Assert.Equal(bonus.ToString(), Txt("Timebonus"));
			Assert.Equal((1000 + bonus).ToString(), Txt("Totallevelscore"));
			// Cash builds up across finishes: after the first two cases it is (4000 + 2000) / 2 =
			// 3000.
			cash += (1000 + bonus) / 2;
			Assert.Equal(cash.ToString(), Txt("Cash"));
		}
		// A score of 50 raises the total from 4000 to 4500, and the cash gained is half of that,
		// 2250.
		Motorcycle_Controller.score = 50;
		Finish(35, 1);
		Assert.Equal(("4500", cash + 2250), (Txt("Totallevelscore"), PlayerPrefs.GetInt(gameEnum.Earnedcash)));
	}

	[Fact]
	public void VersionCheckSameOrOther()
	{
		Serve("20", () =>
		{
			Start();
			// An older reported version also raises the popup and clears runWithOutStop.
			Until(() => G("UpdatePopup").transform.position.y > 0.6f);
			Assert.False(Premenu.runWithOutStop);
		});
		Serve("21", () =>
		{
			Start();
			// Real time and game time both pass, so the absence of the popup is not due to the
			// request still being under way.
			Thread.Sleep(1000);
			Do("wait 1");
			Assert.Equal(-0.45f, G("UpdatePopup").transform.position.y, 3);
		});
	}
}
