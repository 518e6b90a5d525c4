/*
 * Shows the child object named after an item's unlock type, and runs a stored callback when a
 * rewarded ad finishes, logging the unlock with the analytics action set beforehand.
 */
using System;
using UnityEngine;
using GameDataEditor;

public class UnlockTypePanel : SDKComponent {
    public string analyticsAction;
    private Action onUnlocked;

    public void SetUnlockAnalyticsAction(string action) {
        analyticsAction = action;
    }

    public void SetUnlockType(GDEUnLockItemData item, Action unlocked) {
        onUnlocked = unlocked;
        SetUnlockType(item.unlockType.Key);
    }

    /// <summary>
    /// Activates the child whose name equals typeKey and deactivates all the others; if no child
    /// has that name, every child ends up hidden.
    /// </summary>
    public void SetUnlockType(string typeKey) {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child = transform.GetChild(i).gameObject;
            ToggleOjectActive(child, child.name == typeKey);
        }
    }

    public void WatchAd() {
        SDKManager.Instance().WatchRewardAd(this);
    }

    /// <summary>
    /// The callback is the one from the last SetUnlockType(item, ...) call; the string overload
    /// leaves it unchanged.
    /// </summary>
    public override void OnRewardAdCompleted() {
        AnalyticsEvent.LogUnlockItemSuccessEvent(analyticsAction, "ByWatch Ad");
        if (onUnlocked != null) {
            onUnlocked();
        }
    }

    /// <summary>
    /// Ignores a null object and skips SetActive when the state already matches.
    /// </summary>
    public static void ToggleOjectActive(GameObject go, bool flag) {
        if (go != null && go.activeSelf != flag) {
            go.SetActive(flag);
        }
    }

    public static string GetIconPath(GDEItemData item) {
        return "Icon/" + item.resouce;
    }
}
