/*
 * On Start, moves this object's own material instance into render queue renderQueue.
 */
using UnityEngine;
/// <summary>
/// 设置渲染队列
/// </summary>
public class SetRenderQueue : MonoBehaviour
{
    public int renderQueue = 2900;

    void Start()
    {
        renderer.material.renderQueue = renderQueue;
    }
}
