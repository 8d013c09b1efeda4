using UnityEngine;

/// <summary>
/// 新手引导的执行：显示和关闭各个引导步骤的提示
/// </summary>
public class GuideExeMessage : MonoBehaviour
{
    public static GuideExeMessage instance;

    public void Init()
    {
        instance = this;
    }

    public void ShowGuide(GuideType type)
    {
    }

    public void CloseGuide()
    {
    }
}
