// The start: plays the Unity player's part. Builds each scene's objects and runs a frame after each typed command.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public static class Program
{
	/// <summary>
	/// Loads the scene named by the first argument, or Cover, then reads one command per line until
	/// input ends or a line reads quit; an exception from one command is printed and the loop goes
	/// on.
	/// </summary>
	public static void Main(string[] args)
	{
		Console.WriteLine("scene: " + (args.Length > 0 ? args[0] : "Cover"));
		Scenes.Load(args.Length > 0 ? args[0] : "Cover");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line.Trim().Split(' '));
			}
			catch (Exception e)
			{
				Console.WriteLine("exception: " + e);
			}
		}
	}

	/// <summary>
	/// A command is a verb then a path: click, drag with a cell index, send with a message and an
	/// optional argument, print, key with a KeyCode name, or frames with a count. A command that
	/// fails a check prints why and returns without a frame; the rest run frames, one by default.
	/// </summary>
	public static void Run(string[] cmd)
	{
		int frames = 1;
		GameObject go = cmd.Length > 1 ? Scenes.Find(cmd[1]) : null;
		// frames 5 runs five frames and nothing else; an empty line falls through every branch and
		// runs one frame.
		if (cmd[0] == "frames" && cmd.Length > 1 && int.TryParse(cmd[1], out frames))
			go = null;
		else if (cmd[0] == "key" && cmd.Length > 1 && Enum.IsDefined(typeof(KeyCode), cmd[1]))
			StandIn.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1]));
		else if (go == null && cmd[0] != "")
		{
			Console.WriteLine("unknown command or path: " + string.Join(" ", cmd));
			return;
		}
		else if ((cmd[0] == "click" || cmd[0] == "drag") && !Shown(go))
		{
			Console.WriteLine("hidden: " + cmd[1]);
			return;
		}
		else if (cmd[0] == "send" && cmd.Length > 2 && !Sendable(go, cmd[2]))
		{
			Console.WriteLine("not a physics message or a [ContextMenu] method: " + cmd[2]);
			return;
		}
		else if (cmd[0] == "click" && go.GetComponent<Button>() != null)
			go.GetComponent<Button>().onClick.Invoke();
		else if (cmd[0] == "drag" && cmd.Length > 2 && go.GetComponent<EnhancedScroller>() != null)
			go.GetComponent<EnhancedScroller>().DragTo(int.Parse(cmd[2]));
		else if (cmd[0] == "send" && cmd.Length > 2)
			go.SendMessage(cmd[2], cmd.Length > 3 ? Arg(cmd[3]) : null, SendMessageOptions.DontRequireReceiver);
		else if (cmd[0] == "print")
			Print(go);
		else if (cmd[0] != "")
		{
			Console.WriteLine("unknown command: " + string.Join(" ", cmd));
			return;
		}
		// After each frame, Settle builds the next scene if the loaded one changed, and its name
		// is printed.
		for (int i = 0; i < frames; i++)
		{
			StandIn.Frame();
			if (Scenes.Settle())
				Console.WriteLine("scene: " + Application.loadedLevelName);
		}
	}

	// What a player can see: active in the hierarchy, and neither it nor a parent scaled to zero (a ToggleItem hides so).
	static bool Shown(GameObject go)
	{
		if (!go.activeInHierarchy)
			return false;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			if (t.localScale == Vector3.zero)
				return false;
		}
		return true;
	}

	// What Unity's physics engine and editor send: OnTrigger*/OnCollision* messages and [ContextMenu] methods.
	static bool Sendable(GameObject go, string method)
	{
		if (method.StartsWith("OnTrigger") || method.StartsWith("OnCollision"))
			return true;
		foreach (MonoBehaviour c in go.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (c.gameObject != go)
				continue;
			for (Type t = c.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == method && m.IsDefined(typeof(ContextMenu), false))
						return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Turns a text argument into an int, else a float, else the Collider of a scene object at that
	/// path as an OnTrigger message takes, else the text itself: 3 gives the int 3 and 0.5 the
	/// float.
	/// </summary>
	static object Arg(string s)
	{
		int i;
		float f;
		if (int.TryParse(s, out i))
			return i;
		if (float.TryParse(s, out f))
			return f;
		GameObject go = Scenes.Find(s);
		return go != null && go.GetComponent<Collider>() != null ? (object)go.GetComponent<Collider>() : s;
	}

	// What an inspector shows: the active flag, each component's serialized fields of simple types and references by name, one level into [Serializable] ones.
	static void Print(GameObject go)
	{
		Console.WriteLine(go.name + " active: " + go.activeSelf);
		Console.WriteLine("  Transform.localPosition = " + go.transform.localPosition);
		Console.WriteLine("  Transform.localScale = " + go.transform.localScale);
		foreach (Component c in go.GetComponentsInChildren<Component>(true))
		{
			if (c.gameObject == go && !(c is Transform))
				PrintFields(c, c.GetType().Name, true);
		}
	}

	/// <summary>
	/// Walks the type chain up to MonoBehaviour or object. Unity object references print by name,
	/// or None when null or destroyed because the cast uses Unity's equality; [Serializable]
	/// classes outside System namespaces, which keeps out List&lt;T&gt;, are printed again with
	/// nested false, so only one level deep.
	/// </summary>
	static void PrintFields(object o, string prefix, bool nested)
	{
		for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
					continue;
				object v = f.GetValue(o);
				Type ft = f.FieldType;
				if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || ft == typeof(Vector2) || ft == typeof(Vector3) || ft == typeof(Color))
					Console.WriteLine("  " + prefix + "." + f.Name + " = " + v);
				else if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
					Console.WriteLine("  " + prefix + "." + f.Name + " = " + ((UnityEngine.Object)v != null ? ((UnityEngine.Object)v).name : "None"));
				else if (nested && v != null && ft.IsDefined(typeof(SerializableAttribute), false) && ft.IsClass && !(v is UnityEngine.Object) && !(v is Delegate) && !(ft.Namespace ?? "").StartsWith("System"))
					PrintFields(v, prefix + "." + f.Name, false);
			}
		}
	}
}
