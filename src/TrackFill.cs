/*
 * Whenever a 2D trigger or 2D collision touches this object, slides objectToMove along one axis
 * until that coordinate matches refObject's. It uses an iTween spring ease over timeTravel
 * seconds. axisToMove must be lower-case x, y or z; any other value does nothing. The collision
 * path also renames the moved object in the z case.
 */
using UnityEngine;

public class TrackFill : MonoBehaviour {

	public string axisToMove;
	public GameObject objectToMove;
	public GameObject refObject;

	public float timeTravel = 1f;

	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D col){

		switch(axisToMove){
		case "x":
			// The Hash key is axisToMove itself, so only that coordinate is tweened and the other
			// two stay put. The target is read from refObject at contact time.
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.x,"time",timeTravel,"delay",0,"easetype","spring"));
			break;
			
		case "y":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.y,"time",timeTravel,"delay",0,"easetype","spring"));
			break;
			
		case "z":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.z,"time",timeTravel,"delay",0,"easetype","spring"));
			break;
		}

	}

	void OnCollisionEnter2D(Collision2D col){
		
		switch(axisToMove){
		case "x":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.x,"time",timeTravel,"delay",0,"easetype","spring"));
			break;
			
		case "y":
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.y,"time",timeTravel,"delay",0,"easetype","spring"));
			break;
			
		case "z":
			objectToMove.name="aad";
			iTween.MoveTo(objectToMove,iTween.Hash(axisToMove,refObject.transform.position.z,"time",timeTravel,"delay",0,"easetype","spring"));
			break;
		}
	}
}
