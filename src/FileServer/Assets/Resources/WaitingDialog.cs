/*
 * Hides itself in Awake. While active, it calls SetWaiting(false) once more than GameData.timeOut
 * unscaled seconds have passed since InterfaceForServer.timeNow, so a paused timeScale does not
 * stop the timeout.
 */
using UnityEngine;

/// <summary>
/// 等待服务器应答时的遮罩，超时后自动关闭
/// </summary>
public class WaitingDialog : MonoBehaviour
{
	public static WaitingDialog Ins;

	void Awake()
	{
		Ins = this;
		gameObject.SetActive(false);
	}

	void Update()
	{
		if (Time.unscaledTime - InterfaceForServer.timeNow > GameData.timeOut)
		{
			InterfaceForServer.SetWaiting(false);
		}
	}
}
