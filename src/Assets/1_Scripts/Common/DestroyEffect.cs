using UnityEngine;
/// <summary>
/// 特效销毁脚本,设置销毁特效物体的时间
/// </summary>
public class DestroyEffect : MonoBehaviour {

    public float time;

    /// <summary>
    /// 销毁物体
    /// </summary>
    void Start () {
        Destroy(this.gameObject, time);
	}
   
}
