/*
 * On Awake, multiplies the AudioSource volume by GameSettings.audioMusic, so 0.8 × 0.5 gives 0.4.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SetMusicVolume : MonoBehaviour
{
	public bool radio;

	public SetMusicVolume()
	{
	}

	public virtual void Awake()
	{
		this.audio.volume = this.audio.volume * GameSettings.audioMusic;
	}

	public virtual void Main()
	{
	}
}
