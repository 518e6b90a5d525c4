/*
 * Fills bars either all to value over max, clamped to 0..1 and zero when max is not positive, or
 * as a level count: level 3 over five bars fills 1, 1, 1, 0, 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropertyDisplayer : MonoBehaviour {
    public Image bar;

    public static void Fill(PropertyDisplayer[] displayers, float value, float max) {
        for (int i = 0; i < displayers.Length; i++) {
            displayers[i].bar.fillAmount = max > 0 ? Mathf.Clamp01(value / max) : 0;
        }
    }

    public static void Fill(PropertyDisplayer[] displayers, int level) {
        for (int i = 0; i < displayers.Length; i++) {
            displayers[i].bar.fillAmount = i < level ? 1 : 0;
        }
    }
}
