using UnityEngine;

/// <summary>
/// 赛车（玩家或AI）的输入与状态机
/// </summary>
public class MotorInput : MonoBehaviour
{
    public MotorFSM fsm = new MotorFSM();
}

public class MotorFSM
{
    public enum Event
    {
        CRASH
    }

    public bool isCrashed;

    public void processEvent(Event e, object data)
    {
        if (e == Event.CRASH)
        {
            isCrashed = true;
        }
    }
}
