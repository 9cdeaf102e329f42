using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: a console program doing the engine's part. It registers the scenes and resources, creates
/// the start-up scene's kept objects, loads MENU_BIKEMASTER and then reads host events from standard input,
/// one a line, stepping a frame after each.
/// </summary>
public static class Program
{
	public static void Start()
	{
		EngineHost.Reset();
		MenuScenes.Register();
		GameScene.Register();
		EditorScenes.Register();
		EditorScenes.CreateStartupObjects();
		new GameObject("AdManager").AddComponent<AdManager>();
		// The start-up scene's frame: its objects wake, start and keep themselves.
		EngineHost.Frame();
		EngineHost.LoadNow("MENU_BIKEMASTER");
		EngineHost.Frame();
	}

	public static void Main()
	{
		EngineHost.realTime = true;
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>One host event: load SCENE, call OBJECT METHOD [ARGS], touch X Y FRAMES [X2 Y2], click X Y, wait SECONDS, screen.</summary>
	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		switch (w[0])
		{
			case "load": EngineHost.LoadNow(w[1]); break;
			case "call": EngineHost.Act(() => Call(w[1], w[2], w.Skip(3).ToArray())); break;
			case "touch": EngineHost.Touch(F(w[1]), F(w[2]), int.Parse(w[3]), w.Length > 5 ? F(w[4]) : null, w.Length > 5 ? F(w[5]) : null); break;
			case "click": EngineHost.Click(F(w[1]), F(w[2])); break;
			case "wait": EngineHost.Wait(F(w[1])); break;
			case "screen": PrintScreen(); break;
			default: Console.WriteLine("unknown event: " + line); return;
		}
		EngineHost.Frame();
	}

	/// <summary>A button press: calls that public instance method of a component on the named active object.</summary>
	static void Call(string objectName, string method, string[] args)
	{
		GameObject go = GameObject.Find(objectName);
		MethodInfo mi = null;
		Component target = go?.GetComponents<Component>().FirstOrDefault(c => (mi = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance)) != null && mi.GetParameters().Length == args.Length);
		if (target == null) { Console.WriteLine("no active object " + objectName + " with a public " + method + "(" + args.Length + " arguments)"); return; }
		object[] values;
		try { values = mi.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray(); }
		catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException) { Console.WriteLine("bad argument for " + method + ": " + string.Join(" ", args)); return; }
		try { mi.Invoke(target, values); }
		catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
	}

	static void PrintScreen()
	{
		foreach (GameObject go in EngineHost.ActiveObjects())
		{
			string text = go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<GUIText>()?.text ?? go.GetComponent<TextMesh>()?.text;
			if (text != null) Console.WriteLine("[" + go.name + "] " + text);
		}
	}
}
