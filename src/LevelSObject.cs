/*
 * Level-selection button. While its rounded distance to objToCheck is 3 or less, it grows to 1.5
 * scale and sets LevelSelection_BikeMaster.SelectedLevel, and it fades to 30% alpha when locked.
 * Its sprite comes from the creator's sprite array, indexed by the number on its label.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSObject : MonoBehaviour {
	
	public Transform		objToCheck;
	public Transform		selected;
	
	public TextMesh			lvlNumber;
	public SpriteRenderer	skin;
	
	
	public SliderControllerNew		sliderControlerRef;
	public LevelButtonsCreator_BM levelsBtnCreatorRef;
	
	// 0-> Unlocked
	// 1-> Locked ...
	public int				isLock;
	
	
	private	Vector3			orgPos;
	private bool			canCheck;
	
	private Color 			col1,col2;
	
	// Use this for initialization
	void Start ()
	{
		orgPos			=	transform.localPosition;
		// Focus checks begin half a second after Start.
		Invoke("ActiveChecking",0.5f);	
		UpdateSprite();
		
		// Both colours keep the skin's original RGB; only alpha differs.
		col1 = skin.color;
		col1.a = 1;
		col2 = skin.color;
		col2.a = 0.3f;
	}
	
	public void UpdateSprite()
	{
		// Label 1 uses index 0, so the label must be a number from 1 to the array length.
		skin.sprite = levelsBtnCreatorRef._sprits [int.Parse (lvlNumber.text) - 1];
	}
	
	
	void ActiveChecking()
	{
		canCheck	=	true;
	}
	
	void LateUpdate ()
	{
		if(canCheck == false)
			return;
		
		// Below 4 means a rounded distance of 3 or less, e.g. 3.4 rounds to 3 and focuses, while
		// 3.6 rounds to 4 and does not.
		if(checkFocusedBtn() < 4)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("Scale",Vector3.one*1.5f,"time",0.5));
			LevelSelection_BikeMaster.SelectedLevel=int.Parse (lvlNumber.text);
		}
		else
			iTween.ScaleTo(gameObject, iTween.Hash("Scale",Vector3.one,"time",0.5));
		
		if(isLock == 1)
			skin.color = col2;
		else
			skin.color = col1;
	}
	
	
	
	// check for which button is in focus
	/* 
		 * Output : Integer value -> corresponding button number
		 */
	
	int checkFocusedBtn ()
	{
		int distcFrmCntr	=	Mathf.RoundToInt (Vector3.Distance (this.transform.position, objToCheck.position));
		return distcFrmCntr;
	}
	
	
}
