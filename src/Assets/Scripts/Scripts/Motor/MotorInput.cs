/*
 * Holds a motor's driving values and a small state machine. The only event in that state machine,
 * CRASH, sets crashLeft to crashTime, which is two seconds.
 */
using UnityEngine;

/// <summary>
/// 赛车（玩家或AI）的行驶状态与状态机
/// </summary>
public class MotorInput : MonoBehaviour
{
    public MotorFSM fsm = new MotorFSM();

    // 速度（每秒前进的距离）
    public float speed;

    // 起跑后沿赛道跑过的距离
    public float distance;

    // 离赛道中线的横向位置
    public float lateral;

    // 淘汰赛中已被淘汰
    public bool isOut;
}

public class MotorFSM
{
    public enum Event
    {
        CRASH
    }

    // 撞车后停下的时间
    public const float crashTime = 2f;

    public float crashLeft;

    public void processEvent(Event e, object data)
    {
        if (e == Event.CRASH)
        {
            crashLeft = crashTime;
        }
    }
}
