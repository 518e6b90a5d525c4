// The Garage scene. Click: Garage/PlayButton, Garage/UnlockPanel/Coin/BuyCarButton, Garage/UnlockPanel/WatchAd/Watch,
// Garage/UpgradeButton, Garage/RealMoneyBuyButton, Garage/PaintTab, Garage/WheelTab, Garage/UpgradeTab, Garage/BuyCarTab, Garage/Top/TopBar/DailyButton,
// Garage/Top/TopBar/FirstPurchaseButton, Garage/Top/TopBar/FirstPurchaseWindow/Buy, Garage/LevelAndScenePanel/Panel/Back.
// Drag: Garage/BuyCarScroller, Garage/PaintScroller, Garage/WheelScroller. Levels: Garage/LevelAndScenePanel/Panel/LevelSelect/Grid/Level1..
// Windows made at run time: InfoWindow/Yes, InfoWindow/No, WatchAdToUnlockItem/Pay, WatchAdToUnlockItem/Watch, WatchAdToUnlockItem/Close.
using System;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

public static partial class Scenes
{
	/// <summary>
	/// Builds the Garage scene's objects in an order that matters: later steps find children made
	/// earlier by name, and the root stays inactive until the end so that component Awake and
	/// OnEnable calls wait until every field is wired.
	/// </summary>
	public static void BuildGarage()
	{
		// One show bus per car record, registered as a resource at ShowBus/ followed by the
		// record's toshow value, with the record's key as the PartyBus CarName; for a toshow of
		// Bus1 the path is ShowBus/Bus1.
		foreach (string key in GDEDataExtensions.GetKeysList<GDECarData>())
		{
			GDECarData car;
			// The result goes unchecked because GetKeysList<GDECarData> returns only keys whose
			// record is a GDECarData, so this lookup finds each one.
			GDEDataExtensions.TryGetCustom(key, out car);
			GameObject bus = new GameObject(car.toshow);
			StandIn.AddResource("ShowBus/" + car.toshow, bus);
			PartyBus partyBus = bus.AddComponent<PartyBus>();
			partyBus.CarName = key;
			partyBus.body = new Material();
			partyBus.wheel = new Material();
			partyBus.useBodyTex = true;
		}

		GameObject root = Obj("Garage");
		// Unity holds back Awake and OnEnable of components added under an inactive object until
		// it is activated at the end of this method.
		root.SetActive(false);
		Transform r = root.transform;
		Garage g = root.AddComponent<Garage>();
		g.busSpace = Obj("BusSpace", r).transform;
		g.ccamera = Obj("Camera", r).transform;
		Transform top = Obj("Top", r).transform;
		SetField(g, "TopMoveTrans", top);
		SetField(g, "RightMoveTrans", Obj("Right", r).transform);
		SetField(g, "BottomMoveTrans", Obj("Bottom", r).transform);
		foreach (string door in new string[] { "leftDoorTrans", "rightDoorTrans" })
		{
			// The loop variable is the field name; LeftDoor and RightDoor are the object names,
			// both placed three units up.
			Transform t = Obj(door == "leftDoorTrans" ? "LeftDoor" : "RightDoor", r).transform;
			t.localPosition = new Vector3(0, 3, 0);
			SetField(g, door, t);
		}

		// BuyCarControl sits on the scroller's own object, and its cell view is registered at
		// Prefabs/CarCell.
		g.buyCarScroller = Add<EnhancedScroller>("BuyCarScroller", r);
		g.CarControl = g.buyCarScroller.gameObject.AddComponent<BuyCarControl>();
		g.CarControl.scroller = g.buyCarScroller;
		GameObject carCell = new GameObject("CarCell");
		g.CarControl.cellPrefab = carCell.AddComponent<EnhancedScrollerCellView>();
		StandIn.AddResource("Prefabs/CarCell", carCell);
		g.paintScroller = Add<EnhancedScroller>("PaintScroller", r);
		g.paintItemControl = GarageItemControl<PaintItemControl>(g.paintScroller, CarItemsView.ItemType.paint);
		g.wheelScroller = Add<EnhancedScroller>("WheelScroller", r);
		g.wheelControl = GarageItemControl<WheelItemControl>(g.wheelScroller, CarItemsView.ItemType.wheel);

		// GarageBars appends an index to each name, so the upgrade row is UpgradeBars0 to
		// UpgradeBars4 while speed and handler get one bar each.
		g.speedPropertyDisplayer = GarageBars("SpeedBar", r, 1);
		g.handlerPropertyDisplayer = GarageBars("HandlerBar", r, 1);
		g.upgradePropertyDisplayer = GarageBars("UpgradeBars", r, 5);
		g.paintButton = GarageTab("PaintTab", r);
		g.wheelButton = GarageTab("WheelTab", r);
		g.upgredeButton = GarageTab("UpgradeTab", r);
		g.buyCarButton = GarageTab("BuyCarTab", r);

		g.carUnlockPanel = Add<UnlockTypePanel>("UnlockPanel", r);
		// One child per unlock type name (Coin, Purchase, Tip and WatchAd); the Find calls for
		// Tip, Coin and WatchAd below depend on these children.
		foreach (string type in Enum.GetNames(typeof(GDEUnlockTypeDataKeys)))
			Obj(type, g.carUnlockPanel.transform);
		g.vehicleUnlockTip = g.carUnlockPanel.transform.Find("Tip").gameObject.AddComponent<Text>();
		g.newStuntUnlockFlag = Obj("NewStuntFlag", r);
		g.carCoinUpdatePrice = Add<Text>("UpgradePrice", r);

		Btn("PlayButton", r, g.Play);
		Btn("BuyCarButton", g.carUnlockPanel.transform.Find("Coin"), g.BuyCar);
		Btn("Watch", g.carUnlockPanel.transform.Find("WatchAd"), g.carUnlockPanel.WatchAd);
		// UpgradeButton must exist before the tween loop, which finds it under the root by name.
		Btn("UpgradeButton", r, g.OnClickUpdate);
		Btn("RealMoneyBuyButton", r, g.OnRealMoneyBuy);

		Transform tweens = Obj("Tweens", r).transform;
		// Each tween gets a ToggleItem with show scale one and hide scale zero, aimed at the
		// unlock panel for CarLock, at the root's UpgradeButton for UpgradeButton, and at the
		// tween's own object otherwise.
		foreach (string name in new string[] { "CarLock", "UpgradeButton", "PaintBanner", "WheelBanner", "BuyCarBanner", "UpgardeBanner", "TipClaimNow" })
		{
			UITween tween = Add<UITween>(name, tweens);
			tween.tweenName = name;
			ScaleItem(tween, name == "CarLock" ? g.carUnlockPanel.transform : name == "UpgradeButton" ? r.Find(name) : tween.transform, Vector3.one, Vector3.zero);
		}
		// A second item on the CarLock tween with the values swapped: the PlayButton's show scale
		// is zero where the unlock panel's is one. At scale zero, Program.Shown treats the
		// PlayButton as hidden.
		ScaleItem(tweens.Find("CarLock").GetComponent<UITween>(), r.Find("PlayButton"), Vector3.zero, Vector3.one);

		Transform widgets = Add<milaTor.Widget.WidgetManager>("Widgets", r).transform;
		Add<GarageStuntManager>("StuntPanel", widgets).widgetName = milaTor.Widget.WidgetName.StuntPanel;
		Add<milaTor.Widget.Widget>("ShopPanle", widgets).widgetName = milaTor.Widget.WidgetName.ShopPanle;
		// Every widget added above starts inactive.
		for (int i = 0; i < widgets.childCount; i++)
			widgets.GetChild(i).gameObject.SetActive(false);

		// The daily and first-purchase windows start inactive; DailyButton and FirstPurchaseButton
		// activate them.
		TopBarW bar = Add<TopBarW>("TopBar", top);
		bar.dailyWindow = Add<DailyBonusControl>("DailyWindow", bar.transform).gameObject;
		bar.dailyWindow.SetActive(false);
		bar.firstPurchaseWindow = Obj("FirstPurchaseWindow", bar.transform);
		bar.firstPurchaseWindow.SetActive(false);
		Btn("DailyButton", bar.transform, bar.OnDailyClick);
		Btn("FirstPurchaseButton", bar.transform, bar.OnFirstPuechaseClick);
		FirstPurchaseSingleton firstPurchase = Add<FirstPurchaseSingleton>("FirstPurchase", r);
		// The window's Buy button calls the FirstPurchaseSingleton on Garage/FirstPurchase, which
		// bills only while no first purchase is recorded.
		Btn("Buy", bar.firstPurchaseWindow.transform, firstPurchase.Buy);

		// The level panel's Panel starts inactive; Back hides it through
		// LevelAndScenePanelControl.Hide, which also sends UITweenBack.
		LevelAndScenePanelControl levelPanel = Add<LevelAndScenePanelControl>("LevelAndScenePanel", r);
		levelPanel.panel = Obj("Panel", levelPanel.transform);
		levelPanel.panel.SetActive(false);
		LevelSelect levelSelect = Add<LevelSelect>("LevelSelect", levelPanel.panel.transform);
		levelSelect.maker = levelSelect.gameObject.AddComponent<LevelListMaker>();
		levelSelect.maker.parent = Obj("Grid", levelSelect.transform).transform;
		levelSelect.maker.item = LevelIconItem(levelSelect.transform);
		Btn("Back", levelPanel.panel.transform, levelPanel.Hide);

		// Activation runs the held-back Awake calls, among them those that set the static instance
		// fields.
		root.SetActive(true);
	}

	/// <summary>
	/// Builds a paint or wheel control on the scroller's object and a cell view named from the item
	/// type: ItemType.paint gives paintCell, registered at Prefabs/paintCell. The Price text sits
	/// under the Lock image.
	/// </summary>
	static T GarageItemControl<T>(EnhancedScroller scroller, CarItemsView.ItemType type) where T : CarItemControl
	{
		T control = scroller.gameObject.AddComponent<T>();
		control.scroller = scroller;
		GameObject cell = new GameObject(type + "Cell");
		control.cellPrefab = cell.AddComponent<CarItemsView>();
		control.cellPrefab.type = type;
		control.cellPrefab.button = cell.AddComponent<Image>();
		control.cellPrefab.paintColor = Add<Image>("Color", cell.transform);
		control.cellPrefab.carlock = Add<Image>("Lock", cell.transform);
		control.cellPrefab.needmoney = Add<Text>("Price", control.cellPrefab.carlock.transform);
		StandIn.AddResource("Prefabs/" + cell.name, cell);
		return control;
	}

	// A tween's item that shows and hides its target by scale.
	static void ScaleItem(UITween tween, Transform target, Vector3 show, Vector3 hide)
	{
		ToggleItem item = tween.gameObject.AddComponent<ToggleItem>();
		item.tweenItemRoot = target;
		item.itemType = ToggleItem.ItemType.LocalScale;
		item.showValue = show;
		item.hideValue = hide;
		// Items accumulate on the tween, so one tween can drive several targets, as CarLock does.
		tween.items.Add(item);
	}

	/// <summary>
	/// Returns count bars under parent, named name0, name1 and so on, each with an Image as its
	/// bar.
	/// </summary>
	static PropertyDisplayer[] GarageBars(string name, Transform parent, int count)
	{
		PropertyDisplayer[] bars = new PropertyDisplayer[count];
		for (int i = 0; i < count; i++)
		{
			bars[i] = Add<PropertyDisplayer>(name + i, parent);
			bars[i].bar = bars[i].gameObject.AddComponent<Image>();
		}
		return bars;
	}

	static ThreeStateButton GarageTab(string name, Transform parent)
	{
		ThreeStateButton tab = Add<ThreeStateButton>(name, parent);
		tab._button = tab.gameObject.AddComponent<Button>();
		// Chosen is the child that ThreeStateButton.SetChoosed activates and deactivates.
		tab.chosen = Obj("Chosen", tab.transform);
		return tab;
	}
}
