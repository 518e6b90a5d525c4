/*
 * Keeps a static registry of every UITween that has awoken, so callers can act on all instances
 * that share a tweenName at once. Showing or hiding passes each match's ToggleItem list to
 * ToggleItem.Toggle, and setting the target calls FreshItem(true) on each non-null item.
 */
using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget {
    public class UITween : MonoBehaviour {
        private static List<UITween> tweens = new List<UITween>();
        public string tweenName;
        public List<ToggleItem> items = new List<ToggleItem>();

        void Awake() {
            tweens.Add(this);
        }

        public static void ShowTween(string name) {
            Toggle(name, true);
        }

        public static void HideTween(string name) {
            Toggle(name, false);
        }

        public static void SetTweenTarget(string name) {
            List<UITween> found = Find(name);
            for (int i = 0; i < found.Count; i++) {
                for (int j = 0; j < found[i].items.Count; j++) {
                    if (found[i].items[j] != null) {
                        found[i].items[j].FreshItem(true);
                    }
                }
            }
        }

        private static void Toggle(string name, bool flag) {
            List<UITween> found = Find(name);
            for (int i = 0; i < found.Count; i++) {
                ToggleItem.Toggle(found[i].items, flag);
            }
        }

        /// <summary>
        /// Walks backward so that RemoveAt does not skip the next entry. Destroyed components
        /// compare equal to null and are pruned here, the only place the registry shrinks. Matches
        /// come back in reverse registration order. A name with no match gives an empty list, so
        /// the callers do nothing.
        /// </summary>
        private static List<UITween> Find(string name) {
            List<UITween> found = new List<UITween>();
            for (int i = tweens.Count - 1; i >= 0; i--) {
                if (tweens[i] == null) {
                    tweens.RemoveAt(i);
                } else if (tweens[i].tweenName == name) {
                    found.Add(tweens[i]);
                }
            }
            return found;
        }
    }
}

/// <summary>
/// This empty subclass sits in the global namespace and registers through the inherited Awake, just
/// like the base class.
/// </summary>
public class UITween : milaTor.Widget.UITween {}
