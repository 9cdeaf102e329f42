/// <summary>
/// A single static score that any script can read and set.
/// </summary>
public class Motorcycle_Controller
{
	public static int score;
}
