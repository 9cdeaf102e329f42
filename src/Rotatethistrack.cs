/*
 * When an object tagged Rearwheel hits it, eases this object to rotationvalue on axisname over
 * tweentime. Ten seconds after the contact ends, it snaps back to the rotation recorded in Start.
 */
using UnityEngine;
using System.Collections;

public class Rotatethistrack : MonoBehaviour {

	public string axisname;
	public float rotationvalue,tweentime;
	Quaternion startrot;

	void Start () {

		startrot = transform.rotation;
	
	}

	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag == "Rearwheel"){
			iTween.RotateTo (gameObject, iTween.Hash (axisname,rotationvalue,"time",tweentime,"easeType","easeInOutQuad"));
		}
	}

	void OnCollisionExit(Collision col){
		if(col.gameObject.tag == "Rearwheel"){
			StartCoroutine(waitforreset());
		}
	}

	/// <summary>
	/// Each exit starts its own wait, so repeated contacts bring several snaps back.
	/// </summary>
	IEnumerator waitforreset(){
		yield return new WaitForSeconds(10f);
		transform.rotation = startrot;
	}
}
