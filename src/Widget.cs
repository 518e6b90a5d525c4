/*
 * Tags a panel object with a WidgetName so that WidgetManager can find it.
 */
using UnityEngine;

namespace milaTor.Widget {
    public enum WidgetName {
        StuntPanel,
        ShopPanle,
    }

    public class Widget : MonoBehaviour {
        public WidgetName widgetName;
    }
}
