/*
 * Drives a garage screen where the player browses vehicles and picks paints, wheels and upgrades.
 * Awake keeps only the cars allowed in the current game mode and instantiates one show model per
 * car under busSpace. cars and carShows are filled in the same order, so nowCar indexes both.
 * Start wires the scrollers, tab buttons and notifications. Almost every action ends in
 * FreashPage, which rereads cars[nowCar] to redraw prices, stat bars, the lock overlay and the
 * visible model. Paint and wheel picks arrive as ChangeColor or ChangeWheel notifications, and
 * CheckCarSurface puts any locked preview back to the last unlocked choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using DarkTonic.MasterAudio;


using DG.Tweening;


public class Garage : SDKComponent
{
    #region FirstCar
    /// <summary>
    /// When true, settling on a car in the buy scroller clears its new-car flag whether or not the
    /// car is unlocked.
    /// </summary>
    public bool clearNewCarFlagInClick = true;
    /// <summary>
    /// Only consulted when clearNewCarFlagInClick is false; then the flag clears just for unlocked
    /// cars.
    /// </summary>
    public bool clearNewCarFlagInUnlock = true;
    #endregion

    /// <summary>
    /// Position in cars and carShows, not a data key; Main.Sington().nowcar holds the key form,
    /// written back in Play.
    /// </summary>
    public int nowCar;
    public List<GameDataEditor.GDECarData> cars = new List<GameDataEditor.GDECarData>();
    public List<GameObject> carShows = new List<GameObject>();
    public Transform busSpace;
    public Transform ccamera;
    public bool isAtvMode;

    public PropertyDisplayer[] speedPropertyDisplayer;
    public PropertyDisplayer[] handlerPropertyDisplayer;
    public PropertyDisplayer[] upgradePropertyDisplayer;

    /// <summary>
    /// Mirrors whether the CarLock tween is showing, so FreashPage calls ShowTween or HideTween
    /// only when the lock state changes.
    /// </summary>
    private bool isnowPageLock = false;
    public EnhancedUI.EnhancedScroller.EnhancedScroller buyCarScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller paintScroller;
    public EnhancedUI.EnhancedScroller.EnhancedScroller wheelScroller;

    public ThreeStateButton paintButton;
    public ThreeStateButton wheelButton;
    public ThreeStateButton upgredeButton;
    public ThreeStateButton buyCarButton;
    /// <summary>
    /// Left empty, BuyCarDragEnd plays no sound.
    /// </summary>
    public string changeCarSoundEffect = string.Empty;

    public BuyCarControl CarControl;
    public PaintItemControl paintItemControl;
    public WheelItemControl wheelControl;

    public UnlockTypePanel carUnlockPanel;
    public GameObject newStuntUnlockFlag;
    public Text carCoinUpdatePrice;
    public Text vehicleUnlockTip;
    /// <summary>
    /// When true, UpgradeClick and BuyCarClick revert locked paint or wheel previews before
    /// switching tabs.
    /// </summary>
    public bool alwayCheckCarSurfaceFlag = true;


    public List<ThreeStateButton> buyCarAdditionButton = new List<ThreeStateButton>();
    /// <summary>
    /// Awake shows this text when the user is not in ATV mode, and normalMotoUnlockTip when they
    /// are.
    /// </summary>
    public string atvMotoUnlockTip = "Only when you unlock the ATV in ATV MODE, do you have it here.";
    public string normalMotoUnlockTip = "Only when you unlock the ATV in ATV MODE, do you have it here.";

    /// <summary>
    /// Full duration of the bar tweens; the door and return tweens run for half of it.
    /// </summary>
    [SerializeField]
    private float moveTime = 1.2f;
    [SerializeField]
    private Transform TopMoveTrans;
    [SerializeField]
    private Transform RightMoveTrans;
    [SerializeField]
    private Transform BottomMoveTrans;
    [SerializeField]
    private Transform leftDoorTrans;
    [SerializeField]
    private Transform rightDoorTrans;
    [SerializeField]
    private bool tweenHasMove = false;

    /// <summary>
    /// Holds whichever Garage ran Awake most recently.
    /// </summary>
    public static Garage single = null;
    public void Awake() {
        single = this;
        // Cached once here and later read by FreashPage; Awake and Start read the mode from user
        // data again directly.
        isAtvMode = Main.Sington().GetUserData().isAtvMode;
        var carKeys = GDEDataExtensions.GetKeysList<GameDataEditor.GDECarData>();
        for (int i = 0; i < carKeys.Count; i++) {
            GameDataEditor.GDECarData tempCar; GDEDataExtensions.TryGetCustom(carKeys[i], out tempCar);
            // Cars whose itemGameMode fails the mode check are left out entirely, so indexes here
            // differ from the data key order.
            if (Main.ItemGameModeCheck(tempCar.itemGameMode, isAtvMode)) {
                // Reverts a locked paint or wheel left selected on a stored car before it is
                // listed.
                CheckCarSurface(tempCar);
                cars.Add(tempCar);
            }
        }
        for (int i = 0; i < cars.Count; i++) {
            GameObject temp = Instantiate(Resources.Load("ShowBus/" + cars[i].toshow)) as GameObject;
            // worldPositionStays false keeps the prefab's local position, rotation and scale
            // relative to busSpace.
            temp.transform.SetParent(busSpace, false);

            if (temp.GetComponent<CarAutoSport>() == null) {
                temp.AddComponent<CarAutoSport>();
            }

            // The scale is chosen by position in the filtered list, so carShowScale needs at least
            // as many entries as cars; with 16 entries, a 17th car throws
            // IndexOutOfRangeException.
            temp.transform.localScale = carShowScale[i];

            carShows.Add(temp);
            // If no key matches, nowCar keeps its serialized value.
            if (cars[i].Key == Main.Sington().nowcar) {
                nowCar = i;
            }
        }

        if (vehicleUnlockTip!=null) {
            vehicleUnlockTip.text = Main.Sington().GetUserData().isAtvMode ? normalMotoUnlockTip : atvMotoUnlockTip;
        }
    }

    /// <summary>
    /// Per-position scales for the show models, matched to cars by list index rather than by key.
    /// </summary>
    private Vector3[] carShowScale = new Vector3[] {
        new Vector3 (0.95f,0.95f,0.95f),
        Vector3.one,
        new Vector3 (1.1f,1.1f,1.1f),
        new Vector3 (1.1f,1.1f,1.1f),
        new Vector3 (1.15f,1.15f,1.15f),
        new Vector3 (1.1f,1.1f,1.1f),
        Vector3.one,
        new Vector3 (0.95f,0.95f,0.95f),
        new Vector3 (1.05f,1.05f,1.05f),
        new Vector3 (1.2f,1.2f,1.2f),
        new Vector3 (1.15f,1.15f,1.15f),
        new Vector3 (1.3f,1.2f,1.3f),
        new Vector3 (1.2f,1.2f,1.2f),
        new Vector3 (1.3f,1.2f,1.3f),
        new Vector3 (1.15f,1.1f,1.15f),
        new Vector3 (1.15f,1.15f,1.15f)
    };

    void Start() {
        carUnlockPanel.SetUnlockAnalyticsAction(Main.Sington().GetUserData().isAtvMode ? "ATV Vehilce " : "Normal Vehicle");
        // Hiding first makes the overlay agree with isnowPageLock starting false, so FreashPage
        // shows it only for a locked car.
        UITween.HideTween("CarLock");
        FreashPage();
        BuyCarClick();
        // The ChangeColor and ChangeWheel handlers below cast the notification sender to
        // CarItemsView.
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
        NotificationCenter.DefaultCenter.AddObserver(this, "ChangeBoard");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");

        // Each drag-end event passes the index the scroller settled on.
        buyCarScroller.DragEndEvent += BuyCarDragEnd;
        paintScroller.DragEndEvent += PaintDragEnd;
        wheelScroller.DragEndEvent += WheelDragEnd;

        paintButton._button.onClick.AddListener(PaintClick);
        wheelButton._button.onClick.AddListener(WheelClick);
        upgredeButton._button.onClick.AddListener(UpgradeClick);
        buyCarButton._button.onClick.AddListener(BuyCarClick);
        for (int i = 0; i < buyCarAdditionButton.Count; i++) {
            if (buyCarAdditionButton[i] != null) {
                buyCarAdditionButton[i]._button.onClick.AddListener(BuyCarClick);
            }
        }

        DOVirtual.DelayedCall(0.1f, () => {
            CarControl.JumpTo(nowCar);
        });
        // Two seconds in, the daily bonus window opens, but only on the first game entry of the
        // day.
        DOVirtual.DelayedCall(2f, () => {
            if (DailyBonusControl.TodayIsFirstEnterGame()) {
                FindObjectOfType<TopBarW>().OnDailyClick();
            }
        });

        // The tip is scheduled while its counter is below 1 and the first-purchase check passes;
        // ShowGarageTip1 bumps the counter only when it really shows, so a blocked tip is tried
        // again the next time Start runs.
        if (PlayerPrefs.GetInt("ShowGarageTip1", 0) < 1 && FirstPurchaseSingleton.instance.CheckButtonState()) {
            Invoke("ShowGarageTip1", 1f);
        }
        SetNewStuntUnlockFlag();
        MessageCenter.RegisterMessageHandle("UITweenBack", UITweenBackAct);
    }

    [ContextMenu("ShowGarageTip1")]
    public void ShowGarageTip1() {
        // Shows the tip only when no widget is on the stack.
        if (milaTor.Widget.WidgetManager.Instance.nowStackSize == 0) {
            GameObject.Instantiate(Resources.Load("Garege_Tip1"));
            PlayerPrefs.SetInt("ShowGarageTip1", PlayerPrefs.GetInt("ShowGarageTip1") + 1);
        }
    }
    public void BuyCarDragEnd(int i) {
        if (!string.IsNullOrEmpty(changeCarSoundEffect))
            MasterAudio.PlaySound(changeCarSoundEffect);
        nowCar = i;
        // The flag is cleared on the newly selected car, because nowCar was set first.
        if (clearNewCarFlagInClick || (clearNewCarFlagInUnlock && GetNowCar().isunlock)) {
            GetNowCar().showNewCarFlag = false;
        }

        FreashPage();
        // true is passed here because the car changed, while FreashPage passes false for a plain
        // refresh.
        paintItemControl.FreshView(true);
        wheelControl.FreshView(true);
    }
    public void PaintDragEnd(int i) {
        // The settled cell is expected at active cell 3, or else 2; if neither holds the target
        // key, no paint is applied but the page still refreshes. At least four active cells must
        // exist.
        GameDataEditor.GDEItemData targetData = cars[nowCar].paint_list[i];
        CarItemsView data = paintScroller.activeCellViews[3] as CarItemsView;
        if (data._data.Key == targetData.Key) {
            data.type = CarItemsView.ItemType.paint;
            data.OnClick();
        } else {
            data = paintScroller.activeCellViews[2] as CarItemsView;
            if (data._data.Key == targetData.Key) {
                data.type = CarItemsView.ItemType.paint;
                data.OnClick();
            }
        }
        FreashPage();
    }
    public void WheelDragEnd(int i) {
        // Same lookup as PaintDragEnd, over the wheel list and scroller.
        GameDataEditor.GDEItemData targetData = cars[nowCar].wheel_list[i];
        CarItemsView data = wheelScroller.activeCellViews[3] as CarItemsView;
        if (data._data.Key == targetData.Key) {
            data.type = CarItemsView.ItemType.wheel;
            data.OnClick();
        } else {
            data = wheelScroller.activeCellViews[2] as CarItemsView;
            if (data._data.Key == targetData.Key) {
                data.type = CarItemsView.ItemType.wheel;
                data.OnClick();
            }
        }
        FreashPage();
    }

    /// <summary>
    /// Finds nowpaint in paint_list by key; returns 0 when absent, so the scroller falls back to
    /// the first paint.
    /// </summary>
    public int GetNowPaintNumber() {
        for (int i = 0; i < cars[nowCar].paint_list.Count; i++) {
            if (cars[nowCar].paint_list[i].Key == cars[nowCar].nowpaint.Key) {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Finds nowwheel in wheel_list by key, falling back to 0 like GetNowPaintNumber.
    /// </summary>
    public int GetNowWheelNumber() {
        Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
        for (int i = 0; i < cars[nowCar].wheel_list.Count; i++) {
            Debug.Log("cars[nowCar].nowwheel.Key:" + cars[nowCar].nowwheel.Key);
            if (cars[nowCar].wheel_list[i].Key == cars[nowCar].nowwheel.Key) {
                return i;
            }
        }
        return 0;
    }
    public void OnRealMoneyBuy() {
        // Passes this component to the billing call; the BuySucceeded override below acts on a
        // completed purchase.
        SDKManager.Instance().BillItem(this, GetNowCar().unLockItem.purchaseId);
    }
    /// <summary>
    /// A purchase on a locked car unlocks it; on an unlocked car it sets the level to 5, the cap
    /// FreashPage uses.
    /// </summary>
    public override void BuySucceeded() {

        if (!GetNowCar().isunlock) {
            CarUnlockSuccess();
        } else {
            cars[nowCar].nowLevel = 5;
            FreashPage();
            MasterAudio.PlaySound("upgrade");
        }
    }

    /// <summary>
    /// Also handed to carUnlockPanel in FreashPage as the unlock callback.
    /// </summary>
    private void CarUnlockSuccess() {
        Main.SellUnlockItems(GetNowCar().unLockItem);
        GetNowCar().isunlock = true;
        FreashPage();
        MasterAudio.PlaySound("Buy");
    }

    public void Play() {
        this.CheckCarSurface();
        // Stores the key of the current car, after its paint and wheel have been made valid.
        Main.Sington().nowcar = GetNowCar().Key;
        StartCoroutine(PlayUITween());
    }


    /// <summary>
    /// With moveTime 1.2, the bars slide out from 0 s, the doors open at 0.6 s, and at 1.2 s the
    /// top bar starts back while the level panel shows.
    /// </summary>
    private IEnumerator PlayUITween() {
        TopMoveTrans.DOLocalMoveY(130, moveTime);
        BottomMoveTrans.DOLocalMoveY(-250, moveTime);
        RightMoveTrans.DOLocalMoveX(50, moveTime);

        NotificationCenter.DefaultCenter.PostNotification(this, "PlayMoveToDoor");
        yield return new WaitForSeconds(moveTime / 2);
        PlayOpenDoorAni();
        yield return new WaitForSeconds(moveTime / 2);
        TopMoveTrans.DOLocalMoveY(0, moveTime);
        LevelAndScenePanelControl.instance.Show();
    }
    void UITweenBackAct(object obj) {
        StartCoroutine(PlayBackUITween());
    }
    /// <summary>
    /// Reverses the play tween 0.3 s after the UITweenBack message; the top bar is not moved
    /// because PlayUITween already returned it.
    /// </summary>
    private IEnumerator PlayBackUITween() {
        yield return new WaitForSeconds(0.3f);
        leftDoorTrans.DOLocalMoveY(3, moveTime / 2);
        rightDoorTrans.DOLocalMoveY(3, moveTime / 2);
        BottomMoveTrans.DOLocalMoveY(0, moveTime / 2);
        RightMoveTrans.DOLocalMoveX(-50, moveTime / 2);
    }
    private void PlayOpenDoorAni() {
        leftDoorTrans.DOLocalMoveY(6, moveTime / 2);
        rightDoorTrans.DOLocalMoveY(0, moveTime / 2);
    }
    public void ShowStuntPanel() {
        milaTor.Widget.WidgetManager.Instance.Push(milaTor.Widget.WidgetName.StuntPanel, true);
    }
    /// <summary>
    /// Pushes the stunt panel only to fetch its widget and give it newStuntUnlockFlag, then pops it
    /// at once. The widget must be a GarageStuntManager.
    /// </summary>
    private void SetNewStuntUnlockFlag() {
        ShowStuntPanel();
        var temp = milaTor.Widget.WidgetManager.Instance.GetWidget(milaTor.Widget.WidgetName.StuntPanel) as GarageStuntManager;
        temp.newStuntUnlock = newStuntUnlockFlag;
        milaTor.Widget.WidgetManager.Instance.Pop(milaTor.Widget.WidgetName.StuntPanel);
    }
    public void CheckCarSurface() {
        CheckCarSurface(GetNowCar());
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
    }

    /// <summary>
    /// A paint or wheel that is selected but locked is only a preview; it is swapped for temppaint
    /// or tempwheel, the last unlocked choice. Static so Awake can call it for every car.
    /// </summary>
    private static void CheckCarSurface(GameDataEditor.GDECarData carData) {
        if (!carData.nowpaint.isunlock)
            carData.nowpaint = carData.temppaint;
        if (!carData.nowwheel.isunlock)
            carData.nowwheel = carData.tempwheel;
    }

    void ChangeColor(NotificationCenter.Notification note) {
        // Only a different item plays the sound and changes the car; temppaint follows only
        // unlocked items, so CheckCarSurface can undo a locked preview.
        if (GetNowCar().nowpaint != ((CarItemsView)note.sender)._data) {
            MasterAudio.PlaySound("Paint");
            if (((CarItemsView)note.sender)._data.isunlock) {
                GetNowCar().temppaint = ((CarItemsView)note.sender)._data;
            }
            GetNowCar().nowpaint = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }
    void ChangeWheel(NotificationCenter.Notification note) {
        // Same rule as ChangeColor, for wheels and tempwheel.
        if (GetNowCar().nowwheel != ((CarItemsView)note.sender)._data) {

            MasterAudio.PlaySound("WheelUpdate");
            if (((CarItemsView)note.sender)._data.isunlock) {
                GetNowCar().tempwheel = ((CarItemsView)note.sender)._data;
            }
            GetNowCar().nowwheel = ((CarItemsView)note.sender)._data;
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashPartyBusSurface");
        }
    }
    public GameDataEditor.GDECarData GetNowCar() {
        return cars[nowCar];
    }

    #region OnGiftCarClaim
    public void OnGiftCarClaim() {
        FindObjectOfType<TopBarW>().OnFirstPuechaseClick();
    }
    #endregion

    public void FreashPage() {
        // Shows the coin cost of the next upgrade for the current car.
        carCoinUpdatePrice.text = GetNowCar().upgradeItem.coin + "";
        CarControl.freshData();
        paintItemControl.FreshView(false);
        wheelControl.FreshView(false);

        // Every show model is hidden, then only the current car's model is made active.
        for (int i = 0; i < carShows.Count; i++) {
            UnlockTypePanel.ToggleOjectActive(carShows[i].gameObject, false);
        }
        UnlockTypePanel.ToggleOjectActive(carShows[nowCar].gameObject, true);
        carUnlockPanel.SetUnlockType(GetNowCar().unLockItem, CarUnlockSuccess);

        milaTor.Widget.UITween.SetTweenTarget("TipClaimNow");
        // In normal mode, cars marked AtvMode or NormalAndAtvMode have the unlock type set above
        // replaced by Tip.
        if (!isAtvMode) {
            if (GetNowCar().itemGameMode.Key == GameDataEditor.GDEItemGameModeDataKeys.AtvMode.ToString() || GetNowCar().itemGameMode.Key == GameDataEditor.GDEItemGameModeDataKeys.NormalAndAtvMode.ToString()) {
                carUnlockPanel.SetUnlockType(GameDataEditor.GDEUnlockTypeDataKeys.Tip.ToString());
            }
        }

        if (cars[nowCar].isunlock) {
            if (isnowPageLock) {
                UITween.HideTween("CarLock");
                isnowPageLock = false;
            }
        } else {
            if (!isnowPageLock) {
                UITween.ShowTween("CarLock");
                isnowPageLock = true;
            }
            // ResetCamera is posted on every refresh of a locked car, not only when the lock state
            // changes.
            NotificationCenter.DefaultCenter.PostNotification(this, "ResetCamera");
        }
        // Level 5 is the cap: the upgrade button hides at or above it.
        if (cars[nowCar].nowLevel >= 5) {
            UITween.HideTween("UpgradeButton");
        } else {
            UITween.ShowTween("UpgradeButton");
        }
        // Stats are base plus level times the per-level gain, shown against their level-5 value;
        // speed 10, speedAdd 2 and level 3 give 16 out of 20.
        float speedShow = cars[nowCar].speed + cars[nowCar].nowLevel * cars[nowCar].speedAdd;
        float speedShowmax = cars[nowCar].speed + 5 * cars[nowCar].speedAdd;

        float handlerShow = cars[nowCar].handl + cars[nowCar].nowLevel * cars[nowCar].handlAdd;
        float handlerShowmax = cars[nowCar].handl + 5 * cars[nowCar].handlAdd;

        PropertyDisplayer.Fill(speedPropertyDisplayer, speedShow, speedShowmax);
        PropertyDisplayer.Fill(handlerPropertyDisplayer, handlerShow, handlerShowmax);
        PropertyDisplayer.Fill(upgradePropertyDisplayer, cars[nowCar].nowLevel);
    }

    /// <summary>
    /// Ad-funded upgrade; it has no level check of its own and depends on the button hiding at
    /// level 5.
    /// </summary>
    public void onUpgradeSuccess() {
        AnalyticsEvent.LogUnlockItemSuccessEvent("vehicle Upgrade", "ByWatch Ad");
        cars[nowCar].nowLevel++;
        FreashPage();

        MasterAudio.PlaySound("upgrade");
    }

    #region UpgradeYes
    public void OnClickUpdate() {
        UpgradeYes();
    }
    private void UpgradeYes() {
        if (Main.CheckEnoughtMoney(GetNowCar().upgradeItem)) {
            AnalyticsEvent.LogUnlockItemSuccessEvent("vehicle Upgrade", "ByCoins");
            Main.PayMoeny(GetNowCar().upgradeItem, false);
            cars[nowCar].nowLevel++;
            FreashPage();

            MasterAudio.PlaySound("upgrade");
            return;
        } else {
            // GoShop is passed by name and matches the private GoShop method below.
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
    }
    #endregion


    #region BuyCarClick and BuyCarYes
    public void BuyCar() {
        BuyCarYes();
    }
    private void BuyCarYes() {
        // On success the car is unlocked and the page refreshed; otherwise the same shop prompt as
        // UpgradeYes appears.
        if (Main.CheckEnoughtMoney(cars[nowCar].unLockItem)) {
            Main.PayMoeny(GetNowCar().unLockItem, true);
            cars[nowCar].isunlock = true;
            FreashPage();
        } else {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
    }
    #endregion

    private void GoShop() {
        milaTor.Widget.WidgetManager.Instance.Push(milaTor.Widget.WidgetName.ShopPanle, true);
    }

    //paint
    public void PaintClick() {
        UITween.ShowTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(true);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        ThreeStateButton.SetChoosed(buyCarAdditionButton, false);

        // Scrolls to the current paint, refreshes the visible cells, then runs PaintDragEnd with
        // that index so the selection applies as if dragged there.
        int index = GetNowPaintNumber();
        paintItemControl.JumpTo(index);
        paintScroller.RefreshActive();
        PaintDragEnd(index);
    }
    public void WheelClick() {
        UITween.HideTween("PaintBanner");
        UITween.ShowTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(true);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(false);
        ThreeStateButton.SetChoosed(buyCarAdditionButton, false);

        // Same steps as PaintClick, with the wheel scroller and WheelDragEnd.
        int index = GetNowWheelNumber();
        wheelControl.JumpTo(index);
        wheelScroller.RefreshActive();
        WheelDragEnd(index);
    }
    public void UpgradeClick() {
        if (alwayCheckCarSurfaceFlag) {
            this.CheckCarSurface();
        }
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.HideTween("BuyCarBanner");
        UITween.ShowTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(true);
        buyCarButton.SetChoosed(false);
        ThreeStateButton.SetChoosed(buyCarAdditionButton, false);

        WatchAdToUnlockItem.CloseInfo();
    }
    public void BuyCarClick() {
        if (alwayCheckCarSurfaceFlag) {
            this.CheckCarSurface();
        }
        UITween.HideTween("PaintBanner");
        UITween.HideTween("WheelBanner");
        UITween.ShowTween("BuyCarBanner");
        UITween.HideTween("UpgardeBanner");

        paintButton.SetChoosed(false);
        wheelButton.SetChoosed(false);
        upgredeButton.SetChoosed(false);
        buyCarButton.SetChoosed(true);
        // The extra buy buttons share the buy tab's chosen state.
        ThreeStateButton.SetChoosed(buyCarAdditionButton, true);


        FreashPage();
        WatchAdToUnlockItem.CloseInfo();
    }
    /// <summary>
    /// Matches by icon, not key, so every car sharing that icon unlocks, and each match refreshes
    /// the page.
    /// </summary>
    public void SetCarUnlocked(GameDataEditor.GDECarData unlockCar) {
        for (int i = 0; i < cars.Count; i++) {
            if (cars[i].icon == unlockCar.icon) {
                cars[i].isunlock = true;
                FreashPage();
            }
        }
    }

    #region firstPurchaseReward
    public void firstPurchaseReward() {
        // Unlocks the first car in the mode-filtered list, without refreshing the page.
        cars[0].isunlock = true;
    }
    #endregion
}
