/*
 * Eases objectToMove toward targetObj's position and rotation after any 3D collision, 2D trigger
 * or 2D collision, once delay seconds have passed. Nothing clears canRotate, so the easing then
 * runs every frame for good.
 */
using UnityEngine;
using System.Collections;

public class AngleRotateTrigger : MonoBehaviour {

	public float delay;
	public GameObject objectToMove;
	public Transform targetObj;
	float t;
	bool canRotate;
	public float duration = 1.0f;
	float speed = 0.6f;


	void Update () {

		if(canRotate){
			if(objectToMove != null && targetObj != null){
				// Each frame closes the fraction duration*deltaTime of the remaining gap, so the
				// approach slows and never quite lands.
				objectToMove.transform.position = Vector3.Lerp(objectToMove.transform.position, targetObj.position, duration * Time.deltaTime);
				objectToMove.transform.rotation = Quaternion.Slerp(objectToMove.transform.rotation, targetObj.rotation, duration * Time.deltaTime);
			}

		}
	}

	void OnCollisionEnter(Collision col)
	{
		print("col.gameObject.name"+col.gameObject.name);
		StartCoroutine("delaytoRotate");
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		StartCoroutine("delaytoRotate");
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		StartCoroutine("delaytoRotate");
	}


	IEnumerator  delaytoRotate(){
		yield return new WaitForSeconds(delay);
		canRotate = true;
	}

}
