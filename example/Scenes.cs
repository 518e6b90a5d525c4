// The scenes' objects, built in code as Unity's scene files would hold them (scenes are not written as files).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static string current = "";
	static List<GameObject> roots = new List<GameObject>();

	// Loads a scene as the game does, builds its objects and runs its first frame.
	public static void Load(string scene)
	{
		global::Main.Sington();
		Application.LoadLevel(scene);
		current = null;
		Settle();
	}

	// Builds the objects of the loaded scene once it was loaded (its name changed, or its objects went as a load destroys them), and runs its first frame; true when it did.
	public static bool Settle()
	{
		if (Application.loadedLevelName == current && (roots.Count == 0 || roots[0] != null))
			return false;
		current = Application.loadedLevelName;
		roots.Clear();
		Build(current);
		StandIn.Frame();
		return true;
	}

	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Cover": BuildCover(); break;
			case "Loading": BuildLoading(); break;
			case "Garage": BuildGarage(); break;
			case "SceneSelect": BuildSceneSelect(); break;
			case "ingame": BuildIngame(); break;
		}
	}

	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		else
			roots.Add(go);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// An object by path ("Root/Child"): an active one anywhere, else one under the scene's roots, active or not.
	public static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go != null)
			return go;
		string[] parts = path.Split(new char[] { '/' }, 2);
		foreach (GameObject root in roots)
		{
			if (root != null && root.name == parts[0])
			{
				if (parts.Length == 1)
					return root;
				Transform t = root.transform.Find(parts[1]);
				if (t != null)
					return t.gameObject;
			}
		}
		return null;
	}
}
