// Stand-in for the NVUnitySDK ads/billing SDK: no store, no ads; a purchase or reward ad succeeds only when a test sets SDKManager.succeed.
using UnityEngine;

namespace NVUnitySDK {
    internal static class SDKInfo { }
}

public class SDKComponent : MonoBehaviour {
    public virtual void BuySucceeded() { }

    public virtual void OnRewardAdCompleted() { }
}

public class SDKManager {
    public enum InterstitialAdsType { InterstitialHouseAd }

    public static bool succeed;
    static SDKManager instance = new SDKManager();

    public static SDKManager Instance() {
        return instance;
    }

    internal static void ResetStandIn() {
        succeed = false;
    }

    public void ShowInterstitialAds(InterstitialAdsType type) {
        Debug.Log("interstitial ad: " + type);
    }

    public void WatchRewardAd(SDKComponent caller) {
        if (succeed) {
            caller.OnRewardAdCompleted();
        } else {
            Debug.Log("reward ad: not completed");
        }
    }

    public void BillItem(SDKComponent caller, string id) {
        if (succeed) {
            caller.BuySucceeded();
        } else {
            Debug.Log("purchase " + id + ": not paid");
        }
    }
}
