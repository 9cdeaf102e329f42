using UnityEngine;

public class pendulumTrigger : MonoBehaviour {

	/// <summary>
	/// A static field is shared by every pendulum and is never cleared here, so it keeps its value
	/// across scene reloads.
	/// </summary>
	public static  bool canMovePend = false;

	void Start(){
	}

	
	void OnCollisionEnter(Collision cols)
	{
		
		if(cols.gameObject.name == "front wheel" || cols.gameObject.name == "rear wheel")
		{	
			canMovePend =true;
		}
	}
}
