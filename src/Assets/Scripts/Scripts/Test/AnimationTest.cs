using UnityEngine;

public class AnimationTest : MonoBehaviour {
    /// <summary>
    /// idle0;
    /// </summary>
    public AnimationClip idle0;
    /// <summary>
    /// idle1
    /// </summary>
    public AnimationClip idle1;
    /// <summary>
    /// idle2
    /// </summary>
    public AnimationClip idle2;
    /// <summary>
    /// drive on highway speed
    /// </summary>
    public AnimationClip driveHighSpeed;
    public AnimationClip turnLeft;
    public AnimationClip turnRight;

    private Animation animation;
    // Use this for initialization
    void Awake () {
        animation = GetComponent<Animation>();
    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKey(KeyCode.Keypad1))
        {
            animation.Play (idle0.name);
        }
        if (Input.GetKey(KeyCode.Keypad2))
        {
            animation.Play(idle1.name);
        }
        if (Input.GetKey(KeyCode.Keypad3))
        {
            animation.Play(idle2.name);
        }
        if (Input.GetKey(KeyCode.Keypad4))
        {
            animation.Play(turnLeft.name);
        }
        if (Input.GetKey(KeyCode.Keypad5))
        {
            animation.Play(turnRight.name);
        }
        if (Input.GetKey(KeyCode.Keypad6))
        {
            animation.Play(driveHighSpeed.name);
        }
	}
}
