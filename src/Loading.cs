/*
 * Loads the loading scene after remembering the real target; when that scene's Loading component
 * starts, it waits one frame and loads the target, unless none was set.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	public static string nextScene = "";

	public static void LoadScene(string scene, string loadingScene)
	{
		nextScene = scene;
		Application.LoadLevel(loadingScene);
	}

	void Start () {
		StartCoroutine(LoadNext());
	}

	IEnumerator LoadNext()
	{
		yield return null;
		if (!string.IsNullOrEmpty(nextScene))
			Application.LoadLevel(nextScene);
	}
}
