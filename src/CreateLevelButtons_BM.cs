/// <summary>
/// Level counts: totalLevelsInGame is set to the played world's count.
/// </summary>
public class CreateLevelButtons_BM
{
	public static int totalLevelsInGame = 20;

	public static int totalLevelsInGameW1 = 20;

	public static int totalLevelsInGameW2 = 20;
}
