/// <summary>
/// The three riders of a race: names and picture numbers.
/// </summary>
public class ConnectingPlayers
{
	public static int PlayerPicNo = 0;

	public static int AiProfilePicNo = 1;

	public static int AiProfilePicNo2 = 2;

	public static string Player_Name = "You";

	public static string AiName = "Blaze";

	public static string AiName2 = "Rocco";
}
