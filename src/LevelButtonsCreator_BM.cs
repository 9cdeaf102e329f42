using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Level-tile slider: creates a LevelSObject tile per level in a row, and locks the tiles past the
/// selected world's unlock count.
/// </summary>
public class LevelButtonsCreator_BM : MonoBehaviour
{
	public static LevelButtonsCreator_BM mee;

	public Sprite[] _sprits;

	public LevelSObject tilePrefab;

	public Transform centre;

	public float gap = 5f;

	private List<LevelSObject> tiles = new List<LevelSObject>();

	private void Awake()
	{
		mee = this;
	}

	private void Start()
	{
		for (int i = 0; i < CreateLevelButtons_BM.totalLevelsInGame; i++)
		{
			LevelSObject tile = Instantiate(tilePrefab);
			tile.transform.parent = transform;
			tile.transform.localPosition = new Vector3(i * gap, 0f, 0f);
			tile.lvlNumber.text = string.Empty + (i + 1);
			tile.objToCheck = centre;
			tile.levelsBtnCreatorRef = this;
			tile.sliderControlerRef = GetComponent<SliderControllerNew>();
			tiles.Add(tile);
		}
		RefreshTiles();
	}

	// The row sits on the level page, which opens for the world just selected.
	private void OnEnable()
	{
		RefreshTiles();
	}

	public void RefreshTiles()
	{
		int unlocked = LevelSelection_BikeMaster.UnlockedInSelectedWorld();
		for (int i = 0; i < tiles.Count; i++)
		{
			tiles[i].isLock = ((i >= unlocked) ? 1 : 0);
		}
	}
}
