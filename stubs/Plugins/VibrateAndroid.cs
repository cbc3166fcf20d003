// Stand-in for the VibrateAndroid haptics plug-in: Haptic(VibrateTypes) vibrates the phone through the
// Android bridge, asking the game's activity (UnityPlayer.currentActivity) for a one-shot vibration
// ("showVibratorNoDelay") of a length that grows with the kind of feedback.
using UnityEngine;
using jalvoLia;

public static class VibrateAndroid
{
    /// <summary>Vibration length in milliseconds for each kind of feedback the game asks for (light: 20).</summary>
    static long Milliseconds(VibrateTypes type)
    {
        switch (type)
        {
            case VibrateTypes.MediumImpact: return 40;
            case VibrateTypes.HeavyImpact: return 80;
            default: return 20;
        }
    }

    public static void Haptic(VibrateTypes type)
    {
        var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        if (activity == null) return;
        activity.Call<bool>("showVibratorNoDelay", Milliseconds(type));
    }
}
