/*
 * Plays a movie texture with a separate audio clip, fading in from black at the start. When the
 * movie stops or Escape is pressed, it fades to black once. After that fade finishes, it stops
 * video and audio and loads the level named in loadLevelAfterPlay. The end flag ensures the
 * fade-out starts only once, and showgui decides whether OnGUI draws the movie.
 */
using System;
using UnityEngine;

[Serializable]
public class MoviePlayer : MonoBehaviour
{
    public MovieTexture movie;

    public AudioClip movieAudio;

    public string loadLevelAfterPlay;

    private bool end;

    private bool showgui;

    public virtual void Start()
    {
        // Sets an opaque black overlay, then starts a fade toward transparent black with a
        // duration of 1, so the movie appears out of black.
        Debug.Log("Play Movie");
        ((CameraFade)((Component)Camera.main).GetComponent(typeof(CameraFade))).SetScreenOverlayColor(new Color(
                    (float)0,
                    (float)0,
                    (float)0,
                    (float)1));
        ((CameraFade)((Component)Camera.main).GetComponent(typeof(CameraFade))).StartFade(new Color(
                    (float)0,
                    (float)0,
                    (float)0,
                    (float)0), 
                1f);
        ((Component)this).audio.clip = movieAudio;
        ((Component)this).audio.Play();
        movie.Play();
        showgui = true;
        Debug.Log("Play Movie Init Done");
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("escape") || !movie.isPlaying)
        {
            // end latches after the first trigger, so holding Escape or a stopped movie does not
            // restart the fade-out every frame.
            if (!end)
            {
                end = true;
                ((CameraFade)((Component)Camera.main).GetComponent(typeof(CameraFade))).SetScreenOverlayColor(new Color(
                            (float)0,
                            (float)0,
                            (float)0,
                            (float)0));
                ((CameraFade)((Component)Camera.main).GetComponent(typeof(CameraFade))).StartFade(new Color(
                            (float)0,
                            (float)0,
                            (float)0,
                            (float)1), 
                        1f);
            }
        }

        // Stopping and loading waits until the fade reports complete and end is set, so the screen
        // is black before the level changes.
        if (((CameraFade)((Component)Camera.main).GetComponent(typeof(CameraFade))).FadeComplete && 
            end)
        {
            showgui = false;
            movie.Stop();
            ((Component)this).audio.Stop();
            Application.LoadLevel(loadLevelAfterPlay);
        }
    }

    public virtual void OnGUI()
    {
        if (!showgui)
        {
            return;
        }
        // Draws the movie over the whole screen rectangle; ScaleToFit keeps its aspect ratio
        // inside that area.
        GUI.DrawTexture(HelpClass.ScrRect((float)0, (float)0, (float)1, (float)1), movie, ScaleMode.ScaleToFit);
    }
}
