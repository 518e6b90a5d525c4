/*
 * Builds one popup that offers to pay coins or watch a rewarded ad, and reports the choice by
 * sending a named method to a target object through InfoWindowsCtrl.Send. A static field holds the
 * open popup, so opening a new one closes the old one first. Both Pay and a completed ad close the
 * popup before sending.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchAdToUnlockItem : SDKComponent {
    private static WatchAdToUnlockItem current;
    public GameObject target;
    public string buyMethod;
    public string watchOkMethod;

    public static void AddInfo(GameObject target, string text, string coin, string buyMethod, string watchOkMethod) {
        CloseInfo();
        GameObject window = new GameObject("WatchAdToUnlockItem");
        window.AddComponent<Text>().text = text;
        current = window.AddComponent<WatchAdToUnlockItem>();
        current.target = target;
        current.buyMethod = buyMethod;
        current.watchOkMethod = watchOkMethod;
        // The Pay button also gets a Text that shows the coin string.
        InfoWindowsCtrl.AddButton(window, "Pay", current.Pay).AddComponent<Text>().text = coin;
        InfoWindowsCtrl.AddButton(window, "Watch", current.Watch);
        InfoWindowsCtrl.AddButton(window, "Close", current.Close);
    }

    public static void CloseInfo() {
        if (current != null) {
            current.Close();
        }
    }

    /// <summary>
    /// Clears the static slot only when this popup is the current one, so closing an older popup
    /// does not lose track of a newer one.
    /// </summary>
    public void Close() {
        if (current == this) {
            current = null;
        }
        Destroy(gameObject);
    }

    public void Pay() {
        Close();
        InfoWindowsCtrl.Send(target, buyMethod);
    }

    public void Watch() {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted() {
        Close();
        InfoWindowsCtrl.Send(target, watchOkMethod);
    }
}
