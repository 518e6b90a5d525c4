/*
 * Holds a page count and current page, with no behaviour here.
 */
using UnityEngine;

public class PageSelect : MonoBehaviour {
    public int maxPage;
    public int nowPage;
}
