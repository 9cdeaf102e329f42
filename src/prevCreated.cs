/// <summary>
/// Whether the editor holds a level that was saved before, and its code, so saving overwrites it.
/// </summary>
public class prevCreated
{
	public static bool lvledit;

	public static string overwriteLevelName;
}
