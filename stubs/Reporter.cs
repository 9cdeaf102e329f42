// Stand-in for Reporter, the engine add-on log viewer: keeps the last lines logged while it is
// enabled and draws them, one label a line, when ReporterGUI asks.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
	const int maxLines = 100;
	readonly List<string> lines = new List<string>();

	void OnEnable()
	{
		Application.logMessageReceived += Keep;
	}

	void OnDisable()
	{
		Application.logMessageReceived -= Keep;
	}

	void Keep(string condition, string stackTrace, LogType type)
	{
		// Logs may come from other threads, such as the server client's tasks.
		lock (lines)
		{
			lines.Add(condition);
			if (lines.Count > maxLines) lines.RemoveAt(0);
		}
	}

	public void OnGUIDraw()
	{
		lock (lines)
		{
			for (int i = 0; i < lines.Count; i++)
				GUI.Label(new Rect(10, 10 + i * 20, Screen.width - 20, 20), lines[i]);
		}
	}
}
