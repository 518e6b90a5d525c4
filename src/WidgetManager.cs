/*
 * Keeps a stack of panels, looked up by WidgetName among the listed widgets. Push shows a widget
 * on top and can hide the one below; Pop hides a widget and shows the new top again. The last
 * WidgetManager to awake becomes the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget {
    public class WidgetManager : MonoBehaviour {
        public static WidgetManager Instance;
        public List<Widget> widgets = new List<Widget>();
        private List<Widget> stack = new List<Widget>();

        public int nowStackSize {
            get { return stack.Count; }
        }

        void Awake() {
            Instance = this;
            // The list is filled from the children, inactive ones included, only when it was left
            // empty.
            if (widgets.Count == 0) {
                widgets.AddRange(GetComponentsInChildren<Widget>(true));
            }
        }

        public Widget GetWidget(WidgetName name) {
            for (int i = 0; i < widgets.Count; i++) {
                if (widgets[i] != null && widgets[i].widgetName == name) {
                    return widgets[i];
                }
            }
            return null;
        }

        public void Push(WidgetName name, bool hidePrevious) {
            Widget widget = GetWidget(name);
            if (widget == null) {
                return;
            }
            // Removing first moves a widget that is already stacked to the top instead of listing
            // it twice. If it was already the top, hidePrevious then hides the widget beneath it:
            // with [A, W], pushing W hides A.
            stack.Remove(widget);
            if (hidePrevious && stack.Count > 0) {
                stack[stack.Count - 1].gameObject.SetActive(false);
            }
            stack.Add(widget);
            widget.gameObject.SetActive(true);
        }

        public void Pop(WidgetName name) {
            Widget widget = GetWidget(name);
            // A widget that is not on the stack is left untouched. A widget that is not the top is
            // still hidden and removed: popping B from [A, B, C] leaves [A, C], and C is set
            // active again.
            if (widget == null || !stack.Remove(widget)) {
                return;
            }
            widget.gameObject.SetActive(false);
            if (stack.Count > 0) {
                stack[stack.Count - 1].gameObject.SetActive(true);
            }
        }
    }
}
