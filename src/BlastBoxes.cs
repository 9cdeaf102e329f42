/*
 * Breaks a box stack when an object named BikeCollisionBody enters its 2D trigger. It spawns a
 * glass effect, plays a sound if SoundManager.obj exists, and hides the direct children that have
 * a Rigidbody.
 */
using UnityEngine;

public class BlastBoxes : MonoBehaviour
{

    void Start()
    {

    }

    public void BlastBoxesEffect()
    {        
            Instantiate(Resources.Load("GlassEffect"), transform.position, Quaternion.identity);
            if(SoundManager.obj)
            SoundManager.obj.PlaySource2Clip(7, 0);
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).GetComponent<Rigidbody>())
                    transform.GetChild(i).gameObject.SetActive(false);
            }
    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "BikeCollisionBody")
            BlastBoxesEffect();
    }
}
