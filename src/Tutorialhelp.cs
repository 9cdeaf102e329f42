using UnityEngine;

/// <summary>
/// The editor's help steps: in help mode each finish shows step Helpcount and hides the others.
/// </summary>
public class Tutorialhelp : MonoBehaviour
{
	public static Tutorialhelp Obj;

	public static bool HelpMode;

	public static int Helpcount;

	public GameObject[] Steps;

	private void Awake()
	{
		Obj = this;
	}

	public void Nexthelp()
	{
		for (int n = 0; n < Steps.Length; n++)
		{
			Steps[n].SetActive(n == Helpcount);
		}
	}
}
