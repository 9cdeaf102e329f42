using UnityEngine;
using System.Collections;

public class Rotatetrack : MonoBehaviour {

	public Transform parent;
	public string axisname;
	public float rotationvalue,tweentime;
	Quaternion startrot;

	void Start () {

		// Only the last child's rotation is kept, so every child resets to that one value.
		foreach (Transform child in parent) {	
			startrot = child.rotation;
		}
	
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "Rearwheel"){
			foreach (Transform child in parent) {	
				// Every child tweens toward the same target rotation at once.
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
		foreach (Transform child in parent) {	

		// Snaps back instantly ten seconds after each rear wheel exit.
		child.rotation = startrot;
		}
	}
}
