// Cover, Loading, SceneSelect and ingame as their scenes hold them. Player paths:
// Cover: Cover/SelectMode, Cover/GameMode/Close, Cover/GameMode/Toggles/{AtvChallenge,AtvCareer,MotorChallenge,MotorCareer},
//   Cover/GameMode/Content/UnLocked/Play, Cover/GameMode/Content/Lock/{WatchAd,Purchase}, Help/Window/{Play,Back}
// SceneSelect: Levels/List/Level1.. (click), Levels/Back. ingame: Player, Vehicle, Vehicle/GoUp, Vehicle/ParkCube,
//   key V (send Vehicle/GoUp OnTriggerEnter Player) / key C, print ParkArea,
//   ParkArea/{Center,Front,Back,Left,Right} (send ParkArea/Center OnTriggerEnter Vehicle/ParkCube)
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Sets a field by name through reflection, public or not, looked up on the object's runtime
	/// type. GetField does not see private fields declared on a base class, and a name that matches
	/// nothing gives null, so SetValue then throws a NullReferenceException.
	/// </summary>
	static void SetField(object o, string field, object v)
	{
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, v);
	}

	/// <summary>
	/// The listener is added only when one is given, so a button built with null does nothing from
	/// here when clicked.
	/// </summary>
	static Button Btn(string name, Transform parent, UnityAction call)
	{
		Button b = Add<Button>(name, parent);
		if (call != null)
			b.onClick.AddListener(call);
		return b;
	}

	/// <summary>
	/// The child is always named Text, so paths to a label end in /Text, as in
	/// Cover/GameMode/Content/Lock/Text.
	/// </summary>
	static Text Txt(Transform parent)
	{
		return Add<Text>("Text", parent);
	}

	static void Activate(GameObject[] roots, bool on)
	{
		for (int i = 0; i < roots.Length; i++)
			roots[i].SetActive(on);
	}

	public static void BuildCover()
	{
		// The roots are made inactive before components are added. Under Unity's rules their Awake
		// and OnEnable then wait for the final Activate, when every field below is set, and the
		// roots wake in array order with UITween first.
		GameObject[] r = { Obj("UITween"), Obj("Cover"), Obj("Help") };
		Activate(r, false);
		ChooseGameMode mode = r[1].AddComponent<ChooseGameMode>();
		Btn("SelectMode", r[1].transform, mode.OnSelectGameModeClick);
		GameObject panel = Obj("GameMode", r[1].transform);
		Btn("Close", panel.transform, mode.OnCloseModeClick);
		Transform grid = Obj("Toggles", panel.transform).transform;
		string[] toggles = { "AtvChallenge", "AtvCareer", "MotorChallenge", "MotorCareer" };
		// Four toggles are built in the order AtvChallenge, AtvCareer, MotorChallenge,
		// MotorCareer. Each is a Button with no listener added here, plus a Text child and a
		// CheckMark child.
		for (int i = 0; i < 4; i++)
		{
			Transform t = Btn(toggles[i], grid, null).transform;
			Txt(t);
			Obj("CheckMark", t);
		}
		GameObject prefab = Obj("TogglePrefab", panel.transform);
		prefab.SetActive(false);
		Transform content = Obj("Content", panel.transform).transform;
		Transform unlocked = Obj("UnLocked", content).transform;
		Transform locked = Obj("Lock", content).transform;
		Txt(unlocked);
		Txt(locked);
		// These strings must match ChooseGameMode's own field names exactly, because SetField
		// finds the fields by name.
		SetField(mode, "gameModeObj", panel);
		SetField(mode, "toggleGridTrans", grid);
		SetField(mode, "togglePrefabObj", prefab);
		SetField(mode, "modeContentObj", content.gameObject);
		// Play, WatchAd and Purchase get no listener here; they are handed to ChooseGameMode only
		// through these fields.
		SetField(mode, "playBtn", Btn("Play", unlocked, null));
		SetField(mode, "watchAdBtn", Btn("WatchAd", locked, null));
		SetField(mode, "purchaseBtn", Btn("Purchase", locked, null));

		HelpCtrl help = r[2].AddComponent<HelpCtrl>();
		Transform window = Obj("Window", r[2].transform).transform;
		Btn("Play", window, help.OnPlay);
		Btn("Back", window, help.OnBack);
		ToggleItem item = window.gameObject.AddComponent<ToggleItem>();
		item.tweenItemRoot = window;
		// hideValue and showSpeed are set before SetToHideValue is called, and the item then joins
		// the UITween named Help.
		item.hideValue = new Vector3(0, -800, 0);
		item.showSpeed = 4000;
		item.SetToHideValue();
		UITween tween = r[0].AddComponent<UITween>();
		tween.tweenName = "Help";
		tween.items.Add(item);
		Activate(r, true);
	}

	public static void BuildLoading()
	{
		GameObject root = Obj("Loading");
		// The same inactive-then-active order applies here: LoadingAnimate gets its Loading and
		// Car references before it wakes.
		root.SetActive(false);
		LoadingAnimate anim = root.AddComponent<LoadingAnimate>();
		anim.loading = root.AddComponent<Loading>();
		anim.car = Obj("Car", root.transform).GetComponent<RectTransform>();
		root.SetActive(true);
	}

	// The level list's item: an inactive LevelIcon with its lock, text, stars and digits; a click calls its OnClick.
	static GameObject LevelIconItem(Transform parent)
	{
		LevelIcon icon = Add<LevelIcon>("Level", parent);
		Transform t = icon.transform;
		// The template stays inactive. LevelListMaker clones it into List, names the clones
		// Level1, Level2 and so on, and activates them.
		icon.gameObject.SetActive(false);
		icon.gameObject.AddComponent<Button>().onClick.AddListener(icon.OnClick);
		icon.lockimage = Add<Image>("Lock", t);
		icon.levelText = Txt(t);
		icon.star = Add<Image>("Star", t);
		icon.stars = new Image[3];
		for (int i = 0; i < 3; i++)
			icon.stars[i] = Add<Image>("Star" + (i + 1), icon.star.transform);
		icon.intImage.placeImage = new Image[] { Add<Image>("Digit0", t), Add<Image>("Digit1", t) };
		// Sprites load from Num/0 to Num/9, one per index; a sprite that is not found leaves null
		// in its slot.
		icon.intImage.nums = new Sprite[10];
		for (int i = 0; i < 10; i++)
			icon.intImage.nums[i] = Resources.Load<Sprite>("Num/" + i);
		return icon.gameObject;
	}

	public static void BuildSceneSelect()
	{
		GameObject root = Obj("Levels");
		root.SetActive(false);
		LevelSelect select = root.AddComponent<LevelSelect>();
		select.maker = root.AddComponent<LevelListMaker>();
		select.maker.parent = Obj("List", root.transform).transform;
		// The template sits under Levels itself, not under List, so only the clones appear in
		// List, as Levels/List/Level1.
		select.maker.item = LevelIconItem(root.transform);
		Btn("Back", root.transform, select.Back);
		root.SetActive(true);
	}

	static PartyBusWheelChanger Wheel(string head, Transform parent)
	{
		// The object is named after the head plus Root, as in wheel_front_Root, while
		// wheelHeadName keeps the head alone.
		PartyBusWheelChanger w = Add<PartyBusWheelChanger>(head + "Root", parent);
		w.wheelHeadName = head;
		return w;
	}

	public static void BuildIngame()
	{
		GameObject[] r = { Obj("Vehicle"), Obj("ParkArea") };
		// Vehicle and ParkArea wake only at the end. Player is outside the array, so it is active
		// as soon as it is made.
		Activate(r, false);
		Transform v = r[0].transform;
		PartyBus bus = r[0].AddComponent<PartyBus>();
		// The car name is read from Main when the scene is built, so it is whichever car was
		// chosen before the load.
		bus.CarName = global::Main.Sington().nowcar;
		bus.body = Add<Renderer>("Body", v).material;
		bus.wheel = Add<Renderer>("Wheel", v).material;
		bus.wheelChangers = new PartyBusWheelChanger[] { Wheel("wheel_front_", v), Wheel("wheel_back_", v) };
		bus.frontWheel = bus.wheelChangers[0].transform;
		bus.backWheel = bus.wheelChangers[1].transform;
		r[0].AddComponent<VehicleController>();
		r[0].AddComponent<Rigidbody>();
		Add<Collider>("ParkCube", v);
		GoUpTriger goUp = Add<GoUpTriger>("GoUp", v);
		goUp.gameObject.AddComponent<Collider>();
		goUp.car = r[0];
		Obj("Player").AddComponent<Collider>();

		ParkArea park = r[1].AddComponent<ParkArea>();
		park.center = Add<ParkTriger>("Center", r[1].transform);
		string[] sides = { "Front", "Back", "Left", "Right" };
		park.Sides = new ParkTriger[4];
		// Sides holds Front, Back, Left and Right in that order.
		for (int i = 0; i < 4; i++)
			park.Sides[i] = Add<ParkTriger>(sides[i], r[1].transform);

		// ParkInfo is made with new GameObject rather than Obj, so it is not a scene root that
		// Find searches. It goes to StandIn.AddResource under the name ParkInfo instead.
		GameObject info = new GameObject("ParkInfo");
		info.AddComponent<ParkInfo>().bar = Add<Image>("Bar", info.transform);
		StandIn.AddResource("ParkInfo", info);
		Activate(r, true);
	}
}
