/*
 * Clones item count times under parent, naming the copies with item's name plus 1, 2 and so on,
 * and activates each; a count of zero or less returns an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelListMaker : MonoBehaviour {
	public GameObject item;
	public Transform parent;

	public List<GameObject> MakeList(int count)
	{
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			GameObject go = Instantiate(item);
			go.name = item.name + (i + 1);
			go.transform.SetParent(parent, false);
			go.SetActive(true);
			list.Add(go);
		}
		return list;
	}
}
