using UnityEngine;

public class pendulumTrigger : MonoBehaviour {

	/// <summary>
	/// A static field is shared by every pendulum; it is cleared when the scene starts, so a reload
	/// waits for the player again.
	/// </summary>
	public static  bool canMovePend = false;

	void Start(){
		canMovePend = false;
	}

	
	void OnCollisionEnter(Collision cols)
	{
		
		if(cols.gameObject.name == "front wheel" || cols.gameObject.name == "rear wheel")
		{	
			canMovePend =true;
		}
	}
}
