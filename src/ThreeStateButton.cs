/*
 * Marks a tab as chosen by activating its Chosen object; a tab without one, or a null list entry,
 * is skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThreeStateButton : MonoBehaviour {
    public Button _button;
    public GameObject chosen;

    public void SetChoosed(bool flag) {
        if (chosen != null) {
            chosen.SetActive(flag);
        }
    }

    public static void SetChoosed(List<ThreeStateButton> list, bool flag) {
        for (int i = 0; i < list.Count; i++) {
            if (list[i] != null) {
                list[i].SetChoosed(flag);
            }
        }
    }
}
