/// <summary>
/// Setting: the lean joystick steers the lean.
/// </summary>
public class JoyStickTest
{
	public static bool joystickActivated = true;
}
