/*
 * Draws page-indicator dots for a PageSelect. Shortly after start it creates one Image per
 * selector.maxPage under this object and lays them out at a fixed step. Every frame it gives the
 * dot at selector.nowPage the chosen sprite and all others the plain one.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour {

    public Sprite noChoosePoint;
    public Sprite choosePoint;
    public float xDistance=10;
    public float yDistance;
    public List<Image> points = new List<Image>();
    public Vector2 positionOffset;
    public PageSelect selector;
    public bool freashPositionInRuntime; 

	// Use this for initialization
	void Start () {
        points.Clear();
        // Creation runs 0.1 s after Start. Until then points is empty and FreashPoint returns
        // early.
        Invoke("Creat", 0.1f);
	}
    public void Creat()
    {
        // Destroys the dot objects still listed from an earlier build.
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }
        }
        for (int i = 0; i < selector.maxPage; i++)
        {
            GameObject pMark = new GameObject();
            // Starts at zero size; SetNativeSize in FreashPoint later sizes each dot from its
            // sprite.
            pMark.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;
            pMark.name = "point" + i;
            pMark.transform.SetParent(transform);
            pMark.transform.localScale = Vector3.one;
            points.Add(pMark.GetComponent<Image>());
        }
        FreashPosition();
    }
    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i ++)
        {
            // Dot i sits at positionOffset + (i * xDistance, i * yDistance). With xDistance 10,
            // three dots land at x = 0, 10 and 20.
            points[i].GetComponent<RectTransform>().anchoredPosition =
                new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
 
    }
    void FreashPoint()
    {
        if (points.Count == 0)
            return;
        for (int i = 0; i < points.Count;i ++)
        {
            points[i].sprite= noChoosePoint;
            points[i].SetNativeSize();
        }
        // Precondition: selector.nowPage must lie in 0..points.Count - 1.
        points[selector.nowPage].sprite = choosePoint;
        points[selector.nowPage].SetNativeSize();    
    }
	// Update is called once per frame
	void Update () {
        // The layout is recomputed every frame only when this flag is set; otherwise it is set
        // once in Creat.
        if(freashPositionInRuntime)
            FreashPosition();

        FreashPoint();
	}
}
