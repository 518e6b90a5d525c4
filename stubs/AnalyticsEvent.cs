// Stand-in for the analytics service: each event is one Debug.Log line.
using UnityEngine;

public static class AnalyticsEvent {
    public static void LogUnlockGameModeClick(string item, string way) {
        Debug.Log("analytics: UnlockGameModeClick " + item + ", " + way);
    }

    public static void LogUnlockGameModeSuccess(string item, string way) {
        Debug.Log("analytics: UnlockGameModeSuccess " + item + ", " + way);
    }

    public static void LogItemClickEvent(string item) {
        Debug.Log("analytics: ItemClick " + item);
    }

    public static void LogUnlockItemSuccessEvent(string item, string way) {
        Debug.Log("analytics: UnlockItemSuccess " + item + ", " + way);
    }
}
