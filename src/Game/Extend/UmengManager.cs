/*
 * Keeps a persistent object that starts Umeng analytics once, enables updates on any network and
 * turns on push. It then forwards app pause, resume and quit to the analytics session.
 */
using UnityEngine;
using Umeng;

public class UmengManager : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        NGUITools.SetLayer(transform.gameObject, LayerMask.NameToLayer("MENU"));
        Analytics.onResume();

        Analytics.SetUpdateOnlyWifi(false);
        Analytics.SetUpdateCheckConfig(false);
        Analytics.ForceUpdate();

        Analytics.PushEnable();
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) Analytics.onPause();
        else Analytics.onResume();
    }

    private void OnApplicationQuit()
    {
        Analytics.onKillProcess();
    }
}
