/// <summary>
/// Holds one string constant whose value matches its own name.
/// </summary>
public class gameEnum
{
	public const string Earnedcash = "Earnedcash";
}
