using UnityEngine;

/// <summary>
/// 比赛中界面按钮到比赛逻辑的入口
/// </summary>
public class PlayExeMessage : MonoBehaviour
{
    public static PlayExeMessage instance;

    public bool isBraking;

    public bool isSpeeding;

    void Awake()
    {
        instance = this;
    }

    public void StartTurnLeft()
    {
        GameData.isTurnLeft = true;
    }

    public void EndTurnLeft()
    {
        GameData.isTurnLeft = false;
    }

    public void StartTurnRight()
    {
        GameData.isTurnRight = true;
    }

    public void EndTurnRight()
    {
        GameData.isTurnRight = false;
    }

    public void StartBrakeMotor()
    {
        isBraking = true;
    }

    public void EndBrakeMotor()
    {
        isBraking = false;
    }

    public void UseSpeedMotor()
    {
        isSpeeding = true;
    }

    public void EndSpeedMotor()
    {
        isSpeeding = false;
    }

    public void UseWeapon()
    {
    }

    public void UseMissile()
    {
    }

    public void ChangeCamera()
    {
    }

    public void PauseGame()
    {
        MenuRootController.instance.ShowMenu(MenuType.PAUSE);
        OnlyPauseGame();
    }

    public void ResumeGame()
    {
        MenuRootController.instance.BackMenu();
        OnlyResumGame();
    }

    public void OnlyPauseGame()
    {
        Time.timeScale = 0f;
    }

    public void OnlyResumGame()
    {
        Time.timeScale = 1f;
    }

    public void ResetGame()
    {
    }

    public void RestartGame()
    {
    }

    public void NextLevel()
    {
    }

    public void BackLevel()
    {
    }

    public void BackMain()
    {
    }
}
