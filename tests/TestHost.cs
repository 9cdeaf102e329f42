using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program as the example does, after putting the game's static state back to its start.</summary>
public static class TestHost
{
	static List<(FieldInfo field, object value)> initial;

	static object Copy(object v) => v is Array a ? a.Clone() : v is IList l && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), l) : v;

	public static void Start()
	{
		if (initial == null)
		{
			initial = new List<(FieldInfo, object)>();
			foreach (Type t in typeof(GameController).Assembly.GetTypes())
				if (!t.ContainsGenericParameters)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) initial.Add((f, Copy(f.GetValue(null))));
		}
		foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
		Program.Start();
	}

	/// <summary>One host event, as typed into the example.</summary>
	public static void Do(string line) => Program.Run(line);

	public static T Find<T>(string name) where T : class => GameObject.Find(name)?.GetComponent<T>();
}
