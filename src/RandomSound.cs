/*
 * PlayRandom plays a random sfxlist clip on the attached AudioSource at a pitch between 0.9 and
 * 1.1, skipping null clips.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class RandomSound : MonoBehaviour
{
	public AudioClip[] sfxlist;

	public RandomSound()
	{
	}

	public virtual void PlayRandom()
	{
		this.audio.clip = this.sfxlist[UnityEngine.Random.Range(0, this.sfxlist.Length)];
		this.audio.pitch = UnityEngine.Random.Range(0.9f, 1.1f);
		if ((bool)this.audio.clip)
		{
			this.audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
