/*
 * On a 3D collision or 2D trigger, waits delay seconds and then eases this object's parent toward
 * a target for delay+3 seconds before stopping. An object tagged moveObj aims its parent at
 * targetObj itself; other objects aim it at targetObj's parent. Each frame covers
 * duration*deltaTime of the remaining gap.
 */
using UnityEngine;
using System.Collections;

public class circleComponent1 : MonoBehaviour {

	Vector3 tempRot;
	public float delay;
	float t;
	public Transform targetObj;
	bool canRotate;
	public float duration = 1.0f;
	float speed = 0.6f;
	
	void Start () {
	
	}
	
	void Update () {
	
		// targetObj is tested as a Unity object, so a destroyed target also stops the easing.
		if(canRotate && targetObj){

			if(gameObject.tag == "moveObj"){
				transform.parent.transform.position = Vector3.Lerp(transform.parent.transform.position, targetObj.transform.position, duration * Time.deltaTime);
				transform.parent.transform.rotation = Quaternion.Slerp(transform.parent.transform.rotation, targetObj.transform.rotation, duration * Time.deltaTime);
			}else{
				transform.parent.transform.position = Vector3.Lerp(transform.parent.transform.position, targetObj.transform.parent.transform.position, duration * Time.deltaTime);
				transform.parent.transform.rotation = Quaternion.Slerp(transform.parent.transform.rotation, targetObj.transform.parent.transform.rotation, duration * Time.deltaTime);
			}
		}

	}

	void rotate(){
		transform.position = Vector3.Lerp(transform.position, targetObj.position, Time.deltaTime*speed);
		transform.rotation = Quaternion.Slerp(transform.rotation, targetObj.rotation, Time.deltaTime*speed);
	}

	void OnCollisionEnter(Collision col)
	{
		StartCoroutine("delaytoRotate");
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		StartCoroutine("delaytoRotate");
	}
	
	
	IEnumerator  delaytoRotate(){
		yield return new WaitForSeconds(delay);
		canRotate = true;
		// The second wait starts only after the first. With delay 2, easing starts at 2 s and
		// stops at 7 s. A coroutine from an earlier hit can clear canRotate while a later one
		// still expects it to be set.
		yield return new WaitForSeconds(delay+3f);
		canRotate = false;
	}
}
