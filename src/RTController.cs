using System.Collections.Generic;
using UnityEngine;

public class RTController
{
	/// <summary>
	/// The objects of the level being edited.
	/// </summary>
	public static List<GameObject> InventortList = new List<GameObject>();
}
