using UnityEngine;
using System.Collections;

/// <summary>
/// Sound effects of a scene, on its "Sfx" object; nothing plays while PlayerPrefs "Sfx" is 1 (sound off).
/// </summary>
public class Sfx : MonoBehaviour
{
	public AudioClip buttonSound;
	private AudioSource audioSource;
	private Coroutine fade;

	void Awake()
	{
		audioSource = GetComponent<AudioSource>();
	}

	bool IsSoundOff()
	{
		return PlayerPrefs.GetInt("Sfx", 0) == 1;
	}

	public void PlayButtonSound()
	{
		PlaySoundEffect(buttonSound);
	}

	public void PlayButtonSound(string label)
	{
		print(label);
		PlayButtonSound();
	}

	public void PlaySoundEffect(AudioClip clip)
	{
		if(!IsSoundOff())
		{
			audioSource.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Plays the clip on the effect source, looping until StopSoundEffect when loop is true.
	/// </summary>
	public void PlaySoundEffect(AudioClip clip, bool loop)
	{
		StopSoundEffect();
		if(!IsSoundOff())
		{
			audioSource.clip = clip;
			audioSource.loop = loop;
			audioSource.volume = 1;
			audioSource.Play();
		}
	}

	public void PlaySoundEffect(AudioClip clip, float delay)
	{
		StartCoroutine(PlayLater(clip, delay));
	}

	IEnumerator PlayLater(AudioClip clip, float delay)
	{
		yield return new WaitForSeconds(delay);
		PlaySoundEffect(clip);
	}

	public void PlaySoundEffectFade(AudioClip clip, float from, float to, float time, bool loop)
	{
		PlaySoundEffect(clip, loop);
		fade = StartCoroutine(Fade(from, to, time));
	}

	IEnumerator Fade(float from, float to, float time)
	{
		for(float t = 0; t < time; t += Time.deltaTime)
		{
			audioSource.volume = Mathf.Lerp(from, to, t / time);
			yield return null;
		}
		audioSource.volume = to;
	}

	public void StopSoundEffect()
	{
		if(fade != null)
		{
			StopCoroutine(fade);
		}
		audioSource.Stop();
	}
}
