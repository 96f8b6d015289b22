using UnityEngine;

/// <summary>
/// The garage radio: ChangeStation plays the next (true) or the previous (false) station's clip on
/// this object's AudioSource; StopRadio stops it.
/// </summary>
[System.Serializable]
public class RadioPlaylist : MonoBehaviour
{
	private static RadioPlaylist m_Instance;

	public AudioClip[] stations = new AudioClip[0];
	private int station = -1;

	public static RadioPlaylist Get()
	{
		if (m_Instance == null) m_Instance = (RadioPlaylist)FindObjectOfType(typeof(RadioPlaylist));
		return m_Instance;
	}

	public void ChangeStation(bool next)
	{
		station = (station < 0) ? 0 : (station + (next ? 1 : -1) + stations.Length) % stations.Length;
		audio.clip = stations[station];
		audio.Play();
	}

	public void StopRadio()
	{
		audio.Stop();
	}
}
