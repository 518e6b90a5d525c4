/*
 * Record classes filled by GDEDataExtensions from the game data file, one per schema and each with
 * its Key, plus two enums of key names. Fields of record types hold the record with that key,
 * lists hold records in file order, and a Color comes from four numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
	public enum GDEItemGameModeDataKeys
	{
		NormalAndAtvMode,
		AtvChallengeMode,
		AtvMode,
		Challenge,
		Normal
	}

	/// <summary>
	/// GarageScene makes one unlock-panel child per name here.
	/// </summary>
	public enum GDEUnlockTypeDataKeys
	{
		Coin,
		Purchase,
		Tip,
		WatchAd
	}

	/// <summary>
	/// Serializable records held by a component are printed one level deep by Program's print
	/// command.
	/// </summary>
	[Serializable]
	public class GDEUserDataData
	{
		public string Key;
		public float animatorSpeed;
		public int currentModeId;
		public bool isAtvMode;
		public int nowlevel;
		public int nowChallengelevel;
		public int nowAtvModeLevel;
		public int nowAtvChallengeModeLevel;
		public string nowcar;
		public string nowAtvModeCar;
		public string nowScene;
		public string nowAtvModeScene;
		public int money;
		public bool isAtvChallengeModeUnlock;
		public bool isAtvModeUnlock;
		public bool isMotorBikeChallengeModeUnlock;
	}

	[Serializable]
	public class GDELevelDataData
	{
		public string Key;
		public bool isunlock;
		public GDEItemGameModeData itemGameMode;
		public string showName;
		public int nowStars;
	}

	[Serializable]
	public class GDESceneDataData
	{
		public string Key;
	}

	/// <summary>
	/// String fields missing from the data are empty strings; missing record fields stay null.
	/// </summary>
	[Serializable]
	public class GDECarData
	{
		public string Key;
		public GDEItemGameModeData itemGameMode;
		public string toshow;
		public string icon;
		public bool isunlock;
		public bool showNewCarFlag;
		public List<GDEItemData> paint_list;
		public List<GDEItemData> wheel_list;
		public GDEItemData nowpaint;
		public GDEItemData nowwheel;
		public GDEItemData temppaint;
		public GDEItemData tempwheel;
		public GDEUnLockItemData unLockItem;
		public GDEUnLockItemData upgradeItem;
		public int nowLevel;
		public float speed;
		public float speedAdd;
		public float handl;
		public float handlAdd;
	}

	[Serializable]
	public class GDEItemData
	{
		public string Key;
		public bool isunlock;
		public GDEUnLockItemData unLockItem;
		public Color paintcolor;
		public string resouce;
	}

	[Serializable]
	public class GDEUnLockItemData
	{
		public string Key;
		public int coin;
		public int goodCount;
		public string firstPurchaseUnlock;
		public string purchaseId;
		public GDEUnlockTypeData unlockType;
	}

	[Serializable]
	public class GDEItemGameModeData
	{
		public string Key;
	}

	[Serializable]
	public class GDEUnlockTypeData
	{
		public string Key;
	}
}
