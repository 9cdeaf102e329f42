using UnityEngine;

/// <summary>
/// The complete camera's motion, switched on while the complete screen shows.
/// </summary>
public class Loopmove : MonoBehaviour
{
}
