/*
 * Plays clips from Sounds on the object's AudioSource. Checksound plays a clip once and stops the
 * source half a second later. Checksoundloop loops a clip. Number must be a valid index into
 * Sounds.
 */
using UnityEngine;

public class Leveleditorsound : MonoBehaviour
{
	public AudioClip[] Sounds;

	private void Start()
	{
	}

	private void Checksound(int Number)
	{
		GetComponent<AudioSource>().clip = Sounds[Number];
		// Does nothing if the source is already playing, so the requested sound may not be heard.
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().PlayOneShot(Sounds[Number]);
		}
		GetComponent<AudioSource>().loop = false;
		// The stop comes 0.5 s later whether or not this call started anything.
		Invoke("Stopsound", 0.5f);
	}

	private void Checksoundloop(int Number)
	{
		GetComponent<AudioSource>().clip = Sounds[Number];
		if (!GetComponent<AudioSource>().isPlaying)
		{
			GetComponent<AudioSource>().Play();
		}
		GetComponent<AudioSource>().loop = true;
	}

	private void Stopsound()
	{
		GetComponent<AudioSource>().Stop();
	}
}
