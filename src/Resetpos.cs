/*
 * Records the starting pose in Start and restores it when the object enters a trigger on an object
 * named exactly "Reset".
 */
using UnityEngine;

public class Resetpos : MonoBehaviour {

	Vector3 Startpos;
	Quaternion Startrot;

	void Start () {
		Startpos = transform.position;
		Startrot = transform.rotation;
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.name == "Reset"){
			transform.position =Startpos;
			transform.rotation = Startrot;
		}
	}
}
