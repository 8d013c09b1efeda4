/*
 * Spins the object about one local axis chosen by axisnType, by animationSpeed degrees each Update
 * with no deltaTime scaling, so a speed of 1 at 60 frames per second turns 60 degrees per second.
 */
using UnityEngine;
public class RotationAnimation : MonoBehaviour
{
    public AxisnType axisnType;
    private Vector3 tempAngle;
    public float animationSpeed = 1f;
    private void Update()
    {
        switch (this.axisnType)
        {
            case AxisnType.x:
                this.tempAngle = new Vector3(this.animationSpeed, 0f, 0f);
                break;
            case AxisnType.y:
                this.tempAngle = new Vector3(0f, this.animationSpeed, 0f);
                break;
            case AxisnType.z:
                this.tempAngle = new Vector3(0f, 0f, this.animationSpeed);
                break;
            default:
                break;
        }
        base.transform.Rotate(this.tempAngle);
    }
}
