/// <summary>
/// One static flag that stays set across scene loads.
/// </summary>
public class Premenu
{
	public static bool runWithOutStop;
}
