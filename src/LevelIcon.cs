/*
 * Drives one level button on a level-select screen. The caller sets level, showedLevelNum and
 * starCount, then calls SetLock or SetUnLock. That call sets the lock state, shows the label as
 * text and/or as per-digit sprites, and turns on as many star images as starCount. Clicking an
 * unlocked icon makes level the current level and loads the in-game scene through the loading
 * scene.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// One Image slot per shown digit position, plus a sprite table that is indexed by digit value.
/// </summary>
[System.Serializable]
public class intImageItem
{
    public Image[] placeImage;
    public Sprite[] nums;
}
public class LevelIcon : MonoBehaviour {
    public intImageItem intImage;
    public Text levelText;
    public Image lockimage;
    public Image[] stars;
    public Image star;
    public Sprite lightStar;
    public Sprite darkStar;
 
    public int level;
    public string showedLevelNum;
    public int starCount;
    public bool islock;
    // Use this for initialization
    void Start () {
     
    }
	
	// Update is called once per frame
	void Update () {
	
	
	}

    public void SetLock()
    {
        islock = true;
        lockimage.enabled = true;
        lockimage.gameObject.SetActive(true);
        // A locked icon hides its star group by scaling it to zero rather than deactivating it;
        // SetUnLock restores the scale to 0.6.
        star.transform.localScale = Vector3.zero;
        SetLevelShowNum();
    }

    public void SetUnLock()
    {
        islock = false;
        lockimage.enabled = false;
        lockimage.gameObject.SetActive(false);
        star.transform.localScale = Vector3.one * 0.6f;
        SetLevelShowNum();
        // Stars from index starCount onward are turned off. For example, starCount 2 with 3 star
        // images shows only the first two.
        for (int i = 0; i < stars.Length; i++)
        {
            if (i < starCount) stars[i].gameObject.SetActive(true);
            else stars[i].gameObject.SetActive(false);
        }
    }

    private void SetLevelShowNum()
    {
        if (levelText != null)
        {
            levelText.enabled = true;
            levelText.text = showedLevelNum;
        }
        if (intImage.placeImage.Length> 0)
        {
            // Each character is parsed as one digit and selects nums[digit], so "12" shows nums[1]
            // in slot 0 and nums[2] in slot 1, and later slots are hidden. int.Parse throws on any
            // non-digit character.
            int showCount = showedLevelNum.Length;
            for (int i = 0; i < intImage.placeImage.Length; i++)
            {
                if (i < showCount)
                {

                    intImage.placeImage[i].gameObject.SetActive(true);
                    int v = int.Parse(showedLevelNum.Substring(i,1));
                    intImage.placeImage[i].sprite = intImage.nums[v];
                }
                else
                {
                    intImage.placeImage[i].gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnClick()
    {
        if (!islock)
        {
            // Assigning nowlevel also reloads Main's cached current and next level records.
            Main.Sington().nowlevel = level;
            Loading.LoadScene("ingame", "Loading");
        }
    }
    public void onNext()
    {

    }
}
