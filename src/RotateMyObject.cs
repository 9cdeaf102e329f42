/*
 * Starts one iTween rotation in Start, to Value degrees on the local axis named by Axisname. Only
 * multiplayer uses _delay; otherwise the delay is fixed at 2 seconds.
 */
using UnityEngine;

public class RotateMyObject : MonoBehaviour {

	public float Timetofinish ,_delay;

	public string Axisname = "Z";
	public float Value ;
	// Use this for initialization
	void Start () {
		if (Menu_BikeMaster.IsMultiPlayer) {
			iTween.RotateTo (gameObject, iTween.Hash ("" + Axisname,Value,"time",Timetofinish,"delay",_delay,"islocal",true));
		} else {
			iTween.RotateTo (gameObject, iTween.Hash ("" + Axisname,Value,"time",Timetofinish,"delay",2,"islocal",true));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
