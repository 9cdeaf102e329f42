/*
 * A 2D collision from an object named coll_front_wheel or coll_rear_wheel makes this object's
 * parent fall after secsToWait. The parent gets a Rigidbody if it has none, a small spin about
 * local Y, and a randomly sized vertical force.
 */
using UnityEngine;
using System.Collections;

public class fallingCube : MonoBehaviour {

	public Vector3 forceVals;
	float randomForce;
	public float secsToWait = 0.4f;
	

	void Start(){
	}


	void OnCollisionEnter2D(Collision2D cols)
	{
		if(cols.gameObject.name == "coll_front_wheel" || cols.gameObject.name == "coll_rear_wheel")
		{			
			StartCoroutine("delaytoFall");
		}
	}

	IEnumerator  delaytoFall(){
		yield return new WaitForSeconds(secsToWait);

		// Both wheels can hit, so this check stops a second pass from adding a second Rigidbody.
		// The torque and force are still applied again.
		if(gameObject.transform.parent.gameObject.GetComponent<Rigidbody>()==null)
		{

			gameObject.transform.parent.gameObject.AddComponent<Rigidbody>();
		}
			
		randomForce = Random.Range(-200,-600);
		gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddRelativeTorque (0f, 10f, 0f);
		gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().AddForce(forceVals.x,randomForce,forceVals.z);
	}

	
}
