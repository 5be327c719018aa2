// Plain stand-in for the rewarded-video ad service: no ad is shown, Show calls back as a finished
// video.
using UnityEngine.Events;

public static class RewardedVideoAd
{
    public static void Show(UnityAction onFinished)
    {
        onFinished();
    }
}
