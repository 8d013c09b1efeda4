using UnityEngine;
/// <summary>
/// 设置渲染队列,用来控制物体的渲染顺序
/// </summary>
public class RenderQueueSet : MonoBehaviour
{
    public Material[] materials;
    public int renderQueue = 3000;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i].renderQueue = renderQueue;
        }
    }
}
