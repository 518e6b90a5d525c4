/*
 * Drives the Garage scene through its buttons and scrollers, then checks what is shown and what
 * the user data holds. Each test starts from StandIn.Reset, reaches objects by path through
 * Scenes.Find, presses buttons by invoking onClick and moves scrollers with DragTo. Time passes
 * only through StandIn.Frame, so frame counts stand for waits. SDKManager.succeed decides whether
 * an ad or a real-money purchase pays off. User data survives Scenes.Load within a test, and the
 * assertions show the user starting with 2000 coins.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    public GarageTests() { StandIn.Reset(); }

    static GameObject F(string path) { return Scenes.Find(path); }
    static void Click(string path) { F(path).GetComponent<Button>().onClick.Invoke(); }
    static void Drag(string scroller, int i) { F("Garage/" + scroller).GetComponent<EnhancedScroller>().DragTo(i); }
    static void Frames(int n) { for (int i = 0; i < n; i++) StandIn.Frame(); }
    /// <summary>
    /// These properties are read afresh on every use, so they follow whatever Garage and car the
    /// latest load and drag leave.
    /// </summary>
    static Garage G { get { return Garage.single; } }
    static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }
    static PartyBus Bus { get { return G.carShows[G.nowCar].GetComponent<PartyBus>(); } }
    static float Fill(string bar) { return F("Garage/" + bar).GetComponent<Image>().fillAmount; }
    static bool Shown(string tween) { return F("Garage/Tweens/" + tween).GetComponent<ToggleItem>().inShowing; }
    /// <summary>
    /// Keys joins the car keys with commas, as in atv1,atv2,car3.
    /// </summary>
    static string Keys() { return string.Join(",", G.cars.ConvertAll(c => c.Key)); }

    [Fact]
    public void ShowsModeCarsStatsLockAndDragsToAnotherCar()
    {
        Main.Sington();
        User.isAtvMode = true;
        Scenes.Load("Garage");
        // ATV mode lists atv1, atv2, car3; with ATV mode off the list is car1, car2, car3, so car3
        // appears in both.
        Assert.Equal("atv1,atv2,car3", Keys());
        User.isAtvMode = false;
        Scenes.Load("Garage");
        Frames(10);
        Assert.Equal("car1,car2,car3", Keys());
        Assert.Equal(0, G.nowCar);
        // Every car show sits under busSpace, and only the one at nowCar is active; dragging to
        // index 1 moves the active flag to the second show.
        Assert.All(G.carShows, s => Assert.Same(G.busSpace, s.transform.parent));
        Assert.Equal(new[] { true, false, false }, G.carShows.ConvertAll(s => s.activeSelf));
        // car1's bars read 0.75 and 50/75; after the drag, car2's read 70/90 and 55/80.
        Assert.Equal(0.75f, Fill("SpeedBar0"), 3);
        Assert.Equal(50f / 75, Fill("HandlerBar0"), 3);
        Assert.False(Shown("CarLock"));
        Drag("BuyCarScroller", 1);
        Assert.Equal("car2", G.GetNowCar().Key);
        Assert.Equal(new[] { false, true, false }, G.carShows.ConvertAll(s => s.activeSelf));
        Assert.Equal(70f / 90, Fill("SpeedBar0"), 3);
        Assert.Equal(55f / 80, Fill("HandlerBar0"), 3);
        // car2 is locked, so CarLock is showing and the Coin panel is offered; car3, at index 2,
        // shows Tip instead of Coin.
        Assert.True(Shown("CarLock"));
        Assert.True(F("Garage/UnlockPanel/Coin").activeSelf);
        Drag("BuyCarScroller", 2);
        Assert.True(F("Garage/UnlockPanel/Tip").activeSelf);
        Assert.False(F("Garage/UnlockPanel/Coin").activeSelf);
    }

    [Fact]
    public void PaintAndWheelDragsApplyUnlockedAndAskForLocked()
    {
        Scenes.Load("Garage");
        Click("Garage/PaintTab");
        Drag("PaintScroller", 1);
        // The second paint is locked at 200. A failed ad watch keeps it locked, and the body keeps
        // texture car1_1.
        Assert.Equal("200", F("WatchAdToUnlockItem/Pay").GetComponent<Text>().text);
        Assert.Equal("Do you wanna unlock this paint?", F("WatchAdToUnlockItem").GetComponent<Text>().text);
        Click("WatchAdToUnlockItem/Watch");
        Assert.False(G.cars[0].paint_list[1].isunlock);
        Assert.Equal("car1_1", Bus.bodyTexture.name);
        SDKManager.succeed = true;
        Click("WatchAdToUnlockItem/Watch");
        // After a paid-off watch, one frame passes before the dialog is expected gone. The paint
        // is then unlocked and worn as car1_2, and no coins are spent.
        StandIn.Frame();
        Assert.Null(F("WatchAdToUnlockItem"));
        Assert.True(G.cars[0].paint_list[1].isunlock);
        Assert.Equal("car1_2", Bus.bodyTexture.name);
        Assert.Equal(2000, User.money);
        Drag("PaintScroller", 0);
        Assert.Equal("car1_1", Bus.bodyTexture.name);
        Click("Garage/WheelTab");
        Drag("WheelScroller", 1);
        Assert.Equal("Do you wanna unlock this tyre?", F("WatchAdToUnlockItem").GetComponent<Text>().text);
        // A locked tyre is not put on: the wheel stays 01 until Pay unlocks it for 300 coins,
        // taking 2000 to 1700.
        Assert.Equal("01", Bus.wheelTexture.name);
        Click("WatchAdToUnlockItem/Pay");
        Assert.Equal(1700, User.money);
        Assert.Equal("02", Bus.wheelTexture.name);
        Drag("WheelScroller", 0);
        Assert.Equal("01", Bus.wheelTexture.name);
    }

    [Fact]
    public void UpgradeWithCoinsAndTooFewCoinsLeadToShop()
    {
        Scenes.Load("Garage");
        Click("Garage/UpgradeTab");
        // Upgrading costs 500, taking 2000 to 1500. It fills the first of two upgrade bars and
        // lifts the speed bar from 0.75 to 0.8.
        Click("Garage/UpgradeButton");
        Assert.Equal(1500, User.money);
        Assert.Equal(1, G.GetNowCar().nowLevel);
        Assert.Equal(new[] { 1f, 0f }, new[] { Fill("UpgradeBars0"), Fill("UpgradeBars1") });
        Assert.Equal(0.8f, Fill("SpeedBar0"), 3);
        // With 100 coins the upgrade is refused and nothing is charged; Yes in the InfoWindow
        // opens ShopPanle.
        User.money = 100;
        Click("Garage/UpgradeButton");
        Assert.Equal(1, G.GetNowCar().nowLevel);
        Assert.Equal(100, User.money);
        Assert.False(F("Garage/Widgets/ShopPanle").activeSelf);
        Click("InfoWindow/Yes");
        Assert.True(F("Garage/Widgets/ShopPanle").activeSelf);
    }

    [Fact]
    public void BuyCarWithCoinsOrAdButRealMoneyUnpaidLeavesItLocked()
    {
        Main.Sington();
        User.isAtvMode = true;
        Scenes.Load("Garage");
        Drag("BuyCarScroller", 1);
        // In ATV mode, atv2 offers an ad, and it unlocks only once succeed is true.
        Assert.True(F("Garage/UnlockPanel/WatchAd").activeSelf);
        Click("Garage/UnlockPanel/WatchAd/Watch");
        Assert.False(G.cars[1].isunlock);
        SDKManager.succeed = true;
        Click("Garage/UnlockPanel/WatchAd/Watch");
        Assert.True(G.cars[1].isunlock);
        Assert.False(Shown("CarLock"));
        SDKManager.succeed = false;
        User.isAtvMode = false;
        Scenes.Load("Garage");
        Drag("BuyCarScroller", 1);
        Click("Garage/RealMoneyBuyButton");
        Assert.False(G.cars[1].isunlock);
        // An unpaid real-money press leaves car2 locked with 2000 coins. The coin button then
        // takes 1500, leaving 500, and sets goodCount to 0.
        Assert.Equal(2000, User.money);
        Click("Garage/UnlockPanel/Coin/BuyCarButton");
        Assert.True(G.cars[1].isunlock);
        Assert.Equal(500, User.money);
        Assert.Equal(0, G.cars[1].unLockItem.goodCount);
        Assert.False(Shown("CarLock"));
        Drag("BuyCarScroller", 2);
        Click("Garage/UnlockPanel/Coin/BuyCarButton");
        // car3 costs more than the 500 left, so the coin buy is refused and the InfoWindow
        // appears. A paid real-money buy then unlocks car3 without touching the coins.
        Assert.False(G.cars[2].isunlock);
        Assert.Equal(500, User.money);
        Assert.NotNull(F("InfoWindow"));
        SDKManager.succeed = true;
        Click("Garage/RealMoneyBuyButton");
        Assert.True(G.cars[2].isunlock);
        Assert.Equal(500, User.money);
    }

    [Fact]
    public void PlayStoresCarShowsLevelPanelAndHideBringsDoorsBack()
    {
        Scenes.Load("Garage");
        Drag("BuyCarScroller", 1);
        Click("Garage/UnlockPanel/Coin/BuyCarButton");
        Click("Garage/PlayButton");
        Assert.Equal("car2", User.nowcar);
        // The level panel is expected hidden after 20 frames and shown by 80, with the doors at y
        // 6 and 0. After Back, both doors return to 3 within 60 frames.
        Frames(20);
        Assert.False(F("Garage/LevelAndScenePanel/Panel").activeSelf);
        Frames(60);
        Assert.True(F("Garage/LevelAndScenePanel/Panel").activeSelf);
        Assert.Equal(6f, F("Garage/LeftDoor").transform.localPosition.y, 3);
        Assert.Equal(0f, F("Garage/RightDoor").transform.localPosition.y, 3);
        Click("Garage/LevelAndScenePanel/Panel/Back");
        Assert.False(F("Garage/LevelAndScenePanel/Panel").activeSelf);
        Frames(60);
        Assert.Equal(3f, F("Garage/LeftDoor").transform.localPosition.y, 3);
        Assert.Equal(3f, F("Garage/RightDoor").transform.localPosition.y, 3);
    }

    [Fact]
    public void DailyBonusOnceADayAndFirstPurchaseRewardOnlyWhenPaid()
    {
        // The scene is loaded twice in one test. The daily window is hidden at 95 frames and shown
        // by 105 on the first load only.
        for (int visit = 0; visit < 2; visit++)
        {
            Scenes.Load("Garage");
            Frames(95);
            Assert.False(F("Garage/Top/TopBar/DailyWindow").activeSelf);
            Frames(10);
            Assert.Equal(visit == 0, F("Garage/Top/TopBar/DailyWindow").activeSelf);
        }
        Click("Garage/Top/TopBar/FirstPurchaseButton");
        // car1 is locked by hand so the first-purchase reward can be seen to unlock it. Unpaid,
        // nothing changes and CheckButtonState stays true.
        G.cars[0].isunlock = false;
        Click("Garage/Top/TopBar/FirstPurchaseWindow/Buy");
        Assert.False(G.cars[0].isunlock);
        Assert.True(FirstPurchaseSingleton.instance.CheckButtonState());
        SDKManager.succeed = true;
        Click("Garage/Top/TopBar/FirstPurchaseWindow/Buy");
        Assert.True(G.cars[0].isunlock);
        Assert.False(FirstPurchaseSingleton.instance.CheckButtonState());
    }

    [Fact]
    public void ItemListAppliesUnlockedAsksLockedAndPaysWithCoins()
    {
        Scenes.Load("Garage");
        // The item template is built by hand, with the Price text under the Lock image, so hiding
        // the lock also hides the price.
        GameObject copy = new GameObject("Item");
        CarItemsView b = copy.AddComponent<CarItemsView>();
        b.type = ItemBuyButton.ItemType.paint;
        b.button = copy.AddComponent<Image>();
        b.paintColor = Scenes.Add<Image>("Color", copy.transform);
        b.carlock = Scenes.Add<Image>("Lock", copy.transform);
        b.needmoney = Scenes.Add<Text>("Price", b.carlock.transform);
        ItemListCtrl list = new GameObject("List").AddComponent<ItemListCtrl>();
        list.copyobj = copy;
        list.plane = (RectTransform)Scenes.Add<Image>("Plane", list.transform).transform;
        list.CreatList(G.GetNowCar().paint_list);
        List<ItemBuyButton> items = list.itemlist;
        Assert.Equal(2, items.Count);
        Assert.False(items[0].carlock.gameObject.activeSelf);
        Assert.True(items[1].carlock.gameObject.activeSelf);
        Assert.Equal("200", items[1].needmoney.text);
        // With 100 coins Pay is refused. No in the InfoWindow keeps the unlock dialog past a
        // frame, while Yes opens the shop.
        User.money = 100;
        items[1].OnClick();
        Click("WatchAdToUnlockItem/Pay");
        Assert.False(items[1].data.isunlock);
        Click("InfoWindow/No");
        StandIn.Frame();
        Assert.NotNull(F("WatchAdToUnlockItem"));
        Click("WatchAdToUnlockItem/Pay");
        Click("InfoWindow/Yes");
        Assert.True(F("Garage/Widgets/ShopPanle").activeSelf);
        // With 2000 coins, Pay takes 200, leaving 1800; it unlocks the paint, hides its lock and
        // puts car1_2 on. Clicking the first item then goes back to car1_1.
        User.money = 2000;
        items[1].OnClick();
        Click("WatchAdToUnlockItem/Pay");
        Assert.Equal(1800, User.money);
        Assert.True(items[1].data.isunlock);
        Assert.False(items[1].carlock.gameObject.activeSelf);
        Assert.Equal("car1_2", Bus.bodyTexture.name);
        items[0].OnClick();
        Assert.Equal("car1_1", Bus.bodyTexture.name);
    }
}
