/*
 * Process-wide singleton that holds the player's save record, the level and scene records for the
 * current game mode, and static helpers for money and shop stock. Sington() creates a persistent
 * GameObject on first use, initializes the data manager and preloads the current level record,
 * plus the next one in Point and AtvMode. The level, car and scene properties read and write
 * separate per-mode fields of the user record, and setting nowlevel or nowScene refreshes the
 * cached records. Pressing Escape outside the loading and in-game scenes shows an interstitial ad
 * and opens a single ExitGame prompt.
 */
using UnityEngine;
using GameDataEditor;
using System;
using DarkTonic.MasterAudio;

public class Main : SDKComponent
{

	#region parameter

	/// <summary>
	/// Assigned only inside Sington(); a Main component created any other way is not what Sington()
	/// returns.
	/// </summary>
	private static Main mainSington;

	/// <summary>
	/// Loads the user record first if the field is still null, then reads its animatorSpeed.
	/// </summary>
	public static float animatorSpeed {
		get { 
			if (Sington ()._userData == null)
				Sington ().GetUserData ();
			return Sington ()._userData.animatorSpeed;
		}

	}

	#endregion

	#region Init



	/// <summary>
	/// Indexed by currentModeId: id 0 gives "AtvChallengeLevel", 1 gives "AtvModeLevel", 2 gives
	/// "ChallengeLevel" and 3 gives "Level". Ids outside 0–3 throw in GetLevelDataKeyHead.
	/// </summary>
	private static string[] levelDataKeyHead = {"AtvChallengeLevel","AtvModeLevel","ChallengeLevel","Level"};

	#endregion
	void Awake() {
		GDEDataExtensions.InitGDEDataManager();
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape is ignored in the loading scene and in any scene whose name contains
			// "ingame".
			if (Application.loadedLevelName == "Loading" || Application.loadedLevelName.Contains("ingame"))
				return;
			
			// The Find check stops a second prompt from stacking on an open one, which is why the
			// clone is renamed to "ExitGame".
			if (GameObject.Find ("ExitGame") == null) {
				SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);

                GameObject exit = GameObject.Instantiate(Resources.Load("ExitGame")) as GameObject;
                exit.name = "ExitGame";
			}
		}
	}
	public static Main Sington()
	{
		if (mainSington == null)
		{
			// DontDestroyOnLoad keeps this instance alive across scene loads.
			GameObject go = new GameObject ();
			go.name = "Main";
			DontDestroyOnLoad (go);
			mainSington= go.AddComponent<Main>();


			// The data manager must be initialized before the level lookups below, which read the
			// user record through nowlevel.
			GDEDataExtensions.InitGDEDataManager();
			mainSington.GetNowLevelData ();
		    if (mainSington.GetUserData().currentModeId == (int)GameModeType.Point||
		            mainSington.GetUserData().currentModeId == (int)GameModeType.AtvMode) {
				mainSington.GetNextLevelData ();
			}

			return mainSington;
		}
		else
			return mainSington;
	}


	#region LevelRelateMethod

	[SerializeField] private GDELevelDataData _nowLevel = new GDELevelDataData();
	[SerializeField] private GDELevelDataData _nextLevel = new GDELevelDataData();

	public GDELevelDataData GetNowLevelData()
	{
		string levelKey = GetLevelDataKey (nowlevel);
		// The cached record is reloaded only when it is empty or keyed to another level. For
		// example, moving from level 3 to 4 in mode 3 makes "Level4" differ from the cached
		// "Level3".
		if (_nowLevel.IsNullOrEmpty() || _nowLevel.Key != levelKey) {
			GDEDataExtensions.TryGetCustom (levelKey, out _nowLevel);
		} 
		return _nowLevel;
	}

	public GDELevelDataData GetNextLevelData()
	{
		string levelKey = GetLevelDataKey (nowlevel + 1);
		// If the next key does not exist, _nextLevel becomes an empty record. IsLastLevel then
		// reports true, and IsNextLevelUnlockOrEmpty also returns true.
		if (GDEDataExtensions.ExistKey (levelKey) && 
            (_nextLevel.IsNullOrEmpty()|| _nextLevel.Key != levelKey)) {
			GDEDataExtensions.TryGetCustom (levelKey, out _nextLevel);
		} else if (!GDEDataExtensions.ExistKey (levelKey)) {
			_nextLevel = new GDELevelDataData ();
		}
		return _nextLevel;
	}

	/// <summary>
	/// Reads only the cached _nextLevel, which is refreshed by GetNextLevelData or by setting
	/// nowlevel in Point or AtvMode.
	/// </summary>
	public bool IsNextLevelUnlockOrEmpty()
	{
		if (_nextLevel.IsNullOrEmpty () || _nextLevel.isunlock)
			return true;
		return false;
	}

    public bool IsLastLevel()
    {
        return _nextLevel.IsNullOrEmpty();
    }

	/// <summary>
	/// Changes the cached record object in place; nothing is written elsewhere here.
	/// </summary>
	public void SetNextLevelUnlock()
	{
		if (_nextLevel.IsNullOrEmpty () == false)
			_nextLevel.isunlock = true;
	}

	public GDELevelDataData GetLevelData(int levelIndex)
	{
		string levelKey = GetLevelDataKey (levelIndex);
		GDELevelDataData leveldata;
		GDEDataExtensions.TryGetCustom (levelKey, out leveldata);
		return leveldata;
	}

	/// <summary>
	/// Gets the level data key. Depend on user data 
	/// </summary>
	/// <returns>The level data key.</returns>
	/// <param name="levelIndex">Level index.</param>
	public static string GetLevelDataKey(int levelIndex)
	{
		return GetLevelDataKey (levelIndex, Sington().GetUserData().currentModeId);
	}

    /// <summary>
    /// Gets the level data key. Depend on user define 
    /// </summary>
    /// <returns>The level data key.</returns>
    /// <param name="levelIndex">Level index.</param>
    public static string GetLevelDataKey(int levelIndex, int modeId)
    {
        return GetLevelDataKeyHead(modeId) + levelIndex;
    }

    public static string GetLevelDataKeyHead(int modeId)
    {
        return levelDataKeyHead[modeId];
    }
	#endregion


	#region UserDataRelateMethod

	[SerializeField] private GDEUserDataData _userData = new GDEUserDataData();


	/// <summary>
	/// Each mode keeps its own progress field. Point and any other id fall through to nowlevel.
	/// </summary>
	public int nowlevel{
		get{
			if (GetUserData().currentModeId == (int)GameModeType.AtvChallengeMode) {
				return GetUserData ().nowAtvChallengeModeLevel;
			} else if (GetUserData().currentModeId == (int)GameModeType.AtvMode) {
				return GetUserData ().nowAtvModeLevel;
			} else if (GetUserData().currentModeId == (int)GameModeType.Challenge) {
				return GetUserData ().nowChallengelevel;
			}
			return GetUserData().nowlevel;
		}

        set {
			if (GetUserData().currentModeId == (int)GameModeType.AtvChallengeMode) {
				GetUserData ().nowAtvChallengeModeLevel = value;
			} else if (GetUserData().currentModeId == (int)GameModeType.AtvMode) {
				GetUserData ().nowAtvModeLevel = value;
			} else if (GetUserData().currentModeId == (int)GameModeType.Challenge) {
				GetUserData ().nowChallengelevel = value;
			} else {
				GetUserData ().nowlevel = value;
			}
            // After the write, the current record is reloaded, and the next record too in Point
            // and AtvMode; the mode is checked through mainSington.
            GetNowLevelData ();
			if (mainSington.GetUserData().currentModeId == (int)GameModeType.Point||
			    mainSington.GetUserData().currentModeId == (int)GameModeType.AtvMode) {
				GetNextLevelData ();
			}
		}
	}


	/// <summary>
	/// Car and scene choices are split by the isAtvMode flag, not by currentModeId.
	/// </summary>
	public  string nowcar{
        set{
			if (GetUserData().isAtvMode) {
				GetUserData ().nowAtvModeCar = value;
			} else {
				GetUserData().nowcar = value;
			}

		}
        get{
			return GetUserData().isAtvMode ? GetUserData().nowAtvModeCar: GetUserData().nowcar;

		}
	}

	public  string nowScene{
        set{
			if (GetUserData().isAtvMode) {
				GetUserData ().nowAtvModeScene = value;
			} else {
				GetUserData().nowScene = value;	
			}
			GetNowSceneData ();
        }
        get{
			return GetUserData().isAtvMode ? GetUserData().nowAtvModeScene: GetUserData().nowScene;
		}
	}

	public GDEUserDataData GetUserData()
	{
		// The "UserData" record is fetched only while the cache is empty; afterward the same
		// object is returned, so edits made through it stay in the cache.
		if (_userData.IsNullOrEmpty ()) {
			GDEDataExtensions.TryGetCustom ("UserData", out _userData);
		}
		return _userData;
	}




	[SerializeField] private GDESceneDataData _nowSceneData = new GDESceneDataData();

	public GDESceneDataData GetNowSceneData()
	{
		// Reloads when the cache is empty or keyed to a scene other than nowScene.
		if (_nowSceneData.IsNullOrEmpty () || _nowSceneData.Key != nowScene) {
			GDEDataExtensions.TryGetCustom (nowScene, out _nowSceneData);
		}
		return _nowSceneData;
	}
	#endregion

	public static bool ItemGameModeCheck(GDEItemGameModeData itemGameMode, bool isAtvMode, bool requireTargetMode = false)
	{
        // NormalAndAtvMode items pass in either mode unless requireTargetMode is true; Normal
        // items pass only outside ATV, and AtvMode items only in ATV. For example, a
        // NormalAndAtvMode item with requireTargetMode true returns false.
        if ((!requireTargetMode && itemGameMode.Key == GDEItemGameModeDataKeys.NormalAndAtvMode.ToString()) ||
			(itemGameMode.Key == GDEItemGameModeDataKeys.Normal.ToString() && !isAtvMode) ||
			(itemGameMode.Key == GDEItemGameModeDataKeys.AtvMode.ToString() && isAtvMode)
		   )
			return true;
		return false;
	}
		
	#region MoneyRelateMethod
	public static bool CheckEnoughtMoney(GDEUnLockItemData item)
	{
		return CheckEnoughtMoney (item.coin);
	}

	public static bool CheckEnoughtMoney(int count){
		return Sington().GetUserData ().money >= count;
	}

    public static void EarnMoney(int count, bool playSoundEffect = true)
    {
        AdjustMoney(count, playSoundEffect);
    }
	/// <summary>
	/// Deducts the item's coin price, then updates its stock and any linked items through
	/// SellUnlockItems.
	/// </summary>
	public static void PayMoeny(GDEUnLockItemData item, bool playSoundEffect = true)
	{
		PayMoeny (item.coin, playSoundEffect);
		SellUnlockItems (item);
	}

	public static void PayMoeny(int count, bool playSoundEffect = true)
	{
        AdjustMoney(-count, playSoundEffect);
	}

	/// <summary>
	/// A positive offset adds money and a negative one subtracts it; the "Buy" sound plays only
	/// when requested.
	/// </summary>
	public static void AdjustMoney(int countOffset,bool playSoundEffect)
	{
		Sington().GetUserData ().money += countOffset;

		if(playSoundEffect)
			MasterAudio.PlaySound ("Buy");	
	}
	#endregion

	#region MallRelateMethod

	/// <summary>
	/// A goodCount of 0 means sold out; -1 and positive counts both count as available.
	/// </summary>
	public static bool CheckUnlockItemsAvailable(GDEUnLockItemData item){
		if (item.goodCount == 0)
			return false;
		return true;
	}

	public static void SellUnlockItems(GDEUnLockItemData item)
	{
        
		if (item == null)
		{
			Debug.LogError ("GDEUnLockItemData Item is null");
			return;
		}
		// A goodCount of -1 means unlimited stock, which is never decremented.
		if (item.goodCount == -1)
			return;

		if (item.goodCount > 0) {
			item.goodCount--;

            //check if there is any secondary products
			if (string.IsNullOrEmpty (item.firstPurchaseUnlock) == false) {
				// After a sale, the record named by firstPurchaseUnlock is loaded into the local
				// variable and sold too, following the chain until an entry has no link or is sold
				// out.
				GDEDataExtensions.TryGetCustom (item.firstPurchaseUnlock, out item);
				SellUnlockItems (item);
			}
		} else {
			Debug.Log (item.Key + " --> Good have been sell out. Shouldn't be sell again");
		}
	}
    #endregion
}
