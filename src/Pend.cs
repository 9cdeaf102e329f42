/*
 * Swings the object between angle and -angle about the Angles axis, following a sine of time. When
 * pendTrigger is set, it holds still until pendulumTrigger.canMovePend turns true.
 */
using UnityEngine;

public class Pend : MonoBehaviour
{
	private Quaternion qStart;
	private Quaternion qEnd;
	public Vector3 Angles;
	public float angle = -40.0f;
	public float speed = 1.5f;
	public float frictionFactor = .999f;
	public float factor = 1.0f;
	public GameObject pendTrigger;

	
	void Start()
	{
		qStart = Quaternion.AngleAxis(angle, Angles);
		qEnd = Quaternion.AngleAxis(-angle, Angles);
	}
	
	
	void Update()
	{
		if(pendTrigger){
			if(pendulumTrigger.canMovePend){
				// The sine in -1..1 maps to a blend of 0..1; a factor above 1 pushes past that
				// range, and Lerp clamps it.
				transform.rotation = Quaternion.Lerp(qStart, qEnd, (Mathf.Sin(Time.time *speed) * factor + 1)/2);
			}
		}
		else{
			transform.rotation = Quaternion.Lerp(qStart, qEnd, (Mathf.Sin(Time.time *speed) * factor + 1)/2);

		}
	}

}
