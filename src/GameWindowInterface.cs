/*
 * Opens the shop by pushing its widget onto the current WidgetManager with hidePrevious passed on;
 * with no manager instance nothing happens.
 */
using UnityEngine;
using milaTor.Widget;

public enum GameWindow {
    Shop,
}

public class GameWindowInterface : MonoBehaviour {
    public static void OpenWindow(GameWindow window, bool hidePrevious) {
        if (window == GameWindow.Shop && WidgetManager.Instance != null) {
            WidgetManager.Instance.Push(WidgetName.ShopPanle, hidePrevious);
        }
    }
}
