using UnityEngine;
using System.Collections;

public class fallingObjectTrigger : MonoBehaviour {

	public Vector3 forceVals;
	public GameObject objtoFall;
	float randomForce;
	void Start(){
	}
	
	void OnCollisionEnter(Collision cols)
	{
		
		// These 3D wheel names contain spaces.
		if(cols.gameObject.name == "front wheel" || cols.gameObject.name == "rear wheel")
		{	
			StartCoroutine("delaytoFall");
		}
	}

	IEnumerator  delaytoFall(){
		yield return new WaitForSeconds(0.4f);

		fun();
	}

	void fun(){
		foreach (Transform child in objtoFall.transform) {
			// Each child gets its own Rigidbody and its own random downward force, once: the
			// second wheel's pass finds it falling already.
			if (child.GetComponent<Rigidbody>())
				continue;
			child.gameObject.AddComponent<Rigidbody>();
			randomForce = Random.Range(-200,-600);
			child.GetComponent<Rigidbody>().AddRelativeTorque (0f, 10f, 0f);
			child.GetComponent<Rigidbody>().AddForce(forceVals.x,randomForce,forceVals.z);
			
		}
	}
}
