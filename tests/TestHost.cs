using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the example does, after putting the game's static state back to its start.</summary>
public static class TestHost
{
	public static void Start()
	{
		foreach (Type t in typeof(GameController).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			t.TypeInitializer?.Invoke(null, null);
		}
		Program.Start();
	}

	/// <summary>One host event, as typed into the example.</summary>
	public static void Do(string line) => Program.Run(line);

	public static T Find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
}
