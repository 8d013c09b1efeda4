/*
 * StartGame loads the scene named by menuScene, Menu unless set in the Inspector.
 */
using UnityEngine;

/// <summary>
/// 登录完成后进入主菜单场景
/// </summary>
public class LogoController : MonoBehaviour
{
    public string menuScene = "Menu";

    public void StartGame()
    {
        Application.LoadLevel(menuScene);
    }
}
