using UnityEngine;

/// <summary>
/// 进入菜单时决定是否开始新手引导
/// </summary>
public class GuideShowController : MonoBehaviour
{
    public void InitGuide()
    {
    }
}
