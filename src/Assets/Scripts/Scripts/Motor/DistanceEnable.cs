/*
 * Obstacles register with the single DistanceEnableManager in their Awake. Each frame, the manager
 * turns every registered obstacle on when it is within that obstacle's own distance of the target,
 * and off otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 障碍物：离玩家近时才激活
/// </summary>
public class DistanceEnable : MonoBehaviour
{
    public float distance = 200f;

    void Awake()
    {
        // An obstacle that wakes before any manager has run Awake finds null and is never
        // registered.
        if (DistanceEnableManager.GetManager() != null)
        {
            DistanceEnableManager.GetManager().Add(this);
        }
    }
}

public class DistanceEnableManager : MonoBehaviour
{
    // 玩家的赛车
    public Transform target;

    private static DistanceEnableManager manager;

    private List<DistanceEnable> items = new List<DistanceEnable>();

    void Awake()
    {
        manager = this;
    }

    public static DistanceEnableManager GetManager()
    {
        return manager;
    }

    public void Add(DistanceEnable item)
    {
        items.Add(item);
    }

    public void Remove(DistanceEnable item)
    {
        items.Remove(item);
    }

    void Update()
    {
        if (target == null)
        {
            return;
        }
        // A deactivated obstacle stays in the list and is still measured each frame, which is how
        // it gets turned back on.
        foreach (DistanceEnable item in items)
        {
            bool near = Vector3.Distance(item.transform.position, target.position) < item.distance;
            if (item.gameObject.activeSelf != near)
            {
                item.gameObject.SetActive(near);
            }
        }
    }
}
