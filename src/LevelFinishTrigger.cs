/*
 * Finish-line trigger that reacts only to colliders named BikeCollisionBody. In editor mode it
 * either advances the tutorial or reports completion to LevelEditorController. Otherwise a player
 * bike (parent RBike not AI) completes the level, an Opponent-tagged body fails it, and an AI bike
 * is told to check its finish point.
 */
using UnityEngine;

public class LevelFinishTrigger : MonoBehaviour {
	public bool isEditor;
	void Start () {
			
	}
	
	void OnTriggerEnter2D(Collider2D colInfo)
	{
		if(isEditor){
		if (colInfo.name=="BikeCollisionBody"&& !LevelEditorController.isLevelCompleted) {
			// While help mode is on, reaching the line counts as a tutorial step instead of
			// finishing the level.
			if(Tutorialhelp.Obj && Tutorialhelp.HelpMode)
			{
						Tutorialhelp.Helpcount=Tutorialhelp.Helpcount+1;
						Tutorialhelp.Obj.Nexthelp();
			}
			else{
				LevelEditorController.NotifyLevelComplete(transform.position);
			}
			}
		}else{
			Debug.Log(colInfo.name + "---"+colInfo.tag);
			if (colInfo.name=="BikeCollisionBody"&& colInfo.tag!="Opponent" && colInfo.gameObject.transform.parent && colInfo.gameObject.transform.parent.gameObject.GetComponent<RBike>() && ! colInfo.gameObject.transform.parent.gameObject.GetComponent<RBike>().IsAi) {
				// The rank rises for each player or AI bike arriving, before the completion check,
				// so only the first arrival can complete the level.
				GameController.MultiplayerRank++;
				if(!GameController.isLevelCompleted)
				{
					GameController.NotifyLevelComplete(transform.position);
				}
			}
			else if (colInfo.name=="BikeCollisionBody"&& colInfo.tag=="Opponent")
			{
				if(!GameController.isLevelCompleted)
				{
					GameController.NotifyLevelFail();
				}
			}
			else if (colInfo.name=="BikeCollisionBody"&& colInfo.tag!="Opponent" && colInfo.gameObject.transform.parent && colInfo.gameObject.transform.parent.gameObject.GetComponent<RBike>() && colInfo.gameObject.transform.parent.gameObject.GetComponent<RBike>().IsAi) {
					GameController.MultiplayerRank++;
					colInfo.gameObject.transform.parent.gameObject.GetComponent<RBike>().CheckFininshPoint();
			}
		}
	}
}
