/*
 * Sells the first-purchase pack once: billing starts only while the FirstPurchaseDone preference
 * is zero, and a successful purchase sets it to one and grants the reward through the garage when
 * one exists. Awake publishes the latest instance.
 */
using UnityEngine;

public class FirstPurchaseSingleton : SDKComponent {
    public static FirstPurchaseSingleton instance;
    public string purchaseId = "first_purchase_0.99";

    void Awake() {
        instance = this;
    }

    public bool CheckButtonState() {
        return PlayerPrefs.GetInt("FirstPurchaseDone", 0) == 0;
    }

    public void Buy() {
        if (CheckButtonState()) {
            SDKManager.Instance().BillItem(this, purchaseId);
        }
    }

    public override void BuySucceeded() {
        PlayerPrefs.SetInt("FirstPurchaseDone", 1);
        if (Garage.single != null) {
            Garage.single.firstPurchaseReward();
        }
    }
}
