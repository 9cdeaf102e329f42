using System.Collections;
using UnityEngine;

/// <summary>
/// Plays clips by index: source1 the music and one-shots, source2 effects, source3 the rider,
/// bikeSource the engine. A delay in seconds holds a clip back.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager obj;

	public AudioSource source1, source2, source3, bikeSource;

	public AudioClip[] clips1, clips2, clips3, bikeClips;

	private void Awake()
	{
		obj = this;
	}

	public void StopBgM()
	{
		source1.Stop();
	}

	public void PlaySource1Clip(int index, float delay)
	{
		Play(source1, clips1[index], delay);
	}

	public void PlaySource2Clip(int index, float delay = 0f)
	{
		Play(source2, clips2[index], delay);
	}

	public void PlaySource3Clip(int index, int delay, string label)
	{
		Play(source3, clips3[index], delay);
	}

	public void playBikeSound(int index, int delay, bool loop)
	{
		bikeSource.loop = loop;
		Play(bikeSource, bikeClips[index], delay);
	}

	public void stopBikeSound()
	{
		bikeSource.Stop();
	}

	private void Play(AudioSource source, AudioClip clip, float delay)
	{
		source.clip = clip;
		if (delay > 0f)
		{
			StartCoroutine(PlayLater(source, delay));
		}
		else
		{
			source.Play();
		}
	}

	private IEnumerator PlayLater(AudioSource source, float delay)
	{
		yield return new WaitForSeconds(delay);
		source.Play();
	}
}
