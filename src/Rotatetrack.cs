/*
 * A Rearwheel collision on this object eases every child of parent to rotationvalue on axisname
 * over tweentime with an ease-in-out curve. Ten seconds after that contact ends, each child snaps
 * back to the world rotation it had in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Rotatetrack : MonoBehaviour {

	public Transform parent;
	public string axisname;
	public float rotationvalue,tweentime;
	List<Quaternion> startrot = new List<Quaternion>();

	void Start () {

		// Each child's rotation is kept, in child order, for its own reset.
		foreach (Transform child in parent) {	
			startrot.Add(child.rotation);
		}
	
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "Rearwheel"){
			foreach (Transform child in parent) {	
				iTween.RotateTo (child.gameObject, iTween.Hash (axisname,rotationvalue,"time",tweentime,"easeType","easeInOutQuad"));
			}
		}
	}

	void OnCollisionExit(Collision col){
		if(col.gameObject.tag == "Rearwheel"){
			StartCoroutine(waitforreset());
		}
	}

	IEnumerator waitforreset(){
		yield return new WaitForSeconds(10f);
		int i = 0;
		foreach (Transform child in parent) {	

		// Relies on the children keeping the count and order seen in Start, since i indexes
		// startrot in step with the loop.
		child.rotation = startrot[i++];
		}
	}
}
