// Stand-in for NotificationCenter (Unity wiki script): named notifications sent to observers with SendMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter {
    public class Notification {
        public Component sender;
        public Hashtable data;
    }

    public static NotificationCenter DefaultCenter = new NotificationCenter();
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    internal static void ResetStandIn() {
        DefaultCenter = new NotificationCenter();
    }

    public void AddObserver(Component observer, string name) {
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<Component>();
        foreach (Component c in list) {
            // A second component on the same GameObject is not added; the wiki script skips only
            // an observer that is already in the list.
            if (c != null && c.gameObject == observer.gameObject) return;
        }
        list.Add(observer);
    }

    public void PostNotification(Component sender, string name, Hashtable data = null) {
        List<Component> list;
        if (!observers.TryGetValue(name, out list)) return;
        list.RemoveAll(c => c == null);
        Notification note = new Notification();
        note.sender = sender;
        note.data = data;
        foreach (Component c in list.ToArray()) {
            if (c != null && !c.gameObject.isAsset) c.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
        }
    }
}
