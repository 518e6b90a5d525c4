using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
public class RideTests
{
    /// <summary>
    /// The tests expect the method whose name matches the posted notification to be called on the
    /// observer. Each call appends that notification's letter.
    /// </summary>
    class Obs : MonoBehaviour
    {
        public string got = "";
        void RideCar() { got += "R"; }
        void UnRideCar() { got += "U"; }
        void ParkComplete() { got += "P"; }
    }
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test and clears
    /// anything left over from the previous one.
    /// </summary>
    public RideTests() { StandIn.Reset(); }
    static GameObject F(string path) { return Scenes.Find(path); }
    static void Run(int n)
    {
        for (int i = 0; i < n; i++)
        {
            StandIn.Frame();
            Scenes.Settle();
        }
    }
    /// <summary>
    /// Invokes the button's onClick listeners directly instead of simulating pointer input.
    /// </summary>
    static void Click(string path) { F(path).GetComponent<Button>().onClick.Invoke(); }
    /// <summary>
    /// Each call creates a new "Obs" object, so every test watches through its own observer.
    /// </summary>
    static Obs Watch(params string[] names)
    {
        Obs o = Scenes.Obj("Obs").AddComponent<Obs>();
        foreach (string n in names)
            NotificationCenter.DefaultCenter.AddObserver(o, n);
        return o;
    }
    [Fact]
    public void LevelSelectShowsModeLevelsAndLoadsUnlocked()
    {
        // The singleton is touched before the level data is edited and the scene is loaded.
        Main.Sington();
        GDELevelDataData l2 = GDEDataExtensions.TryGetCustom<GDELevelDataData>("Level2");
        l2.isunlock = true;
        l2.nowStars = 2;
        Scenes.Load("SceneSelect");
        // The setup gives three expected states: Level1 open, Level2 unlocked by the test with 2
        // stars, and Level3 still locked. Level3 shows its lock and has its star group scaled to
        // zero.
        Assert.Equal(3, F("Levels").GetComponent<LevelSelect>().levelIcons.Count);
        Assert.Equal(3, F("Levels/List").transform.childCount);
        Assert.False(F("Levels/List/Level1/Lock").activeSelf);
        Assert.True(F("Levels/List/Level3/Lock").activeSelf);
        Assert.Equal(Vector3.zero, F("Levels/List/Level3/Star").transform.localScale);
        string l = "Levels/List/Level2/";
        Assert.False(F(l + "Lock").activeSelf);
        // nowStars = 2 turns on the first two of the three star images.
        Assert.Equal(new bool[] { true, true, false }, new bool[] { F(l + "Star/Star1").activeSelf, F(l + "Star/Star2").activeSelf, F(l + "Star/Star3").activeSelf });
        Assert.Equal("2", F(l + "Text").GetComponent<Text>().text);
        // Level number 2 is a single digit, so Digit0 shows sprite "2" and Digit1 is hidden.
        Assert.Equal("2", F(l + "Digit0").GetComponent<Image>().sprite.name);
        Assert.False(F(l + "Digit1").activeSelf);
        // Clicking a locked level leaves SceneSelect loaded even after three frames.
        Click("Levels/List/Level3");
        Run(3);
        Assert.Equal("SceneSelect", Application.loadedLevelName);
        // An unlocked level switches to Loading at once and reaches ingame within three frames,
        // with Level2 as the current level.
        Click("Levels/List/Level2");
        Assert.Equal("Loading", Application.loadedLevelName);
        Run(3);
        Assert.Equal("ingame", Application.loadedLevelName);
        Assert.Equal("Level2", Main.Sington().GetNowLevelData().Key);
        Scenes.Load("SceneSelect");
        Click("Levels/Back");
        Run(3);
        Assert.Equal("Garage", Application.loadedLevelName);
    }
    [Fact]
    public void RideAndUnrideWithKeys()
    {
        Scenes.Load("ingame");
        Obs o = Watch("RideCar", "UnRideCar");
        VehicleController vc = F("Vehicle").GetComponent<VehicleController>();
        // V is pressed before the player has entered the vehicle's trigger, so 40 frames pass with
        // no notification.
        StandIn.PressKey(KeyCode.V);
        Run(40);
        Assert.Equal("", o.got);
        // Simulates the Player entering the GoUp trigger on the vehicle, which makes the next V
        // press count.
        Program.Run("send Vehicle/GoUp OnTriggerEnter Player".Split(' '));
        StandIn.PressKey(KeyCode.V);
        Run(5);
        // Riding takes more than 5 frames but no more than 35. isCanUse becomes true only once
        // RideCar has been posted.
        Assert.False(vc.isCanUse);
        Run(30);
        Assert.True(vc.isCanUse);
        Assert.Equal("R", o.got);
        StandIn.PressKey(KeyCode.C);
        Run(60);
        Assert.False(vc.isCanUse);
        Assert.Equal("RU", o.got);
        // After leaving the vehicle, no FadeEffect object remains in the scene.
        Assert.Null(GameObject.Find("FadeEffect"));
    }
    [Fact]
    public void ParkStillInCenterCompletes()
    {
        Scenes.Load("ingame");
        Obs o = Watch("ParkComplete");
        ParkArea park = F("ParkArea").GetComponent<ParkArea>();
        Rigidbody rb = F("Vehicle").GetComponent<Rigidbody>();
        Collider cube = F("Vehicle/ParkCube").GetComponent<Collider>();
        // Puts the vehicle's ParkCube inside the centre zone.
        Program.Run("send ParkArea/Center OnTriggerEnter Vehicle/ParkCube".Split(' '));
        // With a vertical speed of 3, the park timer still passes 0.3 over 20 frames. One frame at
        // horizontal speed 1 resets it to 0.
        rb.velocity = new Vector3(0, 3, 0);
        Run(20);
        Assert.True(park.time > 0.3f);
        rb.velocity = new Vector3(1, 0, 0);
        Run(1);
        Assert.Equal(0, park.time);
        rb.velocity = Vector3.zero;
        Run(20);
        // Touching the Left edge trigger also resets the timer, even while the vehicle is standing
        // still.
        F("ParkArea/Left").SendMessage("OnTriggerEnter", cube);
        Run(1);
        Assert.Equal(0, park.time);
        F("ParkArea/Left").SendMessage("OnTriggerExit", cube);
        // After leaving the edge, 90 frames are not enough to finish. 110 frames are, and success
        // sets progress to 1 and posts ParkComplete once.
        Run(90);
        Assert.False(park.succeed);
        Run(20);
        Assert.True(park.succeed);
        Assert.Equal(1f, park.progress);
        Assert.Equal("P", o.got);
    }
    [Fact]
    public void PartyBusSkinAndWheelChangers()
    {
        // A standalone PartyBus named car9 is refreshed before any scene is loaded. The test only
        // requires that this call does not throw.
        PartyBus none = Scenes.Obj("NoCar").AddComponent<PartyBus>();
        none.CarName = "car9";
        none.body = new Material();
        none.FreashPartyBusSurface();
        // Picks car2 with its second paint and second wheel. The loaded vehicle should then use
        // texture car2_2, wheel texture "02", and an active wheel_back_02.
        Main.Sington().nowcar = "car2";
        GDECarData c = GDEDataExtensions.TryGetCustom<GDECarData>("car2");
        c.nowpaint = c.paint_list[1];
        c.nowwheel = c.wheel_list[1];
        Scenes.Load("ingame");
        PartyBus bus = F("Vehicle").GetComponent<PartyBus>();
        Assert.Equal("car2_2", bus.bodyTexture.name);
        Assert.Equal("02", bus.wheelTexture.name);
        Assert.True(F("Vehicle/wheel_back_Root/wheel_back_02").activeSelf);
        Transform v = bus.transform;
        // Replaces the wheel roots with empty children. ChangeToWheelChange renames the front one,
        // builds numbered wheel children, and registers a PartyBusWheelChanger on the back one.
        bus.frontWheel = Scenes.Obj("front", v).transform;
        bus.backWheel = Scenes.Obj("back", v).transform;
        bus.ChangeToWheelChange();
        Assert.Equal("wheel_front_Root", bus.frontWheel.name);
        Assert.Equal("wheel_front_01", bus.frontWheel.GetChild(0).name);
        Assert.Equal("wheel_back_01", bus.backWheel.GetChild(0).name);
        Assert.Contains(bus.backWheel.GetComponent<PartyBusWheelChanger>(), bus.wheelChangers);
        // With useBodyTex off, the posted refresh sets the body to solid blue and switches the
        // front wheel from 01 to 02.
        bus.useBodyTex = false;
        NotificationCenter.DefaultCenter.PostNotification(bus, "FreashPartyBusSurface");
        Assert.Equal(new Color(0, 0, 1, 1), bus.body.color);
        Assert.True(bus.frontWheel.Find("wheel_front_02").gameObject.activeSelf);
        Assert.False(bus.frontWheel.Find("wheel_front_01").gameObject.activeSelf);
    }
}
