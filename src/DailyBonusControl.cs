/*
 * Returns true on the first call of each local day and false after, by storing today's date under
 * DailyBonusDay; the check itself records the day.
 */
using System;
using UnityEngine;

public class DailyBonusControl : MonoBehaviour {
    public static bool TodayIsFirstEnterGame() {
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("DailyBonusDay", "") == today) {
            return false;
        }
        PlayerPrefs.SetString("DailyBonusDay", today);
        return true;
    }
}
