/*
 * Spins the object every frame. With isRotate set, it adds speed degrees to the local Y angle each
 * frame, whatever the frame time or _myAxis. Otherwise it turns about the chosen local axis at
 * speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	Vector3 angle;
	public float speed=0.5f;
	public enum Axis {x,y,z};
	public Axis _myAxis;
	Vector3 Rot;
	public bool isRotate;
	// Use this for initialization
	void Start () {

		angle = transform.localEulerAngles ;
		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isRotate)
		{
			Rot = transform.localEulerAngles;
			Rot.y+=speed;
			transform.localEulerAngles =Rot;
			return;
		}
		if(_myAxis==Axis.x)
		{
			transform.Rotate(Vector3.right*speed*Time.deltaTime);
		}
		else if(_myAxis==Axis.y) 
		{
			transform.Rotate(Vector3.up*speed*Time.deltaTime);
		}
		else if(_myAxis==Axis.z)
		{
			transform.Rotate(Vector3.forward*speed*Time.deltaTime);
		}
		
	}
}
