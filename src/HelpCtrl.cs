/*
 * Help window that shows its tween when enabled and leads to the SceneSelect or Cover scene.
 */
using UnityEngine;
using GameDataEditor;

public class HelpCtrl : GameWindowInterface {
	
	public void OnPlay()
	{
		ChangeScene.StartChange("SceneSelect");
	}
	
	void OnEnable () {
		UITween.ShowTween("Help");
	}
	
	public void OnBack()
	{
		ChangeScene.StartChange("Cover");
	}
}
