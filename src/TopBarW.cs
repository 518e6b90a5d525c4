/*
 * Top bar buttons that activate the daily and first-purchase windows GarageScene leaves inactive.
 */
using UnityEngine;

public class TopBarW : MonoBehaviour {
    public GameObject dailyWindow;
    public GameObject firstPurchaseWindow;

    public void OnDailyClick() {
        dailyWindow.SetActive(true);
    }

    public void OnFirstPuechaseClick() {
        firstPurchaseWindow.SetActive(true);
    }
}
