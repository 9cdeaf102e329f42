using UnityEngine;

/// <summary>
/// The effect prefabs of the game scene.
/// </summary>
public class GameEffectsControler : MonoBehaviour
{
	public static GameEffectsControler instance;

	public GameObject[] particleSystems;

	public GameObject[] EndParticleEffects;

	private void Awake()
	{
		instance = this;
	}
}
