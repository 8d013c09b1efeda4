/*
 * Homing rocket: for its first 0.2 seconds it flies straight. After that it turns toward Target
 * each frame with a Slerp factor t that grows by 0.003 per physics step. Within 2 units of the
 * target it spawns the explosion, sends CRASH to the target's MotorInput state machine if there is
 * one, and destroys itself.
 */
using UnityEngine;

public class Missile : MonoBehaviour {

    public GameObject Target;
    public GameObject explodeEffect;

    public float Speed = 80;
    public float SpeedMax = 200;
    public float SpeedMult = 1;

    bool seek = false;
    float t = 0;

	// Use this for initialization
	void Start () {
        Invoke("StartSeek", 0.2f);
	}

    void StartSeek()
    {
        seek = true;
    }

    void FixedUpdate()
    {
        // Velocity follows the current facing and is scaled by Speed times the fixed step, so the
        // turning done in Update steers the physics body.
        rigidbody.velocity = new Vector3(transform.forward.x*Speed*Time.fixedDeltaTime,
            transform.forward.y * Speed * Time.fixedDeltaTime, transform.forward.z * Speed * Time.fixedDeltaTime);
        t += .003f;
    }
	// Update is called once per frame
	void Update ()
    {
        if (seek && Target)
        {
            Quaternion look_rotation = Quaternion.LookRotation(Target.transform.position - transform.transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, look_rotation, t);
            if (Vector3.Distance(transform.position, Target.transform.position) < 2)
            {
                if (explodeEffect)
                {
                    Instantiate(explodeEffect, Target.transform.position, Target.transform.rotation);
                    
                }
                MotorInput m_input = Target.GetComponent<MotorInput>();
                if (m_input)
                {
                    m_input.fsm.processEvent(MotorFSM.Event.CRASH, null);
                }
                Destroy(gameObject);
            }
        }
        //速度未达到上限时，火箭继续加速．
        if (Speed < SpeedMax)
        {
            // Speed grows by SpeedMult per second and can pass SpeedMax by at most one frame's
            // increment, e.g. 199.99 plus 0.02.
            Speed += SpeedMult*Time.deltaTime;
        }
    }
}	
