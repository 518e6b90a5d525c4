/*
 * Shows the wheel model for an item among this object's children: the child named wheelHeadName
 * plus the item's resouce is activated and every other deactivated. With wheelHeadName Front and
 * resouce A, a missing FrontA child is loaded from Resources at Wheel/FrontA, named and parented
 * here.
 */
using UnityEngine;
using GameDataEditor;

public class PartyBusWheelChanger : MonoBehaviour
{
    public GDEItemData wheelData;
    public string wheelHeadName;

    private static string wheelResourcePath = "Wheel/{0}";

    public void UpdateWheel(GDEItemData item)
    {
        wheelData = item;
        UpdateWheelItem();
    }

    public void UpdateWheelItem()
    {
        if (wheelData == null)
            return;
        string itemName = wheelHeadName + wheelData.resouce;
        bool found = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            child.SetActive(child.name == itemName);
            if (child.name == itemName)
                found = true;
        }
        if (!found)
        {
            GameObject wheel = (GameObject)Instantiate(Resources.Load(string.Format(wheelResourcePath, itemName)));
            wheel.name = itemName;
            wheel.transform.SetParent(transform, false);
        }
    }
}
