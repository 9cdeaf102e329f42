/// <summary>
/// Two static completion flags; NotifyLevelComplete sets EditorlevelComplete.
/// </summary>
public class BodyTriggerCs
{
	public static bool Islevelcompleted;

	public static bool EditorlevelComplete;
}
