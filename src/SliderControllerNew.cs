using UnityEngine;

public class SliderControllerNew : MonoBehaviour
{
}
