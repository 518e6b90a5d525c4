/*
 * Checks Main's level, car and money data, and walks Cover, Loading, SceneSelect, ingame and
 * Garage through buttons, the Escape key and Program.Run commands. Every test starts from
 * StandIn.Reset. Through follows a Loading.LoadScene hop, in which Loading is built first and the
 * target scene only after one more frame. Console output is captured in one test to count logged
 * ads.
 */
using System.IO;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests
{
    public MainTests() { StandIn.Reset(); }

    static GDEUserDataData U { get { return Main.Sington().GetUserData(); } }
    static void Click(string p) { Scenes.Find(p).GetComponent<Button>().onClick.Invoke(); }
    static void Run(string line) { Program.Run(line.Split(' ')); }
    static bool On(string p) { return Scenes.Find(p).activeSelf; }
    static GDEUnLockItemData Item(string k) { return GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(k); }
    const string M = "Cover/GameMode/", C = M + "Content/";

    /// <summary>
    /// Settle returns true each time it builds a scene: first Loading, then, one frame later, the
    /// target scene.
    /// </summary>
    static void Through(string scene)
    {
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.True(Scenes.Settle());
        Assert.Equal("Loading", Application.loadedLevelName);
        StandIn.Frame();
        Assert.True(Scenes.Settle());
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void MainStartsOnTheData()
    {
        Main m = Main.Sington();
        Assert.Equal("Level1", m.GetNowLevelData().Key);
        Assert.Equal("Level2", m.GetNextLevelData().Key);
        // Level2 starts locked until SetNextLevelUnlock is called, and with nowlevel 3 the current
        // level is the last one.
        Assert.False(m.IsNextLevelUnlockOrEmpty());
        Assert.False(m.IsLastLevel());
        m.SetNextLevelUnlock();
        Assert.True(m.GetLevelData(2).isunlock);
        m.nowlevel = 3;
        Assert.Equal("Level3", m.GetNowLevelData().Key);
        Assert.True(m.IsLastLevel());
        // In ATV mode the level keys take the AtvMode prefix and the mode keeps its own car and
        // scene. Back in the other mode, level 3, car1 and Scene1 return, while atv2 stays stored
        // as the ATV car.
        U.currentModeId = (int)GameModeType.AtvMode;
        U.isAtvMode = true;
        m.nowlevel = 2;
        Assert.Equal("AtvModeLevel2", m.GetNowLevelData().Key);
        Assert.Equal("AtvModeLevel3", m.GetNextLevelData().Key);
        m.nowcar = "atv2";
        m.nowScene = "AtvScene1";
        Assert.Equal("AtvScene1", m.GetNowSceneData().Key);
        U.currentModeId = (int)GameModeType.Point;
        U.isAtvMode = false;
        Assert.Equal(3, m.nowlevel);
        Assert.Equal("car1", m.nowcar);
        Assert.Equal("Scene1", m.nowScene);
        Assert.Equal("atv2", U.nowAtvModeCar);
    }

    [Fact]
    public void MoneyAndShopItems()
    {
        Main.Sington();
        GDEUnLockItemData car2 = Item("car2Unlock"), paint = Item("PaintUnlock");
        // Paying for car2 leaves 500 and sets its goodCount and car2PaintUnlock's to 0. After
        // that, car2 is no longer available and selling it changes nothing.
        Assert.False(Main.CheckEnoughtMoney(Item("car3Unlock")));
        Assert.True(Main.CheckEnoughtMoney(car2));
        Main.PayMoeny(car2);
        Assert.Equal(500, U.money);
        Assert.Equal(0, car2.goodCount);
        Assert.Equal(0, Item("car2PaintUnlock").goodCount);
        Assert.False(Main.CheckUnlockItemsAvailable(car2));
        Main.SellUnlockItems(car2);
        Assert.Equal(0, car2.goodCount);
        // Paying for the paint with false sets goodCount to -1 and keeps the item available. The
        // paint's 200 leaves 300, earning 1000 makes 1300, and 1301 is one coin too many.
        Main.PayMoeny(paint, false);
        Assert.Equal(-1, paint.goodCount);
        Assert.True(Main.CheckUnlockItemsAvailable(paint));
        Main.EarnMoney(1000);
        Assert.Equal(1300, U.money);
        Assert.False(Main.CheckEnoughtMoney(1301));
    }

    [Fact]
    public void EscapeShowsOneExitGame()
    {
        TextWriter old = System.Console.Out;
        StringWriter log = new StringWriter();
        System.Console.SetOut(log);
        try
        {
            Scenes.Load("Cover");
            // Two Escape presses on Cover leave one ExitGame: once it is destroyed, Find locates
            // no second copy.
            for (int i = 0; i < 2; i++)
            {
                StandIn.PressKey(KeyCode.Escape);
                StandIn.Frame();
            }
            Object.DestroyImmediate(GameObject.Find("ExitGame"));
            Assert.Null(GameObject.Find("ExitGame"));
            // The first pass builds Loading and the second builds ingame, and Escape opens no
            // ExitGame in either scene.
            Loading.LoadScene("ingame", "Loading");
            for (int i = 0; i < 2; i++)
            {
                Scenes.Settle();
                StandIn.PressKey(KeyCode.Escape);
                StandIn.Frame();
                Assert.Null(GameObject.Find("ExitGame"));
            }
            Assert.Equal("ingame", Application.loadedLevelName);
        }
        finally { System.Console.SetOut(old); }
        // A split into two pieces means "interstitial ad" was logged exactly once in the whole
        // test.
        Assert.Equal(2, log.ToString().Split("interstitial ad").Length);
    }

    [Fact]
    public void ChooseModeAndPlay()
    {
        Scenes.Load("Cover");
        Assert.True(On(M + "Toggles/AtvChallenge/CheckMark"));
        Assert.False(On(M + "Toggles/MotorCareer/CheckMark"));
        Assert.True(On(C + "Lock"));
        Assert.False(On(C + "UnLocked"));
        Assert.Equal("Unlock ATV Challenge Mode Now?", Scenes.Find(C + "Lock/Text").GetComponent<Text>().text);
        Click(M + "Toggles/MotorCareer");
        Assert.True(On(C + "UnLocked"));
        // These values are set so the Play can be seen to reset them. Afterwards the mode is 3,
        // MotorCareer's index in BuildCover's toggle order, and the level is 1.
        Main.Sington().nowlevel = 2;
        U.currentModeId = 0;
        Click(C + "UnLocked/Play");
        Through("ingame");
        Assert.Equal(3, U.currentModeId);
        Assert.Equal(1, Main.Sington().nowlevel);
        // The same Play on a second visit leads through Loading to Garage instead of ingame.
        Scenes.Load("Cover");
        Click(M + "Toggles/MotorCareer");
        Click(C + "UnLocked/Play");
        Through("Garage");
    }

    [Fact]
    public void UnlockMode()
    {
        Scenes.Load("Cover");
        // With succeed false, neither Purchase nor WatchAd unlocks anything. With it true, each
        // unlock swaps Lock for UnLocked.
        Click(C + "Lock/Purchase");
        Click(C + "Lock/WatchAd");
        Assert.False(U.isAtvChallengeModeUnlock);
        Assert.True(On(C + "Lock"));
        SDKManager.succeed = true;
        Click(C + "Lock/Purchase");
        Assert.True(U.isAtvChallengeModeUnlock);
        Assert.False(On(C + "Lock"));
        Assert.Equal("ATV Challenge Mode Unlocked", Scenes.Find(C + "UnLocked/Text").GetComponent<Text>().text);
        Click(M + "Toggles/AtvCareer");
        Assert.True(On(C + "Lock"));
        Click(C + "Lock/WatchAd");
        Assert.True(U.isAtvModeUnlock);
        Assert.True(On(C + "UnLocked"));
    }

    [Fact]
    public void PlayerActsOnlyOnWhatIsShownAndSendsOnlyPhysicsAndMenus()
    {
        PlayerPrefs.SetInt("FristTime", 1);
        Scenes.Load("Cover");
        // The test expects a send of BuySucceeded to Cover to leave the mode locked.
        Run("send Cover BuySucceeded");
        Assert.False(U.isAtvChallengeModeUnlock);
        Run("click " + M + "Toggles/MotorChallenge");
        Run("click " + C + "UnLocked/Play");
        Assert.Equal("Cover", Application.loadedLevelName);
        Run("click Help/Window/Back");
        Run("click " + M + "Toggles/MotorCareer");
        Run("click " + C + "UnLocked/Play");
        Run("frames 2");
        Assert.Equal("Garage", Application.loadedLevelName);
        SDKManager.succeed = true;
        // Even with SDK success on, Play on car3 and the first-purchase Buy leave nowcar at car1
        // and CheckButtonState true. The send of ShowGarageTip1 to Garage does take effect.
        Run("drag Garage/BuyCarScroller 2");
        Run("click Garage/PlayButton");
        Run("click Garage/Top/TopBar/FirstPurchaseWindow/Buy");
        Assert.Equal("car1", Main.Sington().nowcar);
        Assert.True(FirstPurchaseSingleton.instance.CheckButtonState());
        Run("send Garage ShowGarageTip1");
        Assert.Equal(1, PlayerPrefs.GetInt("ShowGarageTip1"));
    }

    [Fact]
    public void HelpAndLoading()
    {
        Scenes.Load("Cover");
        // Back is fetched before Play loads SceneSelect, and invoking it afterwards still brings
        // back Cover.
        Button back = Scenes.Find("Help/Window/Back").GetComponent<Button>();
        Click("Help/Window/Play");
        Assert.Equal("SceneSelect", Application.loadedLevelName);
        back.onClick.Invoke();
        Assert.Equal("Cover", Application.loadedLevelName);
        Loading.LoadScene("SceneSelect", "Loading");
        Through("SceneSelect");
    }
}
