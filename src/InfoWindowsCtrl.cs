/*
 * Builds a root-level InfoWindow with the given text and a Yes button, plus No unless onlyYes is
 * set. A button destroys the window and sends the named method to the target, whether or not it
 * has a receiver, and sends nothing for a null target or an empty method name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class InfoWindowsCtrl : MonoBehaviour {
    public GameObject target;
    public string yesMethod;
    public string noMethod;

    public static void AddInfo(GameObject target, string text, string yesMethod, bool onlyYes = false, string noMethod = null) {
        GameObject window = new GameObject("InfoWindow");
        window.AddComponent<Text>().text = text;
        InfoWindowsCtrl ctrl = window.AddComponent<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.yesMethod = yesMethod;
        ctrl.noMethod = noMethod;
        AddButton(window, "Yes", ctrl.Yes);
        if (!onlyYes) {
            AddButton(window, "No", ctrl.No);
        }
    }

    /// <summary>
    /// Returns the child so callers can add more to it.
    /// </summary>
    public static GameObject AddButton(GameObject window, string name, UnityAction action) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(window.transform, false);
        go.AddComponent<Button>().onClick.AddListener(action);
        return go;
    }

    public static void Send(GameObject target, string method) {
        if (target != null && !string.IsNullOrEmpty(method)) {
            target.SendMessage(method, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void Yes() {
        Destroy(gameObject);
        Send(target, yesMethod);
    }

    public void No() {
        Destroy(gameObject);
        Send(target, noMethod);
    }
}
