/*
 * Moves one property of a transform, chosen by itemType, toward a show or hide value at constant
 * speed. Toggle sets inShowing and takes one step, Update keeps stepping every frame, and nowValue
 * reads and writes the chosen property. Static helpers toggle many items at once and skip null
 * items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ToggleItem : MonoBehaviour {
    private RectTransform _tweenItemRectRoot;
    /// <summary>
    /// Cached on first use; it stays null when tweenItemRoot is not a RectTransform, so
    /// AnchoredPosition3D needs a RectTransform root.
    /// </summary>
    public RectTransform tweenItemRectRoot {
        get {
            if (_tweenItemRectRoot == null && tweenItemRoot != null) {
                _tweenItemRectRoot = (tweenItemRoot as RectTransform);
            }
            return _tweenItemRectRoot;
        }
    }
    public Transform tweenItemRoot;
    public ToggleItem.ItemType itemType;
    public Vector3 showValue;
    public Vector3 hideValue;
    public float showSpeed = 500;
    public float hideSpeed;
    public bool inShowing;
    private Vector3 _cacheValue;

    public Vector3 targetValue {
        get {
            return inShowing == true ? showValue : hideValue;
        }
    }

    public float targetSpeed {
        get {
            // A hideSpeed of zero or less makes hiding use showSpeed too. Example: showSpeed 500
            // and hideSpeed 0 move at 500 both ways.
            return (inShowing == true || hideSpeed <= 0) ? showSpeed : hideSpeed;
        }
    }
    public Vector3 nowValue {
        get {
            if (tweenItemRoot == null) {
                _cacheValue = Vector3.zero;
                return _cacheValue;
            }

            if (itemType == ItemType.AnchoredPosition3D) {
                _cacheValue = tweenItemRectRoot.anchoredPosition3D;
            } else if (itemType == ItemType.Position) {
                _cacheValue = tweenItemRoot.position;
            } else if (itemType == ItemType.EulerAngle) {
                // In play mode a rotation is read from the transform only while the cache is zero,
                // and after that the last written value is reused. This matters because
                // eulerAngles come back in 0 to 360 form, so a target such as -90 would otherwise
                // be approached from 270.
                if (!Application.isPlaying || _cacheValue == Vector3.zero) {
                    _cacheValue = tweenItemRoot.rotation.eulerAngles;
                }
            } else if (itemType == ItemType.LocalPosition) {
                _cacheValue = tweenItemRoot.localPosition;
            } else if (itemType == ItemType.LocalEulerAngle) {
                if (!Application.isPlaying || _cacheValue == Vector3.zero) {
                    _cacheValue = tweenItemRoot.localRotation.eulerAngles;
                }
            } else if (itemType == ItemType.LocalScale) {
                _cacheValue = tweenItemRoot.localScale;
            } else {
                _cacheValue = Vector3.zero;
                Debug.Log("Unknow Type");
            }
            return _cacheValue;
        }
        set {
            if (tweenItemRoot == null) {
                return;
            }
            // The cache is set before the write, so the next rotation read returns exactly this
            // value.
            _cacheValue = value;
            if (itemType == ItemType.AnchoredPosition3D) {
                tweenItemRectRoot.anchoredPosition3D = value;
            } else if (itemType == ItemType.Position) {
                tweenItemRoot.position = value;
            } else if (itemType == ItemType.EulerAngle) {
                tweenItemRoot.rotation = Quaternion.Euler(value);
            } else if (itemType == ItemType.LocalPosition) {
                tweenItemRoot.localPosition = value;
            } else if (itemType == ItemType.LocalEulerAngle) {
                tweenItemRoot.localRotation = Quaternion.Euler(value);
            } else if (itemType == ItemType.LocalScale) {
                tweenItemRoot.localScale = value;
            } else {
                Debug.Log("Unknow Type", gameObject);
            }
        }
    }

    public void Reset() {
        tweenItemRoot = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Steps every frame: a Toggle call only sets the direction, and the movement carries on
        // from here.
        FreshItem();
    }

    public void ToggleInverse() {
        ToggleInverse(false);
    }

    public void ToggleInverse(bool withoutTween) {
        Toggle(!inShowing, withoutTween);
    }

    public void Toggle(bool flag) {
        Toggle(flag, false);
    }

    public void Toggle(bool flag, bool withoutTween) {
        inShowing = flag;
        FreshItem(withoutTween);
    }

    /// <summary>
    /// MoveTowards limits each step to targetSpeed times the unscaled frame time, so the tween runs
    /// even with timeScale at 0. Example: speed 500 at 0.02 s moves 10 units a frame, so 300 units
    /// take 30 frames.
    /// </summary>
    public void FreshItem(bool withoutTween = false) {
        if (!withoutTween) {
            nowValue = Vector3.MoveTowards(nowValue, targetValue, targetSpeed * Time.unscaledDeltaTime);
        } else {
            nowValue = targetValue;
        }
    }

    /// <summary>
    /// Records the current pose as the show value; GetHideValue does the same for the hide value.
    /// </summary>
    public void GetShowValue() {
        showValue = nowValue;
    }

    public void SetToShowValue() {
        Toggle(true, true);
    }

    public void GetHideValue() {
        hideValue = nowValue;
    }

    public void SetToHideValue() {
        Toggle(false, true);
    }

    public enum ItemType {
        AnchoredPosition3D,
        Position,
        EulerAngle,
        LocalPosition,
        LocalEulerAngle,
        LocalScale,
    }

    public static void Toggle(List<ToggleItem> list, bool flag, bool withoutTween = false) {
        if (list == null || list.Count == 0) {
            return;
        }
        Toggle(list.ToArray(), flag, withoutTween);
    }

    /// <summary>
    /// Unlike the list overload, this one needs a non-null array; null elements are skipped.
    /// </summary>
    public static void Toggle(ToggleItem[] list, bool flag, bool withoutTween = false) {
        for (int i = 0; i < list.Length; i++) {
            ToggleItem item = list[i];
            ToggleItemState(item, flag, withoutTween);
        }
    }

    public static void ToggleItemState(ToggleItem item, bool flag, bool withoutTween = false) {
        if (item != null) {
            item.Toggle(flag, withoutTween);
        }
    }

    /// <summary>
    /// Returns true when the item is within epsilonValue of its current target, and false for a
    /// null item.
    /// </summary>
    public static bool InActioning(ToggleItem item, float epsilonValue = 0.001f) {
        if (item == null) {
            return false;
        }

        return (item.nowValue - item.targetValue).magnitude < epsilonValue;
    }
}
