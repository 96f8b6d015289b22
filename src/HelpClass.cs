using UnityEngine;

/// <summary>
/// Small static helpers used all over the game.
/// </summary>
public class HelpClass
{
	/// <summary>Moves current toward target by speed units a second, stopping on it.</summary>
	public static float FloatGoTo(float current, float target, float speed)
	{
		float step = speed * Time.deltaTime;
		if (current < target) return Mathf.Min(current + step, target);
		return Mathf.Max(current - step, target);
	}

	/// <summary>value lies within tolerance of target.</summary>
	public static bool InRange(float value, float target, float tolerance)
	{
		return Mathf.Abs(value - target) <= tolerance;
	}

	/// <summary>A smooth shake that changes with game time, each axis within ±amount.</summary>
	public static Vector3 Noise(float amount)
	{
		float t = Time.time;
		return new Vector3(Mathf.Sin(t * 1.3f), Mathf.Sin(t * 1.7f + 1f), Mathf.Sin(t * 2.3f + 2f)) * amount;
	}

	/// <summary>Plays a clip without position (not 3D), from a temporary object, at the sound effects volume.</summary>
	public static void PlayAudioClip2D(AudioClip clip, float volume, float pitch)
	{
		GameObject go = new GameObject("AudioClip2D");
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume * GameSettings.audioSfx;
		source.pitch = pitch;
		source.Play();
		Object.Destroy(go, clip.length);
	}

	/// <summary>A screen rect from fractions of the screen size.</summary>
	public static Rect ScrRect(float x, float y, float width, float height)
	{
		return new Rect(x * Screen.width, y * Screen.height, width * Screen.width, height * Screen.height);
	}
}
