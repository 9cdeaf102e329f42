/*
 * Registers the level-tile prefab once, then a builder for MENU_BIKEMASTER that creates the
 * loading screen, coin counter and home page, plus hidden level-selection, world, multiplayer and
 * store pages. It wires all of them into AllMenuController, whose Start opens the page that
 * startwithPage names.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameScene;

/// <summary>
/// What the MENU_BIKEMASTER scene file holds: the menu pages, level selection with its 20 level
/// buttons and the level-tile slider, the daily challenge. Buttons are public methods:
/// AllMenuController OpenPage n, WorldSelection SelectWorld 1|2, LevelSelection OpenUpgrade n,
/// MultiPlayerWorlds SelectWorld 3..5, DailyChallengePage PlayChallengeLevel n.
/// </summary>
public static class MenuScenes
{
	public static void Register()
	{
		// Made once; the component t is what LevelButtonsCreator_BM clones, once per level, in its
		// Start.
		GameObject tile = Go("LevelTile");
		var t = tile.AddComponent<LevelSObject>();
		t.lvlNumber = Add<TextMesh>("Number", tile);
		t.skin = Add<SpriteRenderer>("Skin", tile);
		t.selected = Go("Selected", tile).transform;
		EngineHost.Prefab(tile);
		EngineHost.RegisterScene("MENU_BIKEMASTER", () =>
		{
			var ld = Add<loading>("Loading");
			ld.screen = Go("LoadingScreen", ld.gameObject);
			ld.screen.SetActive(false);
			Add<Text>("Coins").gameObject.AddComponent<CoinsStatus>();
			var home = Add<Menu_BikeMaster>("HomePage");
			Add<DailyChallangePage_BM>("DailyChallengePage", home.gameObject);
			var ls = Page<LevelSelection_BikeMaster>("LevelSelection");
			GameObject p = ls.gameObject;
			ls.menuScriptRef = home;
			ls.upgradeScriptRef = Page<UpgradePage_BikeMaster>("UpgradePage");
			ls.objectsType1 = new[] { Go("Offer1", p), Go("Offer2", p), Go("UnlockAllButton", p) };
			// Both fields share one empty array.
			ls.objectsType2 = ls.objectsType3 = new GameObject[0];
			ls.title = Add<Image>("Title", p);
			ls.titleImgs = Art<Sprite>(5, "worldTitle");
			ls.Loading = Go("LevelLoading", p);
			ls.scrollbar = Add<Scrollbar>("Scrollbar", p);
			ls.LevelsParent = Go("LevelsParent", p);
			// Twenty buttons, Level1 to Level20, each with a number Text and a Lock image.
			for (int i = 1; i <= 20; i++)
			{
				GameObject b = Go("Level" + i, ls.LevelsParent);
				Add<Text>("Text", b);
				Add<Image>("Lock", b);
			}
			// The slider and its centre share the same position, so tile i, placed at local x 5i,
			// starts with tile 0 on the centre.
			var lb = Add<LevelButtonsCreator_BM>("LevelTiles", p, 0, 20);
			lb.gameObject.AddComponent<SliderControllerNew>();
			lb.centre = Go("TileCentre", p, 0, 20).transform;
			lb.tilePrefab = t;
			lb._sprits = Art<Sprite>(20, "tile");
			var sw = Page<SelectWorld_BM>("WorldSelection");
			sw.levelSelectionRef = ls;
			var mp = Page<SelectMultiPlayerWorld>("MultiPlayerWorlds");
			mp.storePageRef = Page<StorePage_BM>("StorePage");
			var mc = Add<AllMenuController_BikeMaster>("AllMenuController");
			mc.menuScriptRef = home;
			mc.levelSelectionRef = ls;
			mc.multiPlayerRef = mp;
			mc.selectWorldRef = sw;
		});
	}
}
