using UnityEngine;

public class BikeTrigger : MonoBehaviour {
	
	private Component cachedComponent;
	public enum triggerType
	{
		isSavePoint = 0,
		isStar = 1,
	}
	
	public triggerType Type;
	
	
	
	void Start()
	{
		
	}
	
	void OnTriggerEnter2D( Collider2D col ) 
	{


		//CAR TRIGGER
		//If the trigger name is "BombShape", then a check is made if named
		// front or rear wheel is inside trigger
		if(this.gameObject.name == "BombShape"){
			if(col.gameObject.name == "coll_front_wheel" ||
			   col.gameObject.name == "coll_rear_wheel"){
				
				// The explosion goes to the bike that owns the touching wheel.
				col.transform.parent.GetComponent<RBike>().Exploid();

				GameObject tExplosion =  Instantiate(Resources.Load("FireExplosion")) as GameObject;
				tExplosion.transform.position = this.transform.parent.position;
				
				// The fire effect takes the parent's position, then the whole parent bomb object
				// is removed along with this trigger.
				Destroy(this.transform.parent.gameObject);

				if(SoundManager.obj)
				{
					SoundManager.obj.PlaySource2Clip(7, 0f);
				}
			}
		}
		
		
		//BIKE TRIGGER
		//If the trigger tag is "Bomb", then a check is made if named
		// front or rear wheel is inside trigger
		if(this.gameObject.tag == "Bomb"){
			// The else-if below pairs only with this tag test, so a "BombShape" object without the
			// "Bomb" tag also goes on to the bike body check.
			if(col.gameObject.name == "coll_front_wheel" ||
			   col.gameObject.name == "coll_rear_wheel"){
				
				col.transform.parent.GetComponent<RBike>().Exploid();

				GameObject tExplosion = Instantiate(Resources.Load("FireExplosion")) as GameObject; 
				tExplosion.transform.position = this.transform.parent.position;
				
				Destroy(this.transform.parent.gameObject);

				if(SoundManager.obj)
				{
					SoundManager.obj.PlaySource2Clip(7, 0f);
				}
			}
		}
		
		
		//Otherwise a check is made if named
		// BikeCollisionBody of a bike is inside trigger
		else if (col.gameObject.name == "BikeCollisionBody" && col.gameObject.transform.parent
		      && col.gameObject.transform.parent.gameObject.GetComponent<RBike>() ) {
			
			Debug.Log( "bike collision...Parent name:==="+ col.gameObject.transform.parent.name );

			if (Type == triggerType.isSavePoint ) {


				// The player writes the shared GameController.savepoint; AI riders keep their own
				// respawn spot.
				if( !col.gameObject.transform.parent.gameObject.GetComponent<RBike>().IsAi )
				{
					//update safe point position
					GameController.savepoint = this.transform.position;
					Debug.Log("GameController.savepoint"+GameController.savepoint);
				}else
				{
					if( col.gameObject.transform.parent.gameObject.GetComponent<RBike>().IsAi )
					{
						col.gameObject.transform.parent.gameObject.GetComponent<RBike>().SafePointPos_MultiPlayer = this.transform.position;
					}
				}
			
			}else if (Type == triggerType.isStar) {
				
				// The whole parent pickup is removed, not just this trigger.
				Destroy (this.transform.parent.gameObject);
				GameController.starsCollected ++;
			}
		} 


	}
}
