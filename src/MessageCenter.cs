/*
 * Dispatches named messages to handlers in order of registration; an unknown name does nothing.
 */
using System;
using System.Collections.Generic;

public static class MessageCenter {
    private static Dictionary<string, List<Action<object>>> handles = new Dictionary<string, List<Action<object>>>();

    public static void RegisterMessageHandle(string name, Action<object> handle) {
        List<Action<object>> list;
        if (!handles.TryGetValue(name, out list)) {
            list = new List<Action<object>>();
            handles[name] = list;
        }
        list.Add(handle);
    }

    public static void SendMessage(string name, object data) {
        List<Action<object>> list;
        if (!handles.TryGetValue(name, out list)) {
            return;
        }
        // Dispatch runs over a copy so handlers may register more during it; a handler whose
        // target is a destroyed Unity object is dropped instead of called, while static handlers
        // with no target always run.
        Action<object>[] copy = list.ToArray();
        for (int i = 0; i < copy.Length; i++) {
            UnityEngine.Object owner = copy[i].Target as UnityEngine.Object;
            if (copy[i].Target is UnityEngine.Object && owner == null) {
                list.Remove(copy[i]);
            } else {
                copy[i](data);
            }
        }
    }
}
