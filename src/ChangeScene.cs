/*
 * Changes scene by loading it directly, with no loading scene between.
 */
using UnityEngine;

public static class ChangeScene {
	public static void StartChange(string scene)
	{
		Application.LoadLevel(scene);
	}
}
