/*
 * On any 3D collision, tweens objectToMove's x, y or z coordinate to refObject's, using iTween's
 * default ease rather than a spring. An axis name other than lower-case x, y or z leaves it still.
 */
using UnityEngine;

public class TrackFill2 : MonoBehaviour {
	
	public string axisToMove;
	public GameObject objectToMove;
	public GameObject refObject;
	
	public float timeTravel = 1f;
	
	void Start () {
		
	}
	
	void OnCollisionEnter(Collision col){

		switch(axisToMove){
		case "x":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.x,"time",timeTravel,"delay",0));
			break;
			
		case "y":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.y,"time",timeTravel,"delay",0));
			break;
			
		case "z":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.z,"time",timeTravel,"delay",0));
			break;
		}
	}	
}
