/*
 * Each test calls TestHost.Start and reaches a level through the menu calls in Levels, Play or
 * Race, then steers the bike with touch commands on the control pixels. Outcomes are read from
 * scene objects (Txt, Locked), from PlayerPrefManager counts (Pref, Coins) and, through Field,
 * from private fields of the bike. Probe is added as a component to record input per fixed step.
 * Static game state such as the selected bike, the unlock counts and the coins is set before a
 * level is entered, because loading reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static TestHost;

/// <summary>The menu, rides and races through the example's scenes, then the rules they rest on.
/// Touch pixels of the controls: see example/GameScene.cs.</summary>
public class GameTests
{
	/// <summary>
	/// Touch positions of the forward, back, lean-left and lean-right controls. Callers append how
	/// long the touch is held: in Ride, Fwd + "3" gives throttle for three logged fixed steps and 0
	/// on the fourth.
	/// </summary>
	const string Fwd = "touch 1108 144 ", Back = "touch 928 144 ", Left = "touch 424 144 ", Right = "touch 568 144 ";
	/// <summary>
	/// Unlock counts of world 1 (Wa) and world 2 (Wb); FinishLevel in world 2 raises only Wb, and
	/// LocksAndScrollbar opens world-2 levels by setting Wb.
	/// </summary>
	const string Wa = PlayerPrefManager.levels_Wa_Unlocked, Wb = PlayerPrefManager.levels_Wb_Unlocked;

	/// <summary>
	/// A wrong field name gives null from GetField and so a NullReferenceException.
	/// </summary>
	static T Field<T>(object o, string f) => (T)o.GetType().GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	static GameObject G(string n) => GameObject.Find(n);
	static string Txt(string n) => G(n).GetComponent<Text>().text;
	/// <summary>
	/// 1 is passed as the fallback value, matching a new player with only level 1 open.
	/// </summary>
	static int Pref(string k) => PlayerPrefManager.getIntVal(k, 1);
	static int Coins => PlayerPrefManager.GET_COINS();
	/// <summary>
	/// Tile i is zero-based, so Locked(3) is level 4; with Wa = 3, ChooseLevel finds index 2 open
	/// and index 3 locked.
	/// </summary>
	static bool Locked(int i) => G("LevelsParent").transform.GetChild(i).Find("Lock").GetComponent<Image>().enabled;

	static void Levels(int world)
	{
		Do("call AllMenuController OpenPage 4");
		Do("call WorldSelection SelectWorld " + world);
	}

	static void Play(int level, int world = 1)
	{
		Levels(world);
		// OpenUpgrade loads Game_Main only for an unlocked level; a locked one leaves the scene at
		// MENU_BIKEMASTER and the counts unchanged (ChooseLevel, UnlockAllLevels).
		Do("call LevelSelection OpenUpgrade " + level);
	}

	static void Race(int world)
	{
		// Starting a race costs coins: in MultiplayerRace, world 4 takes 1500 down to 500.
		Do("call AllMenuController OpenPage 3");
		Do("call MultiPlayerWorlds SelectWorld " + world);
	}

	static void Until(System.Func<bool> done)
	{
		// Up to 1000 game waits of 0.02 s, which is 20 s of game time. There is no real sleep
		// here, since nothing waits on another thread.
		for (int i = 0; i < 1000 && !done(); i++) Do("wait 0.02");
		Assert.True(done());
	}

	/// <summary>Rides back into the bomb behind the start; the fail follows 2 s later.</summary>
	static void Crash() => Do(Back + "40");

	/// <summary>Records the player's throttle, lean and rider pose after each fixed step.</summary>
	class Probe : MonoBehaviour
	{
		/// <summary>
		/// _vertical is rounded to two places so that exact values like 0.18 and 0.36 can be
		/// compared.
		/// </summary>
		public static List<(float v, float h, string pose)> log = new List<(float, float, string)>();
		void FixedUpdate() => log.Add(((float)System.Math.Round(Field<float>(RBike.obj, "_vertical"), 2), RBike.obj._horizontal, CharController.obj.pose));
	}

	[Fact]
	public void ChooseLevel()
	{
		Start();
		PlayerPrefManager.setIntVal(Wa, 3);
		Levels(1);
		Assert.Equal("Level 4", G("LevelsParent").transform.GetChild(3).Find("Text").GetComponent<Text>().text);
		Assert.False(Locked(2));
		Assert.True(Locked(3));
		Assert.Equal(0.1f, G("Scrollbar").GetComponent<Scrollbar>().value, 3);
		Do("call LevelSelection OpenUpgrade 4");
		Assert.Equal("MENU_BIKEMASTER", Application.loadedLevelName);
		Assert.Equal(3, Pref(Wa));
		BikeUpgrade.current_bike = 7;
		BikeUpgrade.current_helmet = 3;
		Do("call LevelSelection OpenUpgrade 3");
		Assert.Equal("Game_Main", Application.loadedLevelName);
		Assert.NotNull(G("Level_3"));
		Assert.Equal("Sky0", RenderSettings.skybox.name);
		Assert.Equal("Bike_7", BikeUpgrade.Instance.Bike.name);
		Assert.Equal("helmet2", RBike.obj.anim_helmet.material.mainTexture.name);
	}

	[Fact]
	public void Ride()
	{
		Start();
		BikeUpgrade.current_bike = 5;
		Play(1);
		// Probe is added only after Play loads Game_Main, and the log is cleared because it is
		// static and shared across tests.
		new GameObject("Probe").AddComponent<Probe>();
		Probe.log.Clear();
		Do(Fwd + "3");
		// For bike 5 the throttle rises by 0.18 per fixed step while forward is held, then drops
		// to 0 as soon as the touch ends.
		Assert.Equal(new[] { 0.18f, 0.36f, 0.54f, 0 }, Probe.log.Take(4).Select(l => l.v));
		// 17 is the bike's speed cap; ThrottleStepsAndCaps shows the same cap for every bike
		// tried.
		Assert.Equal(17, RBike.obj.GetComponent<Rigidbody2D>().velocity.x);
		Assert.True(SmoothFollowCs.mee.transform.position.x > 0);
		Do("wait 1");
		Do(Back + "8");
		Assert.Equal(-1, Probe.log.Min(l => l.v));
		Probe.log.Clear();
		Do(Left + "3");
		// Leaning left sets _horizontal to -0.1 with the rider in LeanBackWard, and tips the bike
		// to a positive z angle.
		Assert.Contains((0, -0.1f, "LeanBackWard"), Probe.log);
		Assert.True(RBike.obj.transform.eulerAngles.z > 0);
		Do(Right + "3");
		Assert.Contains((0, 0.1f, "LeanForward"), Probe.log);
		// The lean joystick: dragging it leans by the drag and moves the knob, kept within -7..-5.
		Do("touch 208 144 10 100 144");
		Assert.Contains(Probe.log, l => l.h == -1);
		Assert.InRange(G("LeanJoyStick").transform.position.x, -7, -6.5f);
		// After the drag ends, the last step logs no throttle, no lean and the LeanNormal pose.
		Assert.Equal((0, 0, "LeanNormal"), Probe.log.Last());
	}

	[Fact]
	public void FinishLevel()
	{
		Start();
		Play(1, 2);
		// Rigidbody2D.Step applies no gravity or drag, so the speed gained in five steps carries
		// the bike to the finish.
		Do(Fwd + "5");
		Until(() => GameController.isLevelCompleted);
		Assert.Null(G("LevelCompletePage"));
		// The complete page appears 1.5 s after isLevelCompleted is set.
		Do("wait 1.5");
		Assert.NotNull(G("LevelCompletePage"));
		Assert.Equal(new[] { "1000", "500", "1000" }, new[] { "LevelScore", "Reward", "TotalScore" }.Select(Txt));
		Assert.Equal(1000, Pref(PlayerPrefManager.totalScore));
		// Completing world 2's level 1 raises Wb to 2 and leaves Wa at 1; the 500 reward is the
		// only source of the coins.
		Assert.Equal((1, 2), (Pref(Wa), Pref(Wb)));
		Assert.Equal(500, Coins);
		Assert.All(new[] { "LevelCompleteEffect", "Firework1", "Firework2", "Firework3" }, n => Assert.NotNull(G(n)));
		Do("call LevelCompletePage Next");
		Do("wait 0.02");
		Assert.NotNull(G("LevelSelection"));
		// Back on the selection page, level 2 is open and level 3 is still locked, and the tile's
		// isLock agrees.
		Assert.True(!Locked(1) && Locked(2));
		Assert.Equal(0, G("LevelTiles").transform.GetChild(1).GetComponent<LevelSObject>().isLock);
		Do("call LevelSelection OpenUpgrade 2");
		Assert.NotNull(G("Level_2"));
	}

	[Fact]
	public void CrashResumeFail()
	{
		Start();
		Play(1);
		Crash();
		RBike r = RBike.obj;
		Assert.NotNull(G("FireExplosion"));
		Assert.Null(G("Bomb"));
		Assert.Null(r.PhChar.transform.parent);
		// The crash detaches the rider and frees the 3D bike body.
		Assert.False(r.bike3d_col.GetComponent<Rigidbody>().isKinematic);
		Do("wait 2");
		// One fail takes 100 off level 1's score (1000 to 900); FailPenaltyFloorAndWrap shows the
		// same step.
		Assert.Equal(900, GameController.levelscores[0]);
		Assert.Equal(1, GameController.totalFails);
		// The resume page's fill is part way through its countdown 2 s after the crash.
		Assert.InRange(G("Fill").GetComponent<Image>().fillAmount, 0.5f, 0.99f);
		Do("wait 10");
		// When the resume countdown runs out without a choice, the fail page opens with one of
		// four messages.
		Assert.Null(G("ResumePage"));
		Assert.Contains(Txt("FailText"), new[] { "Try  again now!", "You Failed!", "Track Crash!", "Bike Busted!" });
		// The free coins take the balance from 0 to 1000, and the Coins text shows it.
		Do("call LevelFailPage GetFreeCoins");
		Assert.Equal(1000, Coins);
		Assert.Equal("1000", Txt("Coins"));
		Do("wait 1");
		// The two clicks on the fail page lead home (424 360) and to level selection (856 360).
		Do("click 424 360");
		Assert.Equal("MENU_BIKEMASTER", Application.loadedLevelName);
		Assert.NotNull(G("HomePage"));
		Play(1);
		Crash();
		Do("wait 13");
		Do("click 856 360");
		Assert.NotNull(G("LevelSelection"));
	}

	[Fact]
	public void SavePointsAndStars()
	{
		Start();
		Play(1);
		Do(Fwd + "5");
		Do("wait 1.5");
		// Passing x = 15 sets the savepoint and picks up the star.
		Assert.Equal(new Vector3(15, 0, 0), GameController.savepoint);
		Assert.Equal(1, GameController.starsCollected);
		Assert.Null(G("StarPickup"));
		// Backing away for 150 ends in a crash; the wait reaches the resume page, and a watched
		// video restarts the bike at the savepoint.
		Do(Back + "150");
		Do("wait 2");
		Do("call ResumePage WatchVideoToContinue");
		Do("wait 0.1");
		Assert.Equal(new Vector3(15, 0, 0), RBike.obj.transform.position);
		Do("load MENU_BIKEMASTER");
		Play(1);
		Do("wait 0.1");
		// A fresh start of the level begins at the origin again, not at the earlier savepoint.
		Assert.Equal(Vector3.zero, RBike.obj.transform.position);
	}

	[Fact]
	public void MultiplayerRace()
	{
		Start();
		PlayerPrefManager.ADDCOINS(1500);
		Race(4);
		Assert.Equal(500, Coins);
		Assert.Equal("Game_Main", Application.loadedLevelName);
		List<GameObject> ai = BikeUpgrade.Instance.AiBikes;
		// The two AI bikes start 2 and 4 units ahead, on either side of the player's track in z.
		Assert.Equal(new Vector3(2, 0, 0.6f), ai[0].transform.position);
		Assert.Equal(new Vector3(4, 0, -0.6f), ai[1].transform.position);
		Assert.All(ai, b => Assert.True(b.layer == 22 && b.GetComponent<RBike>().IsAi));
		Assert.NotEqual(ConnectingPlayers.AiName, ConnectingPlayers.AiName2);
		string shown = "";
		for (int i = 0; i < 5; i++)
		{
			Do("wait 1");
			// A missing StartText makes ?. give null, and adding null to a string leaves it
			// unchanged, so only the texts shown are collected.
			shown += G("StartText")?.GetComponent<Text>().text;
		}
		Assert.Equal("123Go", shown);
		Assert.True(BikeUpgrade.IsGameStart);
		Do("wait 1");
		RBike a = ai[0].GetComponent<RBike>();
		Assert.Equal(RBike.Difficulty.hard, a.difficulty);
		// On world 4 the AI rides at hard difficulty. Its safe point is already at x = 15, while
		// the player's savepoint is still the start.
		Assert.Equal(new Vector3(15, 0, 0), a.SafePointPos_MultiPlayer);
		Assert.Equal(Vector3.one, GameController.savepoint);
		// A bomb under an AI rider respawns that rider at once; the player backing into the other
		// bomb is respawned a second later, 2 above the start (1, 1, 1).
		Object.Instantiate(G("Bomb")).transform.position = a.transform.position;
		Do("wait 0.02");
		Assert.InRange(a.transform.position.x, 15, 16);
		Transform player = BikeUpgrade.Instance.Bike.transform;
		Crash();
		Do("wait 1");
		Assert.Equal((3f, 1f), (player.position.y, player.position.z));
		// The stand-in has no gravity or friction to land and stop it.
		player.position = Vector3.zero;
		player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Assert.True(ai[1].transform.position.x > 15);
		Do(Fwd + "5");
		Until(() => G("MultiPlayerResult"));
		// The player finishes third, behind both AI bikes, so the winner is the first AI's name
		// and no coins are added.
		Assert.Equal(3, BikeUpgrade.Instance.Bike.GetComponent<RBike>().MyRank);
		Do("wait 2.5");
		Assert.Equal(ConnectingPlayers.AiName.ToUpper(), Txt("WinnerName"));
		Assert.Equal(500, Coins);
		Do("call MultiPlayerResult Home");
		Do("wait 0.02");
		Assert.NotNull(G("MultiPlayerWorlds"));
	}

	[Fact]
	public void TrackPieces()
	{
		Start();
		Play(1);
		Vector3 gate = G("Gate").transform.position, fan = G("Fan").transform.eulerAngles;
		// Five steps of throttle carry the bike past the triggers of the moving pieces checked
		// below.
		Do(Fwd + "5");
		Do("wait 3.5");
		Assert.Equal(15, G("TiltTrack").transform.eulerAngles.z, 1);
		Assert.Equal(20, G("Plank2").transform.eulerAngles.z, 1);
		Assert.NotEqual(gate, G("Gate").transform.position);
		Assert.NotEqual(fan, G("Fan").transform.eulerAngles);
		Assert.True(G("Train").transform.position.x > 1);
		Assert.True(G("CircleTrack").transform.position.y < -1);
		Assert.True(G("CubeBlock").transform.position.y < -1);
		Assert.True(pendulumTrigger.canMovePend);
		Assert.True(!G("Glass1") && G("Frame") && G("GlassEffect"));
		// A fallen rock that reaches the Reset trigger is put back where it started.
		bool reset = false;
		for (float y = 9; !reset && Time.time < 30; Do("wait 0.02"))
		{
			// A rise in y between two frames means the rock was put back, because a falling rock
			// only goes down; Time.time < 30 bounds the loop.
			reset = G("Rock0").transform.position.y > y;
			y = G("Rock0").transform.position.y;
		}
		Assert.True(reset);
		Do("wait 12");
		Assert.Equal(90, G("Windmill").transform.eulerAngles.z, 1);
		// 12 s later the pieces have reached their end positions, and the tilt track is level
		// again.
		Assert.Equal(new[] { -1, -1.5f, -1, -1 }, new[] { "Bridge", "Bridge2", "Step1", "Step2" }.Select(n => (float)System.Math.Round(G(n).transform.position.y, 1)));
		Assert.Equal(0, G("TiltTrack").transform.eulerAngles.z, 1);
		Assert.Equal(10, G("Plank1").transform.eulerAngles.z, 1);
		// A new start of the level waits for the pendulum's trigger again.
		Do("load MENU_BIKEMASTER");
		Play(1);
		Do("wait 0.1");
		Assert.False(pendulumTrigger.canMovePend);
	}

	[Fact]
	public void UnlockAllLevels()
	{
		Start();
		Play(9);
		Do("call LevelSelection unlockalllevels");
		// Without item 2 in paidItems, this call leaves Wa at 1. Once the item is added, the next
		// OpenUpgrade finds both worlds at 20 and opens world selection.
		Do("call LevelSelection OpenUpgrade x");
		Assert.Equal(1, Pref(Wa));
		AdManager.instance.paidItems.Add(2);
		Do("call LevelSelection OpenUpgrade 9");
		Assert.Equal((20, 20), (Pref(Wa), Pref(Wb)));
		Do("wait 0.02");
		Assert.NotNull(G("WorldSelection"));
		Do("call WorldSelection SelectWorld 2");
		Do("wait 0.1");
		// With world 2 at 20, the last tile (index 19) and every tile's isLock are open.
		Assert.False(Locked(19));
		Assert.All(Object.FindObjectOfType<LevelButtonsCreator_BM>().GetComponentsInChildren<LevelSObject>(), t => Assert.Equal(0, t.isLock));
	}

	[Fact]
	public void LevelTiles()
	{
		Start();
		PlayerPrefManager.setIntVal(Wa, 2);
		Levels(1);
		Do("wait 1.5");
		LevelSObject[] t = G("LevelTiles").GetComponentsInChildren<LevelSObject>();
		Assert.Equal(20, t.Length);
		// The selected tile, level 1, is drawn larger than the others.
		Assert.True(t[0].transform.localScale.x > 1.3f && t[1].transform.localScale.x == 1);
		Assert.Equal(1, LevelSelection_BikeMaster.SelectedLevel);
		// With Wa = 2, the first two tiles are opaque and the third, locked one is faded to alpha
		// 0.3.
		Assert.Equal(new[] { 1, 1, 0.3f }, t.Take(3).Select(x => x.skin.color.a));
		Assert.Equal("tile2", t[2].skin.sprite.name);
		// A 200-pixel drag to the left moves the tile row to x = -10 at once; a second later the
		// selection has settled on level 3.
		Do("touch 840 500 21 640 500");
		Assert.Equal(-10, G("LevelTiles").transform.position.x, 3);
		Do("wait 1");
		Assert.Equal(3, LevelSelection_BikeMaster.SelectedLevel);
	}

	[Fact]
	public void Sounds()
	{
		Start();
		Play(1);
		Do("wait 0.1");
		SoundManager s = SoundManager.obj;
		Assert.True(s.bikeSource.clip.name == "engine1" && s.bikeSource.isPlaying && s.bikeSource.loop);
		Crash();
		// The crash plays effect7 at once, the engine sound stops 2 s later, and music1 starts
		// half a second after that.
		Assert.True(s.source2.clip.name == "effect7" && s.source2.isPlaying);
		Do("wait 2");
		Assert.False(s.bikeSource.isPlaying);
		Do("wait 0.5");
		Assert.True(s.source1.clip.name == "music1" && s.source1.isPlaying);
		Do("load LevelEditor");
		var e = G("Leveleditorsound").GetComponent<AudioSource>();
		// Checksoundloop plays the numbered editor clip in a loop, while Checksound plays it once,
		// so it has ended after 0.5 s.
		e.SendMessage("Checksoundloop", 2);
		Assert.True(e.clip.name == "editorsound2" && e.isPlaying && e.loop);
		e.Stop();
		e.SendMessage("Checksound", 1);
		Assert.True(e.isPlaying && !e.loop && e.clip.name == "editorsound1");
		Do("wait 0.5");
		Assert.False(e.isPlaying);
	}

	[Fact]
	public void FailPenaltyFloorAndWrap()
	{
		Start();
		PlayerPrefManager.setIntVal(Wa, 3);
		Play(3);
		for (int i = 1; i <= 15; i++)
		{
			GameController.NotifyLevelFail();
			// Level 3 starts at 2000 and loses 100 per fail down to a floor of 1000: after 10
			// fails it is 1000, and it stays there.
			Assert.Equal(System.Math.Max(2000 - 100 * i, 1000), GameController.levelscores[2]);
			// The fail count wraps to 0 at the fifteenth fail.
			Assert.Equal(i % 15, GameController.totalFails);
		}
		// Fails on level 3 leave level 2's score of 1500 untouched.
		Assert.Equal(1500, GameController.levelscores[1]);
		GameController.NotifyLevelComplete(Vector3.zero);
		// The summary shows the score reached (1000), and the level's score then goes back to
		// 2000.
		Assert.Equal("1000", Object.FindObjectOfType<GameController>().summaryTxts[0].text);
		Assert.Equal(2000, GameController.levelscores[2]);
	}

	[Fact]
	public void UnlockingAndSummaryCoins()
	{
		Start();
		Play(1);
		GameController gc = Object.FindObjectOfType<GameController>();
		void Unlock(int world, int level, int wa, int wb, bool daily = false)
		{
			(SelectWorld_BM.selectedWorld, LevelSelection_BikeMaster.SelectedLevel, DailyChallangePage_BM.isDailyChalLevelPlaying) = (world, level, daily);
			// Both counts are set to 5 before each call, so each case shows which count
			// UnlockNextLevel raises, if any.
			PlayerPrefManager.setIntVal(Wa, 5);
			PlayerPrefManager.setIntVal(Wb, 5);
			gc.UnlockNextLevel();
			Assert.Equal((wa, wb), (Pref(Wa), Pref(Wb)));
		}
		// Finishing the newest level of world 1 raises Wa to 6 and levelsUnlocked with it, and
		// sets the reward text to 2000.
		Unlock(1, 5, 6, 5);
		Assert.Equal(6, Pref(PlayerPrefManager.levelsUnlocked));
		Assert.Equal("2000", GameController.WonedReward);
		Unlock(2, 5, 5, 6);
		// An older level (4 of 5), a daily challenge, and the last level of a world (once
		// totalLevelsInGameW1 is 5) unlock nothing; the challenge's reward text is 1000.
		Unlock(1, 4, 5, 5);
		Unlock(2, 5, 5, 5, true);
		Assert.Equal("1000", GameController.WonedReward);
		CreateLevelButtons_BM.totalLevelsInGameW1 = 5;
		Unlock(1, 5, 5, 5);
		DailyChallangePage_BM.isDailyChalLevelPlaying = false;
		LevelSelection_BikeMaster.SelectedLevel = 4;
		// Completing level 4 shows 2000 in the summary and adds those 2000 coins to the empty
		// balance.
		GameController.NotifyLevelComplete(Vector3.zero);
		Assert.Equal("2000", gc.summaryTxts[1].text);
		Assert.Equal(2000, Coins);
		Do("wait 1.5");
		Do("call LevelCompletePage Home");
		Do("wait 0.02");
		Assert.NotNull(G("HomePage"));
	}

	[Fact]
	public void LocksAndScrollbar()
	{
		Start();
		PlayerPrefManager.setIntVal(Wa, 9);
		Levels(2);
		Scrollbar bar = G("Scrollbar").GetComponent<Scrollbar>();
		// World 1's count of 9 opens nothing in world 2, and the scrollbar starts at 0.
		Assert.True(Locked(1) && bar.value == 0);
		Do("call LevelSelection OpenUpgrade 2");
		Assert.Equal("MENU_BIKEMASTER", Application.loadedLevelName);
		PlayerPrefManager.setIntVal(Wb, 5);
		LevelSelection_BikeMaster.mee.AssignLocks();
		Assert.Equal(new[] { false, true }, new[] { Locked(4), Locked(5) });
		// With Wb = 5, level 5 (index 4) is open and level 6 locked, and AssignLocks moves the
		// scrollbar to 0.2.
		Assert.Equal(0.2f, bar.value, 3);
	}

	[Fact]
	public void ThrottleStepsAndCaps()
	{
		// Each pair is (bike, throttle added per step); every bike is still capped at a speed of
		// 17.
		foreach ((int bike, float step) in new[] { (1, 0.1f), (3, 0.1f), (4, 0.15f), (15, 0.4f) })
		{
			Start();
			BikeUpgrade.current_bike = bike;
			Play(1);
			Do(Fwd + "1");
			Assert.Equal(step, Field<float>(RBike.obj, "Bikespeed"));
			Do(Fwd + "30");
			Assert.Equal(17, RBike.obj.GetComponent<Rigidbody2D>().velocity.x);
		}
		// An AI rider's throttle settles at a cap set by its difficulty: medium 1.25, hard 1.5,
		// extrahard 1.7; easy gives 1.
		foreach ((int world, RBike.Difficulty d, float cap) in new[] { (3, RBike.Difficulty.medium, 1.25f), (4, RBike.Difficulty.hard, 1.5f), (5, RBike.Difficulty.extrahard, 1.7f) })
		{
			Start();
			PlayerPrefManager.ADDCOINS(2000);
			Race(world);
			Do("wait 5.5");
			RBike a = BikeUpgrade.Instance.AiBikes[1].GetComponent<RBike>();
			Assert.Equal(d, a.difficulty);
			Assert.Equal(cap, Field<float>(a, "_vertical"), 3);
		}
		// The easy case reuses the last race, which was world 5.
		RBike e = BikeUpgrade.Instance.AiBikes[0].GetComponent<RBike>();
		e.difficulty = RBike.Difficulty.easy;
		Do("wait 0.2");
		Assert.Equal(1, Field<float>(e, "_vertical"), 3);
		// Held still on the ground for 2 s, an AI rider backs off its throttle.
		Rigidbody2D body = e.GetComponent<Rigidbody2D>();
		(body.isKinematic, body.velocity) = (true, Vector2.zero);
		float least = 1;
		// 120 waits of 0.02 s give 2.4 s, just past the 2 s the AI must be held still.
		for (int i = 0; i < 120; i++)
		{
			Do("wait 0.02");
			least = System.Math.Min(least, Field<float>(e, "_vertical"));
		}
		Assert.True(least < 0.5f);
	}

	[Fact]
	public void AiRidersNeverTakeThePlayersBike()
	{
		Start();
		PlayerPrefManager.ADDCOINS(20000);
		BikeUpgrade.current_bike = 2;
		for (int seed = 0; seed < 20; seed++)
		{
			// Each seed changes the random choice of AI bikes; 20000 coins cover all twenty race
			// fees.
			Random.InitState(seed);
			Race(3);
			Assert.DoesNotContain("Bike_2", BikeUpgrade.Instance.AiBikes.Select(b => b.name));
			Do("load MENU_BIKEMASTER");
		}
	}

	[Fact]
	public void RaceResultPrizeAndRematchFee()
	{
		Start();
		PlayerPrefManager.ADDCOINS(1000);
		Race(3);
		// With both AI bikes inactive the player finishes first. The 2000 below is the starting
		// 1000, less the race fee, plus the 1500 prize shown.
		foreach (GameObject b in BikeUpgrade.Instance.AiBikes) b.SetActive(false);
		Do("wait 5");
		Do(Fwd + "5");
		Until(() => G("MultiPlayerResult"));
		Assert.Equal(1, BikeUpgrade.Instance.Bike.GetComponent<RBike>().MyRank);
		Assert.Equal(ConnectingPlayers.Player_Name.ToUpper(), Txt("WinnerName"));
		// The prize is credited at once, so Home or Rematch during the count keeps it.
		Assert.Equal(2000, Coins);
		Do("wait 2.1");
		Assert.Equal(2000, Coins);
		Assert.Equal("1500", Txt("Prize"));
		// Calling MultiPlayerFinish again does not pay the prize a second time.
		GameController.Instance.MultiPlayerFinish(true);
		Do("wait 2.1");
		Assert.Equal(2000, Coins);
		MultiPlayerFinish f = MultiPlayerFinish.Instance;
		f.GotRematchRequest();
		Assert.False(f.storePageRef.gameObject.activeSelf);
		// With 2000 coins a rematch request leaves the store closed. With 400 it opens the store,
		// and a new race is refused, so the scene stays in the menu with StorePage shown.
		PlayerPrefManager.ADDCOINS(-1600);
		f.GotRematchRequest();
		Assert.True(f.storePageRef.gameObject.activeSelf);
		Do("call MultiPlayerResult Rematch");
		Race(3);
		Assert.NotNull(G("StorePage"));
		Assert.Equal("MENU_BIKEMASTER", Application.loadedLevelName);
	}

	[Fact]
	public void ResumePageRewardOutcomes()
	{
		Start();
		Play(1);
		Crash();
		Do("wait 2.5");
		Do("call ResumePage WatchVideoToContinue");
		Do("wait 0.1");
		// The first watched video puts the rider back on the bike with no fail page.
		Assert.False(RBike.obj.PhChar.transform.parent == null);
		Assert.Null(G("LevelFailPage"));
		// With rewardVideoWatched false, the same call closes the resume page and opens the fail
		// page, and the level's second fail is counted.
		AdManager.instance.rewardVideoWatched = false;
		Crash();
		Do("wait 2.5");
		Do("call ResumePage WatchVideoToContinue");
		Assert.Null(G("ResumePage"));
		Assert.NotNull(G("LevelFailPage"));
		Do("wait 10");
		Assert.Equal(2, GameController.totalFails);
	}
}
