/*
 * On a 2D trigger, moves each objectToMove[i] to refObject[i] on the chosen axis, one after
 * another. Delays grow by 0.2 s per index, so element 3 starts at 0.6 s and all run for
 * timeTravel.
 */
using UnityEngine;

public class TrackFill3 : MonoBehaviour {

	public string axisToMove;
	public GameObject[] objectToMove;
	public GameObject[] refObject;
	public float timeTravel = 1f;
		
	public float distanceToMaintain = 5f;
	void Start () {
		
	}
	
	void OnTriggerEnter2D(Collider2D col){

		switch(axisToMove){
		case "x":
			// Objects are paired by index, so refObject needs at least objectToMove.Length
			// entries.
			for (int i=0; i<objectToMove.Length; i++) {
				iTween.MoveTo (objectToMove [i], iTween.Hash (axisToMove, refObject [i].transform.position.x, "time", timeTravel, "delay", i * 0.2f));
			}
			break;
			
		case "y":
			for (int i=0; i<objectToMove.Length; i++) {
				iTween.MoveTo (objectToMove [i], iTween.Hash (axisToMove, refObject [i].transform.position.y, "time", timeTravel, "delay", i * 0.2f));
			}
			break;
			
		case "z":
			for (int i=0; i<objectToMove.Length; i++) {
				iTween.MoveTo (objectToMove [i], iTween.Hash (axisToMove, refObject [i].transform.position.z, "time", timeTravel, "delay", i * 0.2f));
			}
			break;
		}
		
	}
}
