/*
 * Shows and hides the level panel; Awake publishes the latest instance, and Hide also sends
 * UITweenBack through MessageCenter to every registered handler.
 */
using UnityEngine;

public class LevelAndScenePanelControl : MonoBehaviour {
    public static LevelAndScenePanelControl instance;
    public GameObject panel;

    void Awake() {
        instance = this;
    }

    public void Show() {
        panel.SetActive(true);
    }

    public void Hide() {
        panel.SetActive(false);
        MessageCenter.SendMessage("UITweenBack", null);
    }
}
