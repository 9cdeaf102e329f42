using UnityEngine;

/// <summary>
/// The editor camera's control while editing; Levelcomplete adds it back on leaving the complete screen.
/// </summary>
public class RTCameraController : MonoBehaviour
{
}
