/*
 * Keeps its GameObject across scene loads and forwards the app's pause, resume and quit to
 * Umeng.Analytics, logging pause and resume.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.transform.gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Debug.Log("Umeng:----onPause");
            Umeng.Analytics.onPause();
        }
        else
        {
            Debug.Log("Umeng:----onResume");
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
