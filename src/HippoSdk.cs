/*
 * Static bridge to the Java HippoSdk class. init passes the current Unity activity along with the
 * key, secret and channel string. debugMode sets a static logging flag on the Java console class.
 */
using UnityEngine;

/// <summary>
/// SDK初始化
/// </summary>
public class HippoSdk
{

    private static AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    private static AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    private static AndroidJavaClass hipposdk = new AndroidJavaClass("com.jaguar.ads.HippoSdk");

    /// <summary>
    /// Meant as the appchannel argument of init; these fields are not readonly, so code can
    /// reassign them.
    /// </summary>
    public static string CHANNEL_9APPS = "9apps";
    public static string CHANNEL_GOOGLEPLAY = "gp";

    public static void init(string appkey, string appsecret, string appchannel)
    {
        hipposdk.CallStatic("init", currentActivity, appkey, appsecret, appchannel);
    }

    public static void debugMode()
    {
        AndroidJavaClass console = new AndroidJavaClass("com.jaguar.debug.Console");
        console.SetStatic<bool>("LOG_FLAG", true);
    }

}
