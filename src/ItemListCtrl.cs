/*
 * Builds a UI list of item buttons by cloning a hidden template under a container, one clone per
 * data entry, each placed at a fixed step from the template's position. The first CreatList call
 * creates the clones and sets isFreash. Later calls go to FreashData, which reloads the new data
 * into the existing ItemBuyButton components by index. When isScroll is set, the container is
 * resized to hold every entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class ItemListCtrl : MonoBehaviour {

    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();
    Vector2 startpos;
    public Vector2 offectDistance;
    public int NowItemIndex = -1;//己经加载的物品的INDEX数
    public bool isScroll;
    public bool isFreash;
    public ItemType itemType;

    public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();


	// Use this for initialization
	void Start () {
        // The template is hidden so that only the clones show; each clone is activated on its own
        // in CreatList.
        copyobj.SetActive(false);
	
	}


    public enum ItemType
    {
        paint,
        wheel
    }




    //替换成列表
    public void CreatList(List<GDEItemData> datas)
    {
        // Once the list is built, the objects are not rebuilt; the new data is pushed into the
        // existing buttons instead.
        if (isFreash == true)
        {
            FreashData(datas);
            return;
        }
        else
        {
            Debug.Log("创建列表:" + itemType);
        }


        list = new List<GameObject>();
        // The template's anchored position is the layout origin. Clone i sits at startpos + i *
        // offectDistance, so with an offset of (0, -100) the third clone (i = 2) is 200 units
        // below the template.
        startpos = copyobj.GetComponent<RectTransform>().anchoredPosition;
        if (isScroll == true)
        {
            // Height is count × |offectDistance.y| and width is fixed at 140. For example, 5
            // entries with a y step of -100 give a 140 × 500 container.
            plane.sizeDelta = new Vector2(140, datas.Count * Mathf.Abs(offectDistance.y));
            plane.GetComponent<Image>().enabled = false;
        }

        for (int i = 0; i < datas.Count; i++)
        {
            GameObject copy = Instantiate(copyobj);
            copy.transform.SetParent(plane);
            copy.transform.localScale = Vector3.one;
            copy.SetActive(true);
            copy.name = "ItemListInfo_[" + i + "]";
            copy.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(startpos.x + i * offectDistance.x, startpos.y + i * offectDistance.y);

            ItemBuyButton info = copy.GetComponent<ItemBuyButton>();
            list.Add(copy);
            itemlist.Add(info);


            //读取信息
            info.LoadData(datas[i]);
          

        }
        isFreash = true;
    }
    public void FreashData(List<GDEItemData> datas)
    {
        isFreash = true;
        for (int i = 0; i < datas.Count; i++)
        {
            // Precondition: datas must not hold more entries than itemlist, because entries are
            // matched to buttons by index. Buttons beyond datas.Count keep their old data.
            itemlist[i].LoadData(datas[i]);

        }
    }


}
