/*
 * Builds the game side's resources and the Game_Main scene for EngineHost out of bare GameObjects
 * and components. Register creates fifteen bikes, the touch-control camera, two effect objects,
 * twenty level prefabs and four effect prefabs once. It then registers a builder for Game_Main
 * that wires the sound, effects, levels, pages and upgrade objects to those shared arrays. Go and
 * Add are the helpers every builder in the menu and editor files also uses to place a named object
 * under a parent. Page hands back components whose object starts inactive, so a page shows only
 * once its controller activates it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the Game_Main scene file holds, and the Resources the game side loads: bikes, touch
/// controls, effects. Objects and wiring only; x runs along the track, the bike starts at 0.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// Places a named object at a position local to the parent, or a world position when there is
	/// no parent; the position is set after parenting so it is read relative to the parent.
	/// </summary>
	internal static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// One new object per component, so a second component must be added to the returned
	/// component's gameObject.
	/// </summary>
	internal static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component => Go(name, parent, x, y, z).AddComponent<T>();

	/// <summary>A page that starts hidden.</summary>
	internal static T Page<T>(string name, GameObject parent = null) where T : Component
	{
		T c = Add<T>(name, parent);
		c.gameObject.SetActive(false);
		return c;
	}

	/// <summary>
	/// Empty named assets numbered from zero, e.g. Art&lt;AudioClip&gt;(2, "music") gives music0
	/// and music1.
	/// </summary>
	internal static T[] Art<T>(int n, string name) where T : Object, new() => Enumerable.Range(0, n).Select(i => new T { name = name + i }).ToArray();

	/// <summary>
	/// A trigger unless told, unlike EditorScenes.Box; the ground and the solid bodies pass false.
	/// </summary>
	static GameObject Box2D(string name, GameObject parent, float x, float y, float w, float h, bool trigger = true)
	{
		GameObject g = Go(name, parent, x, y);
		var c = g.AddComponent<BoxCollider2D>();
		c.size = new Vector2(w, h);
		c.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// A 3D box one unit deep, 2 x 0.4 by default; a piece at y -0.4 is centred on the ground's
	/// top, which is -0.9 + 0.5 = -0.4.
	/// </summary>
	static GameObject Box3D(string name, GameObject parent, float x, float y, float w = 2, float h = 0.4f)
	{
		GameObject g = Go(name, parent, x, y);
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 1);
		return g;
	}

	/// <summary>
	/// The 2D circle of radius 0.4 carries the physics; the child's 0.8 box matches its diameter
	/// for 3D contacts and is kinematic. At y 0 the wheel's bottom touches the ground's top at
	/// -0.4.
	/// </summary>
	static Rigidbody2D Wheel(string name, string name3D, GameObject bike, float x)
	{
		GameObject w = Go(name, bike, x);
		w.AddComponent<CircleCollider2D>().radius = 0.4f;
		GameObject w3 = Go(name3D, w);
		w3.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
		w3.AddComponent<Rigidbody>().isKinematic = true;
		return w.AddComponent<Rigidbody2D>();
	}

	/// <summary>
	/// Each skin gets its own material named after its piece, so helmet, jacket and pant can be
	/// textured apart.
	/// </summary>
	static SkinnedMeshRenderer Skin(string name, GameObject parent)
	{
		var s = Add<SkinnedMeshRenderer>(name, parent);
		s.sharedMaterial = new Material { name = name };
		return s;
	}

	/// <summary>
	/// Hinged to the hips' Rigidbody, so the hips must get their Rigidbody before any limb is made.
	/// </summary>
	static GameObject Limb(string name, GameObject hips)
	{
		GameObject g = Go(name, hips);
		g.AddComponent<Rigidbody>();
		g.AddComponent<HingeJoint>().connectedBody = hips.GetComponent<Rigidbody>();
		return g;
	}

	/// <summary>Bike n: wheels 1.8 apart with radius 0.4, so on ground whose top is at y -0.4.</summary>
	static GameObject Bike(int n)
	{
		GameObject b = Go("Bike_" + n);
		b.AddComponent<Rigidbody2D>();
		RBike r = b.AddComponent<RBike>();
		r.COM = Go("COM", b, 0, -0.2f).transform;
		r.backwheel = Wheel("coll_rear_wheel", "rear wheel", b, -0.9f);
		// Child 0 is the 3D "rear wheel" object that Wheel created; the tag goes on it, not on the
		// 2D wheel.
		r.backwheel.transform.GetChild(0).gameObject.tag = "Rearwheel";
		r.frontwheel = Wheel("coll_front_wheel", "front wheel", b, 0.9f);
		r.backwheeljoint = b.AddComponent<WheelJoint2D>();
		r.frontwheeljoint = b.AddComponent<WheelJoint2D>();
		Box2D("BikeCollisionBody", b, 0, 0.5f, 1.2f, 0.6f, false);
		r.FSuspension = Go("FSuspension", b, 0.9f);
		r.BWheelRod = Go("BWheelRod", b, -0.4f);
		r.rayCastPivote = Go("rayCastPivote", b, 0, 0.5f).transform;
		r.charbody = Add<Rigidbody2D>("CharBody", b, 0, 1);
		// AnChar holds the posed rider with CharController and its three skins; PhChar below holds
		// the hinged limbs with a second set of the same three skins.
		r.AnChar = Go("AnChar", b, 0, 1);
		r.AnChar.AddComponent<CharController>();
		r.anim_helmet = Skin("helmet", r.AnChar);
		r.anim_jacket = Skin("jacket", r.AnChar);
		r.anim_pant = Skin("pant", r.AnChar);
		r.PhChar = Go("PhChar", b, 0, 1);
		r.Hipp = Go("Hips001", r.PhChar);
		// Must come before the Limb calls, which read this Rigidbody.
		r.Hipp.AddComponent<Rigidbody>();
		r.rightLeg = Limb("RightLeg", r.Hipp);
		r.leftleg = Limb("LeftLeg", r.Hipp);
		r.righthand = Limb("RightHand", r.Hipp);
		r.lefthand = Limb("LeftHand", r.Hipp);
		r.ragdoll_helmet = Skin("helmet", r.PhChar);
		r.ragdoll_jacket = Skin("jacket", r.PhChar);
		r.ragdoll_pant = Skin("pant", r.PhChar);
		r.bike3d_col = Go("bike3d_col", b);
		r.bike3d_col.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		r.bike3d_col.AddComponent<Rigidbody>().isKinematic = true;
		r.DirtEffect = Go("DirtEffect", b, -1);
		r.ArrowIndicator = Go("ArrowIndicator", b, 0, 2);
		return b;
	}

	/// <summary>A camera at the origin with the touch controls in front of it; 72 pixels a unit
	/// on 1280 x 720, so a control at (x, y) is touched at pixel (640 + 72x, 360 + 72y).</summary>
	static GameObject Controls()
	{
		// From the summary's rule, ForwardInput at (6.5, -3) is touched at pixel (640 + 468, 360 -
		// 216) = (1108, 144), and each 1.6-unit box is about 115 pixels wide.
		GameObject ui = Go("UICamera(Controls)", null, 0, 0, -10);
		ui.AddComponent<Camera>();
		string[] names = { "ForwardInput", "BackwardInput", "LeftLean", "RightLean", "LeanJoyStick" };
		float[] xs = { 6.5f, 4, -3, -1, -6 };
		for (int i = 0; i < 5; i++) Go(names[i], ui, xs[i], -3, 5).AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.6f, 0.2f);
		return ui;
	}

	/// <summary>Level n: a bomb behind the start, a save point, a star, track pieces, the finish at x 60.</summary>
	static GameObject Level(int n)
	{
		GameObject l = Go("Level_" + n);
		// Centred at x 90 and 240 wide, the floor runs from x -30 to 210, covering the bomb at -6
		// and the finish at 60.
		Box2D("Ground", l, 90, -0.9f, 240, 1, false).tag = "Ground";
		Box2D("LevelComplete_End", l, 60, 1, 1, 6).AddComponent<LevelFinishTrigger>();
		// The tag is set through the component onto the Mine object, so the tagged object is the
		// trigger itself, not its parent Bomb.
		Box2D("Mine", Go("Bomb", l, -6), 0, 0, 0.6f, 0.6f).AddComponent<BikeTrigger>().tag = "Bomb";
		Box2D("SavePoint", Go("SavePointFlag", l, 15), 0, 0, 1, 3).AddComponent<BikeTrigger>().Type = BikeTrigger.triggerType.isSavePoint;
		Box2D("Star", Go("StarPickup", l, 22, 0.5f), 0, 0, 1, 1).AddComponent<BikeTrigger>().Type = BikeTrigger.triggerType.isStar;
		Go("Fan", l, 18, 5).AddComponent<Rotate>().speed = 30;
		var rmo = Add<RotateMyObject>("Windmill", l, 25, 5);
		rmo.Value = 90;
		rmo.Timetofinish = 2;
		var rtt = Box3D("TiltTrack", l, 28, -0.4f).AddComponent<Rotatethistrack>();
		rtt.axisname = "z";
		rtt.rotationvalue = 15;
		rtt.tweentime = 1;
		var rt = Box3D("TiltPlanks", l, 31, -0.4f).AddComponent<Rotatetrack>();
		rt.parent = Go("Planks", l, 31, -1).transform;
		// Only the left plank starts tilted, at 10 degrees about z.
		Go("Plank1", rt.parent.gameObject, -0.5f).transform.eulerAngles = new Vector3(0, 0, 10);
		Go("Plank2", rt.parent.gameObject, 0.5f);
		rt.axisname = "z";
		rt.rotationvalue = 20;
		rt.tweentime = 1;
		var art = Box2D("GateTrigger", l, 34, 0, 1, 2).AddComponent<AngleRotateTrigger>();
		art.objectToMove = Go("Gate", l, 34, 5);
		art.targetObj = Go("GateTarget", l, 34, 8).transform;
		art.targetObj.eulerAngles = new Vector3(0, 0, 45);
		art.delay = 0.5f;
		var cc = Box2D("CircleTrigger", Go("CircleTrack", l, 37), 0, 0, 1, 2).AddComponent<circleComponent1>();
		// CircleEnd sits at local 0 inside CircleGoal, so the target's world position is (37, -6).
		cc.targetObj = Go("CircleEnd", Go("CircleGoal", l, 37, -6)).transform;
		cc.delay = 0.5f;
		Box2D("FallingCube", Go("CubeBlock", l, 40), 0, -0.3f, 1, 0.4f, false).AddComponent<fallingCube>();
		var fot = Box3D("RockTrigger", l, 43, -0.4f).AddComponent<fallingObjectTrigger>();
		fot.objtoFall = Go("Rocks", l, 43, 4);
		for (int i = 0; i < 2; i++) Box3D("Rock" + i, fot.objtoFall, i, 0, 0.5f, 0.5f).AddComponent<Resetpos>();
		// A trigger 20 wide under the rocks, spanning x 33 to 53 at y -20.
		Box3D("Reset", l, 43, -20, 20, 2).GetComponent<BoxCollider>().isTrigger = true;
		var pend = Add<Pend>("Pendulum", l, 46, 6);
		pend.pendTrigger = Box3D("PendTrigger", l, 46, -0.4f);
		pend.pendTrigger.AddComponent<pendulumTrigger>();
		pend.Angles = Vector3.forward;
		Add<MovingTrain>("Train", l, 0, 10).val = new Vector3(0.05f, 0, 0);
		var tf = Box2D("BridgeTrigger", l, 49, 0, 1, 2).AddComponent<TrackFill>();
		tf.axisToMove = "y";
		tf.objectToMove = Go("Bridge", l, 49, -5);
		tf.refObject = Go("BridgeTop", l, 49, -1);
		var tf2 = Box3D("BridgeTrigger2", l, 51, -0.4f).AddComponent<TrackFill2>();
		tf2.axisToMove = "y";
		tf2.objectToMove = Go("Bridge2", l, 51, -5);
		tf2.refObject = Go("BridgeTop2", l, 51, -1.5f);
		var tf3 = Box2D("StepsTrigger", l, 53, 0, 1, 2).AddComponent<TrackFill3>();
		tf3.axisToMove = "y";
		// Paired by index: Step1 rises towards StepTop1 and Step2 towards StepTop2.
		tf3.objectToMove = new[] { Go("Step1", l, 54, -5), Go("Step2", l, 55, -5) };
		tf3.refObject = new[] { Go("StepTop1", l, 54, -1), Go("StepTop2", l, 55, -1) };
		var bb = Box2D("GlassBoxes", l, 56, 0.5f, 3, 2).AddComponent<BlastBoxes>();
		Go("Glass1", bb.gameObject, 0).AddComponent<Rigidbody>().isKinematic = true;
		Go("Glass2", bb.gameObject, 1).AddComponent<Rigidbody>().isKinematic = true;
		Go("Frame", bb.gameObject, 2);
		// The built level is returned as passed through Prefab, and that result is what
		// LevelsManager gets.
		return EngineHost.Prefab(l);
	}

	public static void Register()
	{
		// Named Bike_1 to Bike_15, the names the editor loads with "Bike_" +
		// BikeUpgrade.current_bike.
		for (int i = 1; i <= 15; i++) EngineHost.RegisterResource("Bike_" + i, Bike(i));
		EngineHost.RegisterResource("UICamera(Controls)", Controls());
		EngineHost.RegisterResource("FireExplosion", Go("FireExplosion"));
		EngineHost.RegisterResource("GlassEffect", Go("GlassEffect"));
		// Built once here; every Game_Main build hands the same twenty prefabs to LevelsManager.
		GameObject[] levels = Enumerable.Range(1, 20).Select(Level).ToArray();
		GameObject[] effects = "LevelCompleteEffect Firework1 Firework2 Firework3".Split(' ').Select(n => EngineHost.Prefab(Go(n))).ToArray();
		EngineHost.RegisterScene("Game_Main", () =>
		{
			GameObject cam = Go("Main Camera", null, 0, 2, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<SmoothFollowCs>();
			GameObject s = Go("SoundManager");
			SoundManager sm = s.AddComponent<SoundManager>();
			// Four separate sources on one object, so music, effects, rider sounds and the engine
			// can play at once.
			sm.source1 = s.AddComponent<AudioSource>();
			sm.source2 = s.AddComponent<AudioSource>();
			sm.source3 = s.AddComponent<AudioSource>();
			sm.bikeSource = s.AddComponent<AudioSource>();
			sm.clips1 = Art<AudioClip>(2, "music");
			sm.clips2 = Art<AudioClip>(8, "effect");
			sm.clips3 = Art<AudioClip>(1, "rider");
			sm.bikeClips = Art<AudioClip>(2, "engine");
			var fx = Add<GameEffectsControler>("Effects");
			// The first effect, LevelCompleteEffect, goes to particleSystems and the three
			// fireworks to EndParticleEffects.
			fx.particleSystems = effects.Take(1).ToArray();
			fx.EndParticleEffects = effects.Skip(1).ToArray();
			var lm = Add<LevelsManager>("LevelsManager");
			lm.WorldSky = Art<Material>(1, "Sky");
			lm.levels = levels;
			var ld = Add<loading>("Loading");
			ld.screen = Go("LoadingScreen", ld.gameObject);
			ld.screen.SetActive(false);
			// One pause object shared by GameController, the fail screen and BikeUpgrade.
			GameObject pause = Go("PauseButton");
			var gc = Add<GameController>("GameController");
			gc.pauseScriptRef = pause.AddComponent<Pause_BikeMaster>();
			gc.LoadingPage = Go("LoadingPage", gc.gameObject);
			// Hidden at build; GameController opens it by calling Open by name.
			gc.lvlCompleteScriptRef = Page<LevelComplte_BikeMaster>("LevelCompletePage");
			GameObject lc = gc.lvlCompleteScriptRef.gameObject;
			// Read by position: level score, reward, then total score.
			gc.summaryTxts = new[] { Add<Text>("LevelScore", lc), Add<Text>("Reward", lc), Add<Text>("TotalScore", lc) };
			gc._resumepage = Page<ResumePage>("ResumePage");
			gc._resumepage.FillImage = Add<Image>("Fill", gc._resumepage.gameObject);
			var lf = gc._levelfailpage = Page<LevelFail_BikeMaster>("LevelFailPage");
			lf.textToShow = Add<Text>("FailText", lf.gameObject);
			Add<Text>("Coins", lf.gameObject).gameObject.AddComponent<CoinsStatus>();
			// The fail screen sits far off the track; its camera sees Home at pixel (424, 360),
			// Levelreplay at (856, 360) and Moregames at (640, 144).
			var fail = Add<Levelfail>("Levelfail", lf.gameObject, 0, 1000);
			fail.levelFail_BMRef = lf;
			// Local (0, 0, -10) under the fail screen, so this camera looks at it from 1000 units
			// above the track.
			fail.targetCamera = Add<Camera>("FailCamera", fail.gameObject, 0, 0, -10);
			fail.Home = Box3D("Home", fail.gameObject, -3, 0, 1.5f, 1.5f);
			fail.Replay = Box3D("Levelreplay", fail.gameObject, 3, 0, 1.5f, 1.5f);
			fail.Moregames = Box3D("Moregames", fail.gameObject, 0, -3, 1.5f, 1.5f);
			fail.Titleobj = Go("Title", fail.gameObject);
			fail.Bg = Go("Bg", fail.gameObject);
			fail.pauseBtn = pause;
			var mp = gc.multiPlayerFinishRef = Page<MultiPlayerFinish>("MultiPlayerResult");
			GameObject m = mp.gameObject;
			// Created as a top-level page, not under the multiplayer page, so it keeps its own
			// active state.
			mp.storePageRef = Page<StorePage_BM>("StorePage");
			mp.WinnerName = Add<Text>("WinnerName", m);
			mp.LooserName1 = Add<Text>("LooserName1", m);
			mp.LooserName2 = Add<Text>("LooserName2", m);
			mp.prizeText = Add<Text>("Prize", m);
			mp.CoinsText = Add<Text>("CoinsText", m);
			mp.WinnerImg = Add<Image>("WinnerImg", m);
			mp.LooserImg1 = Add<Image>("LooserImg1", m);
			mp.LooserImg2 = Add<Image>("LooserImg2", m);
			mp.RematchButton = Add<Button>("RematchButton", m);
			mp.AllPics = Art<Sprite>(7, "pic");
			var bu = Add<BikeUpgrade>("BikeUpgrade");
			bu.Pause = pause;
			bu.StartText = Add<Text>("StartText");
			bu.StartText.gameObject.SetActive(false);
			// Starts empty; nothing in this builder adds AI bikes.
			bu.AiBikes = new List<GameObject>();
			bu.helmets = Art<Texture>(15, "helmet");
			bu.jackets = Art<Texture>(15, "jacket");
			bu.pants = Art<Texture>(15, "pant");
		});
	}
}
