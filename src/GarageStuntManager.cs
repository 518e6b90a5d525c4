/*
 * A widget holding one object reference; GarageScene creates it as StuntPanel.
 */
using UnityEngine;

public class GarageStuntManager : milaTor.Widget.Widget {
    public GameObject newStuntUnlock;
}
