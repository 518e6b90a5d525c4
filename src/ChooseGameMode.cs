/*
 * Drives a game-mode picker: four grid buttons each select a mode, a content panel shows whether
 * that mode is unlocked, and play, ad and purchase buttons act on the selected mode. Start fills
 * the grid first, then picks an initial selection, then hooks up the action buttons. The selection
 * has to come after the grid, because SelectMode indexes the checkmark list that the grid setup
 * fills. The chosen index lives in chooseModeId, which play, purchase and unlock handling all
 * read. Unlock flags live in Main's user data, shared by ModeUnlocked and UnlockSuccess.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChooseGameMode : SDKComponent
{
    [SerializeField]
    private GameObject gameModeObj;
    [SerializeField]
    private Transform toggleGridTrans;
    [SerializeField]
    private GameObject togglePrefabObj;
    [SerializeField]
    private GameObject modeContentObj;
    [SerializeField]
    private Button playBtn;
    [SerializeField]
    private Button watchAdBtn;
    [SerializeField]
    private Button purchaseBtn;
    private List<GameObject> toggleCheckmarkObj = new List<GameObject>();
    /// <summary>
    /// Toggle labels with line breaks for the grid; modeName1 holds the same names on one line for
    /// the content panel texts.
    /// </summary>
    private string[] modeName = new string[] { "ATV \nChallenge", "ATV \nCareer", "Motor \nChallenge","Motor \nCareer" };
    private string[] modeName1 = new string[] { "ATV Challenge", "ATV Career", "Motor Challenge", "Motor Career" };
    /// <summary>
    /// Store product ids for modes 0 to 2, looked up by chooseModeId in UnLockModeByPurchase.
    /// </summary>
    private string[] purchasableId = new string[] { "8atvchallenge_1.99", "8atvcareer_1.99", "8motochallenge_1.99" };
    private int chooseModeId = 0;

    // Use this for initialization
    void Start ()
    {
        InitToggle();
        InitToggleCheckMark();
        InitUIEvent();
    }

    private void InitToggle()
    {
        toggleCheckmarkObj.Clear();
        // Expects at least four children under toggleGridTrans, each with a Button component and
        // "Text" and "CheckMark" children; child i becomes mode i.
        for (int i = 0; i < 4; i++)
        {
            GameObject toggle = toggleGridTrans.GetChild(i).gameObject;
            toggle.transform.Find("Text").GetComponent<Text>().text = modeName[i];
            toggle.transform.Find("Text").GetComponent<Text>().fontSize = 18;
            GameObject checkmark = toggle.transform.Find("CheckMark").gameObject;
            toggleCheckmarkObj.Add(checkmark);

            // A per-iteration copy: the lambda would otherwise capture the single loop variable,
            // and every button would call SelectMode(4) once the loop ends.
            int index = i;
            toggle.GetComponent<Button>().onClick.AddListener(() => { SelectMode(index); });
        }
    }

    private void InitToggleCheckMark()
    {
        // Selects the first locked mode. Mode 3 always counts as unlocked, so the loop reaches i
        // == 3 only when modes 0 to 2 are all unlocked, and then mode 0 is chosen. Example: 0
        // unlocked and 1 locked selects 1 and stops.
        for (int i = 0; i < 4; i++)
        {
            if(!ModeUnlocked(i))
            {
                SelectMode(i);
                break;
            }
            else if(i == 3)
            {
                SelectMode(0);
            }
        }
    }

    private void InitUIEvent()
    {
        playBtn.onClick.AddListener(OnPlayBtnClick);
        watchAdBtn.onClick.AddListener(UnLockModeByWatchAd);
        purchaseBtn.onClick.AddListener(UnLockModeByPurchase);
    }

    private void OnPlayBtnClick()
    {
        Main.Sington().GetUserData().currentModeId = chooseModeId;
        Main.Sington().GetUserData().isAtvMode = Main.Sington().GetUserData().currentModeId == (int)GameModeType.AtvChallengeMode || Main.Sington().GetUserData().currentModeId == (int)GameModeType.AtvMode;
        // When the "FristTime" key is unset (default 0), the first play sets it to 1 and loads
        // "ingame" at level 1; every later play loads "Garage".
        if (PlayerPrefs.GetInt("FristTime",0) == 0)
        {
            PlayerPrefs.SetInt("FristTime", 1);
            Main.Sington().nowlevel = 1;
            Loading.LoadScene("ingame", "Loading");
        }
        else
        {
            Loading.LoadScene("Garage", "Loading");
        }
    }

    private void UnLockModeByWatchAd()
    {
        // Only starts the ad and logs the click; the unlock itself is applied in
        // OnRewardAdCompleted.
        SDKManager.Instance().WatchRewardAd(this);
        AnalyticsEvent.LogUnlockGameModeClick("UnlockGameMode", "ByWatch Ad");
    }

    private void UnLockModeByPurchase()
    {
        print("purchasableId:" + purchasableId[chooseModeId]);
        SDKManager.Instance().BillItem(this, purchasableId[chooseModeId]);
        AnalyticsEvent.LogUnlockGameModeClick("UnlockGameMode", "ByDollar");
    }

    public override void BuySucceeded()
    {
        UnlockSuccess();
        AnalyticsEvent.LogUnlockGameModeSuccess("UnlockGameMode", "ByDollar");
    }

    public override void OnRewardAdCompleted()
    {
        UnlockSuccess();
        AnalyticsEvent.LogUnlockGameModeSuccess("UnlockGameMode", "ByWatch Ad");
    }

    /// <summary>
    /// Sets the unlock flag of whichever mode is selected when the callback runs, then refreshes
    /// the panel; mode 3 has no flag and falls to default.
    /// </summary>
    private void UnlockSuccess()
    {
        switch (chooseModeId)
        {
            case 0:
                Main.Sington().GetUserData().isAtvChallengeModeUnlock = true;
                break;
            case 1:
                Main.Sington().GetUserData().isAtvModeUnlock = true;
                break;
            case 2:
                Main.Sington().GetUserData().isMotorBikeChallengeModeUnlock = true;
                break;
            default:
                break;
        }
        ShowModeContent(chooseModeId);
    }

    /// <summary>
    /// Hides all four checkmarks, shows the chosen one and records the selection. It also logs an
    /// analytics click, including for the automatic pick made at Start.
    /// </summary>
    public void SelectMode(int index)
    {
        for (int i = 0; i < 4; i++)
        {
            toggleCheckmarkObj[i].SetActive(false);
        }
        toggleCheckmarkObj[index].SetActive(true);
        chooseModeId = index;
        ShowModeContent(index);
        AnalyticsEvent.LogItemClickEvent("GameMode");
    }

    /// <summary>
    /// Mode 3 and any out-of-range index report unlocked; modes 0 to 2 read their flags from the
    /// user data.
    /// </summary>
    private bool ModeUnlocked(int index)
    {
        bool isUnlocked = false;
        switch (index)
        {
            case 0:
                isUnlocked = Main.Sington().GetUserData().isAtvChallengeModeUnlock;
                break;
            case 1:
                isUnlocked = Main.Sington().GetUserData().isAtvModeUnlock;
                break;
            case 2:
                isUnlocked = Main.Sington().GetUserData().isMotorBikeChallengeModeUnlock;
                break;
            case 3:
                isUnlocked = true;
                break;
            default:
                isUnlocked = true;
                break;
        }
        return isUnlocked;
    }

    /// <summary>
    /// Fills both the "UnLocked" and "Lock" texts, then shows exactly one of the two panels.
    /// Example: index 1 while locked shows "Unlock ATV Career Mode Now?".
    /// </summary>
    private void ShowModeContent(int index)
    {
        bool isUnlocked = ModeUnlocked(index);
        modeContentObj.transform.Find("UnLocked/Text").GetComponent<Text>().text = string.Format("{0} Mode Unlocked", modeName1[index]);
        modeContentObj.transform.Find("UnLocked").gameObject.SetActive(isUnlocked);
        modeContentObj.transform.Find("Lock/Text").GetComponent<Text>().text = string.Format("Unlock {0} Mode Now?", modeName1[index]);
        modeContentObj.transform.Find("Lock").gameObject.SetActive(!isUnlocked);
    }

    public void OnSelectGameModeClick()
    {
        gameModeObj.SetActive(true);
    }

    public void OnCloseModeClick()
    {
        gameModeObj.SetActive(false);
        AnalyticsEvent.LogItemClickEvent("close select mode");
    }
}
