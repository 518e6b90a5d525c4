/*
 * Fills the level-select screen at start. It gathers each level record whose game-mode key matches
 * the user's current mode, in key-list order. Except in the two challenge modes, it asks maker for
 * that many icons and configures each icon from the record at the same index.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class LevelSelect : MonoBehaviour {
	// Use this for initialization

	public LevelListMaker maker;
	public List<GDELevelDataData> levelDatas = new List<GDELevelDataData>();
	public List<LevelIcon> levelIcons = new List<LevelIcon>();
	public bool isAtvMode;

	void Start () {
		isAtvMode = Main.Sington().GetUserData().isAtvMode;

		List<string> levelkeylist = GDEDataExtensions.GetKeysList<GDELevelDataData>();
		// The mode id is shifted by one before the cast, so user mode ids sit one below the
		// matching GDEItemGameModeDataKeys values.
		string currentModeKey = ((GDEItemGameModeDataKeys)(Main.Sington().GetUserData().currentModeId + 1)).ToString();

		for (int i = 0; i < levelkeylist.Count; i++) {
			GDELevelDataData tmpData = GDEDataExtensions.TryGetCustom<GDELevelDataData>(levelkeylist [i]);
			if (tmpData.itemGameMode.Key == currentModeKey)
				levelDatas.Add (tmpData);
		}

		if (Main.Sington ().GetUserData ().currentModeId == (int)GameModeType.Challenge ||
		    Main.Sington ().GetUserData ().currentModeId == (int)GameModeType.AtvChallengeMode) {
			// In the challenge modes, levelDatas is filled but no icons are built here.
			return;
		}

		List<GameObject> list = maker.MakeList (levelDatas.Count);
		string levelKeyHead = Main.GetLevelDataKeyHead (Main.Sington ().GetUserData ().currentModeId);
		for (int i = 0; i < list.Count; i++) {
			GDELevelDataData datainfo = levelDatas [i];
			LevelIcon icon = list [i].GetComponent<LevelIcon> ();
			levelIcons.Add (icon);
			// The level number is the record key with the mode's prefix removed. For example, key
			// "Level12" with prefix "Level" gives 12.
			icon.level = int.Parse (datainfo.Key.Remove (0, levelKeyHead.Length));
			icon.showedLevelNum = datainfo.showName;
			icon.starCount = datainfo.nowStars;

			if (datainfo.isunlock == true) {
				icon.SetUnLock ();
			} else {
				icon.SetLock ();
			}

		}

	}

	public void Back(){
		Loading.LoadScene ("Garage", "Loading");
	}
}
