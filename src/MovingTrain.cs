/*
 * Shifts the object by val in local space every frame, so its speed depends on frame rate.
 */
using UnityEngine;

public class MovingTrain : MonoBehaviour {


	public Vector3 val;


	void Start(){
	}
	void Update(){
		transform.Translate(val);

	}

}
