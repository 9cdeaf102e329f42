public class DailyChallangePage_BM
{
	public static bool isDailyChalLevelPlaying;
}
