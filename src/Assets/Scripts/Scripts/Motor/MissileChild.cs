/*
 * Handles what the rocket hits through its trigger. An OBSTACLE object is pushed by an explosion
 * force and gets an effect, and the rocket keeps flying. An ObstacleCrash object is removed from
 * DistanceEnableManager when tracked and then destroyed, and an AI motor gets the force plus a
 * CRASH event; both of these hide the rocket. AI hits are ignored in the guide scene.
 */
using UnityEngine;

/// <summary>
/// 火箭，仅仅发射出去使用，对障碍物和AI车辆会进行碰撞处理
/// </summary>
public class MissileChild : MonoBehaviour {

    public GameObject explosionEffect;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    { 
        if (other.CompareTag("OBSTACLE"))
        {
            other.attachedRigidbody.AddExplosionForce(150, transform.position, 20f, 2f);
            Instantiate(explosionEffect, other.transform.position, Quaternion.identity);
        }
        else if (other.CompareTag("ObstacleCrash"))
        {
            // With a rigidbody, the body's whole object is destroyed; without one, only the
            // collider's object is. The tracker entry is removed first so the manager holds no
            // reference to a destroyed object.
            if(other.attachedRigidbody)
            {
                DistanceEnable distanceEnable = other.attachedRigidbody.GetComponent<DistanceEnable>();
                if (distanceEnable)
                {
                    DistanceEnableManager.GetManager().Remove(distanceEnable);
                }
                Destroy(other.attachedRigidbody.gameObject);
            }
            else
            {
                DistanceEnable distanceEnable = other.GetComponent<DistanceEnable>();
                if (distanceEnable)
                {
                    DistanceEnableManager.GetManager().Remove(distanceEnable);
                }
                Destroy(other.gameObject);
            }
            Instantiate(explosionEffect, other.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
        else if (other.transform.root.CompareTag("AI"))
        {
            // The root's tag is checked, so a hit on any child collider of an AI motor counts.
            if (GameData.isInGuideScene)
            {
                return;
            }
            other.attachedRigidbody.AddExplosionForce(150, transform.position, 20f, 2f);
            other.transform.root.GetComponent<MotorInput>().fsm.processEvent(MotorFSM.Event.CRASH, null);
            Instantiate(explosionEffect, other.transform.position, Quaternion.identity);
            gameObject.SetActive(false);
        }
    }
}
